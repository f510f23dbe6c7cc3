/*
 * Drags one of two ECG leads, told apart by Id, onto Pointer. A miss sends the lead back to its
 * tray spot, at x -0.84 for Id 0 and x 0.80 for any other Id. A hit snaps the lead to Pointer,
 * raises its sorting order and plays its sound. It then tweens the lead over one second to its
 * fixed end point while rotating it to zero. When the tween ends, iTween calls onComplete, which
 * stops the sound and checks the height of the other lead, given by Lead, against that lead's end
 * height.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragLeads : MonoBehaviour {
    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject Pointer;
    public GameObject Lead;
    public int Id;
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
            this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    void OnMouseUp()
    {
        if (isCollide == false)
        {
            if (Id == 0)
            {
                iTween.MoveTo(this.gameObject, new Vector3(-0.84f, -4.0F, 0.0F), 0.2F);

            }
            else
            {
                iTween.MoveTo(this.gameObject, new Vector3(0.80F, -4.0F, 0.0F), 0.2F);
            }
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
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
        // Only child 0's collider is tested, not the lead's own BoxCollider, so that child decides
        // when the lead counts as placed.
        if (this.gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            Pointer.SetActive(false);
            // Set before mouse-up fires, so OnMouseUp skips the return-to-tray tween for a placed
            // lead.
            isCollide = true;
            isDrag = true;
            this.gameObject.transform.position = Pointer.transform.position;
            // Sorting order 7 draws the lead over tk2d sprites with a lower order while it sits at
            // its end point.
            this.gameObject.GetComponent<tk2dSprite>().SortingOrder = 7;
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            if (Id == 0)
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 1.95F, "y", 7.36F, "time", 1.0F, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
                iTween.RotateTo(this.gameObject, iTween.Hash("z", 0.0f, "time", 1.0F, "easetype", iTween.EaseType.linear));
            }
            else
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 1.79F, "y", 7.23F, "time", 1.0F, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
                iTween.RotateTo(this.gameObject, iTween.Hash("z", 0.0f, "time", 1.0F, "easetype", iTween.EaseType.linear));
            }
        }
    }

    void onComplete()
    {
        this.gameObject.GetComponent<AudioSource>().enabled = false;
        // The other lead only reaches its end height once its own tween is done, so whichever lead
        // lands second loads the next scene.
        if (Id == 0)
        {
            // Mathf.Approximately needs the other lead at 7.23, Id 1's end y, within float
            // rounding; a lead still mid-tween or still in its tray fails the test.
            if (Mathf.Approximately(Lead.transform.position.y, 7.23f))
            {
                
                Application.LoadLevel(Application.loadedLevel + 1);
            }
            

        }
        else
        {
            if (Mathf.Approximately(Lead.transform.position.y, 7.36f))
            {
                Application.LoadLevel(Application.loadedLevel + 1);
            }
           
        }


    }
}
