/*
 * Starts the ECG reading on one tap: the button hides and stops taking input, and children 2 and 0
 * of ECGMachine are shown. Five seconds later, onComplete hides the masks, restarts the stars,
 * shows balloons, hides child 0, and slides the machine out to x -5 and Next in to x 2.55.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ECGButton : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;

    public GameObject ECGMachine;
    public GameObject StarParticles;
    public GameObject Masks;
    public GameObject Baloons;
    public GameObject Next;


    void OnMouseDown()
    { 
        screenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
        offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0F));
        this.gameObject.GetComponent<MeshRenderer>().enabled = false;
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
        ECGMachine.transform.GetChild(2).gameObject.SetActive(true);
        ECGMachine.transform.GetChild(0).gameObject.SetActive(true);
        // The collider is off now, so only this tap queues onComplete.
        Invoke("onComplete", 5.0f);
    }

    public void onComplete()
    {
        Masks.SetActive(false);
        StarParticles.SetActive(false);
        // Switching StarParticles off first makes this SetActive(true) a real change even if the
        // object was already active.
        StarParticles.SetActive(true);
        Baloons.SetActive(true);
        ECGMachine.transform.GetChild(0).gameObject.SetActive(false);
        iTween.MoveTo(ECGMachine, iTween.Hash("x",-5.0F,"time",0.5F,"easetype",iTween.EaseType.linear));
        iTween.MoveTo(Next, iTween.Hash("x", 2.55f, "time", 0.5F, "easetype", iTween.EaseType.linear));    
    }
}
