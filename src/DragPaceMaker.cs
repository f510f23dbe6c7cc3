/*
 * Drags a pacemaker onto Pointer. On a hit it snaps into place and grows from 0.4 to full scale
 * over one second with its sound playing; onComplete then shows balloons and stars and slides Next
 * in to x 2.52. A miss returns it to its tray at (0, -4) and tilts it back to 40 degrees.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragPaceMaker : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject Pointer;
    public GameObject Baloons;
    public GameObject StarParticle;
    public GameObject Next;
    private bool isDrag;
    private bool isCollide;

    void OnMouseDown()
    {
        if (isCollide == false)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
            offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0F));
            Pointer.SetActive(true);
            this.gameObject.GetComponent<ScaleTo>().enabled = false;
            // Shrinks and straightens the pacemaker while it is held; OnMouseUp restores the 40
            // degree tilt and turns the ScaleTo component back on.
            this.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            this.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0.00F);
        }
    }

    void OnMouseUp()
    {
        if (isCollide == false)
        {
            iTween.MoveTo(this.gameObject, new Vector3(0.0F, -4.0F, 0.0F), 0.2F);
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
            this.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 40f);
            Pointer.SetActive(false);
        }
    }

    void OnMouseDrag()
    {
        if (isDrag)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0F);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            Pointer.SetActive(false);
            // Never cleared, so later taps and releases are ignored and the pacemaker stays in its
            // slot.
            isCollide = true;
            isDrag = true;
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            this.gameObject.transform.position = new Vector3(0.49F,-2.71f,0.0F);
            // onComplete runs on this object when the 1 second scale ends; the sound stays on
            // until then.
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.0F, "y", 1.0F, "time", 1.0F, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
        }
    }

    void onComplete()
    {
        this.gameObject.GetComponent<AudioSource>().enabled = false;
        Baloons.SetActive(true);
        StarParticle.SetActive(true);
        iTween.MoveTo(Next, iTween.Hash("x", 2.52f, "time", 1.0F, "easetype", iTween.EaseType.linear));
    }
}
