/*
 * Lets the player drag an electrode onto a series of target spots, which are the children of
 * Electrode, filled in order. OnMouseDown places Pointer on the next target. OnMouseDrag moves the
 * electrode with the cursor, and when its collider meets Pointer's it reveals that target and
 * advances count. Until the last target is filled, the electrode snaps below the screen and slides
 * back up to its tray. After the last one it hides, moves Connecter or ECGmachine into view, and
 * destroys itself half a second later through onComplete.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragElectrode : MonoBehaviour {

	private Vector3 screenPoint;
	/// <summary>
	/// Gap between the object and the cursor's world point at grab time, so dragging keeps the grab
	/// point under the cursor instead of jumping to it.
	/// </summary>
	private Vector3 offset;

    public GameObject Electrode;
    public GameObject Connecter;
    public GameObject ECGmachine;
    public GameObject Dmask;
    public GameObject Pointer;
    public GameObject StarParticles;

    /// <summary>
    /// Index of the next Electrode child to fill; it only grows, so each target is shown once.
    /// </summary>
    private int count;
    public bool isConnecter;
    private bool isDrag;
    private bool isCollide;
    
	void  OnMouseDown (){
        if (isCollide==false)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
            offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0F));
            Pointer.transform.position = Electrode.transform.GetChild(count).transform.position;
            Pointer.SetActive(true);
            this.gameObject.GetComponent<ScaleTo>().enabled = false;
        }
	}

    void OnMouseUp()
    {
        if (isCollide == false)
        {
            iTween.MoveTo(this.gameObject, new Vector3(0.0F, -4.0F, 0.0F), 0.2F);
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
            Pointer.SetActive(false);
        }
    }

	void OnMouseDrag (){
		if(isDrag)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x,Input.mousePosition.y, 0.0F);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
		if(this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds)){
            Pointer.SetActive(false);
            isCollide = true;
            // Ignores the rest of this drag even after the electrode is reset below; only the next
            // OnMouseDown clears it.
            isDrag = true;
            Electrode.transform.GetChild(count).gameObject.SetActive(true);
            count = count + 1;
            // With three children, the third hit makes count 3 and ends the step; isCollide then
            // stays true, so later mouse events do nothing.
            if(count==Electrode.transform.childCount)
            {
                this.gameObject.GetComponent<MeshRenderer>().enabled = false;
                if (isConnecter == false)
                {
                    iTween.MoveTo(Connecter, iTween.Hash("x", 0.0F, "time", 0.5F, "easetype", iTween.EaseType.linear));
                }
                else
                {
                   Destroy(Dmask.GetComponent<BoxCollider>());
                    iTween.MoveTo(ECGmachine, iTween.Hash("x", -1.67F, "time", 0.5F, "easetype", iTween.EaseType.linear));
                }
                Invoke("onComplete", 0.5F);
            }
            else
            {
                this.gameObject.transform.position = new Vector3(0.0F, -8.0F,0.0F);
                iTween.MoveTo(this.gameObject, new Vector3(0.0F, -4.0F, 0.0F), 0.2F);
                this.gameObject.GetComponent<ScaleTo>().enabled = true;
                Pointer.SetActive(false);
                isCollide = false;
            }
        }

    }

    void onComplete()
    {
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);
        Destroy(this.gameObject);
    }
}
