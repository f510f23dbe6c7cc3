/*
 * Drags a thermometer until the ThermoCollider object, rather than the thermometer's own collider,
 * meets Pointer. A hit shows ThermoAnim and the sad face of the selected character, parks the
 * thermometer at (0.52, 0.98) and waits three seconds for onComplete. onComplete switches to the
 * happy face, slides the thermometer off to x -8 and StethoScop in to x 0. When the StethoScop
 * tween ends, iTween calls DestroyObject on this object, which removes ThermoAnim and the
 * thermometer.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragThermometer : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject ThermoCollider;
    public GameObject ThermoAnim;
    public GameObject Pointer;
    public GameObject StethoScop;
    public GameObject StarParticle;
    public GameObject SadFace;
    public GameObject HappyFace;

    private bool isDrag;
    /// <summary>
    /// Once true it is never cleared, so after a hit OnMouseDown and OnMouseUp do nothing.
    /// </summary>
    private bool iscollide = false;

    void OnMouseDown()
    {
        if (iscollide == false)
        {
            screenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
            offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0F));
            this.gameObject.transform.localScale = new Vector3(0.8F, 0.8F, 1.0F);
            iTween.RotateTo(this.gameObject,new Vector3(0.0F,0.0F,0.0F),0.2F);
            Pointer.SetActive(true);
            this.gameObject.GetComponent<ScaleTo>().enabled = false;
        }
    }

    void OnMouseUp()
    {
        if (iscollide == false)
        {
            iTween.RotateTo(this.gameObject, new Vector3(0.0F, 0.0F, 50.0F), 0.2F);
            iTween.MoveTo(this.gameObject, new Vector3(0.0F, -4.1F, 0.0F), 0.2F);
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
            Pointer.SetActive(false);
        }
    }


    void OnMouseDrag()
    {

        // isDrag is set only on a hit and never cleared, so it ends every later drag at once.
        if (isDrag)
        {
            return;
        }

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0F);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;

        if (ThermoCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isDrag = true;
            iscollide = true ;
            Pointer.SetActive(false);
            Debug.Log("collide");
            ThermoAnim.SetActive(true);
            // GameManager.Instance.characterID picks which child of SadFace and HappyFace belongs
            // to the current character; both containers must hold a child at that index.
            SadFace.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
            HappyFace.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(false);
            this.gameObject.transform.position = new Vector3(0.52F, 0.98F, 0.0F);
            Invoke("onComplete", 3.0F);
        }

    }

    public void  DestroyObject()
    {
        Destroy(ThermoAnim);
        Destroy(this.gameObject);
    }

    void onComplete()
    {
        StarParticle.SetActive(true);
        
        SadFace.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(false);
        HappyFace.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
        ThermoAnim.SetActive(false);
        iTween.MoveTo(this.gameObject, iTween.Hash("x",-8.0F, "time",1.0F, "easetype", iTween.EaseType.linear));
        // The oncompletetarget is this object, so DestroyObject runs here after one second, when
        // both tweens end together.
        iTween.MoveTo(StethoScop, iTween.Hash("x", 0.0F, "time", 1.0F, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject,"oncomplete","DestroyObject"));
    }   
}
