/*
 * Runs the oxygen mask step on one tap. OnMouseDown calls OnMask, which hides the tapped object,
 * turns off its collider, shows children 2 and 0 of OxiScreen and schedules AfterMask for three
 * seconds later. AfterMask enables the character's Animator, swaps the sad face for the happy one,
 * shows balloons, hides Steam and restarts the stars. It also slides NextButton in while OxiScreen
 * and OxiMask slide out. DestroyObject then removes both once their one-second tweens end.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class OxiScript : MonoBehaviour
{
    public GameObject OxiScreen;
    public GameObject OxiMask;
    public GameObject Baloons;
    public GameObject NextButton;
    public GameObject HappyFace;
    public GameObject Characters;
    public GameObject SadFace;
    public GameObject Steam;

    private Vector3 screenPoint;
    public GameObject StarParticles;
    private Vector3 offset;


    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
        offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0F));
        OnMask();
    }


    public void OnMask()
    {
        this.gameObject.GetComponent<MeshRenderer>().enabled = false;
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
        OxiScreen.transform.GetChild(2).gameObject.SetActive(true);
        OxiScreen.transform.GetChild(0).gameObject.SetActive(true);
        // The collider is off now, so no later tap queues another AfterMask.
        Invoke("AfterMask", 3.0F); 
    }

    public void DestroyObject()
    {
        Destroy(OxiMask);
        Destroy(OxiScreen);
    }


    public void AfterMask()
    {
        // The Animator sits on the first child of the character chosen by
        // GameManager.Instance.characterID, the same index used for the faces.
        Characters.transform.GetChild(GameManager.Instance.characterID).transform.GetChild(0).GetComponent<Animator>().enabled = true;
        HappyFace.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
        SadFace.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(false);
        Baloons.SetActive(true);
        Steam.SetActive(false);
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);
        OxiScreen.transform.GetChild(0).gameObject.SetActive(false);
        iTween.MoveTo(NextButton, iTween.Hash("x", 2.55f, "time", 1.0F, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(OxiScreen, iTween.Hash("x", -8.0F, "time", 1.0F, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(OxiMask, iTween.Hash("x", -8.0F, "time", 1.0F, "easetype", iTween.EaseType.linear));
        // One second matches the slide-out tweens, so both objects leave the screen before they
        // are destroyed.
        Invoke("DestroyObject",1.0F);
        
    }
}
