/*
 * Squashes a tapped germ to zero scale over half a second while its sound plays, then RemoveGerm
 * hides it and checks the children of Germs. When none is still active and the count is seven, it
 * stops GermSound, shows the stars and slides Hook in to x 0.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class GermSmashing : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Germs, Hook,StarParticle;
    public GameObject GermSound;

	void OnMouseDown ()
    {
        screenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
        offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0F));
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.0F, "y", 0.0F, "time", 0.5F, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "RemoveGerm"));
        this.gameObject.GetComponent<AudioSource>().Play();
    }

    int count;
    public void RemoveGerm()
    {
        this.gameObject.SetActive(false);
        // Starting from 0, count ends at 0 if any child is active and at the child count
        // otherwise, so it reaches 7 only when Germs has seven children and all are inactive.
        for (int i = 0; i < Germs.transform.childCount; i++)
        {
            if (Germs.transform.GetChild(i).gameObject.activeSelf)
            {
                count = 0;
                break;
            }
            count++;
        }
        if(count==7)
        {
            Debug.Log("hello");
            GermSound.GetComponent<AudioSource>().enabled = false;
            StarParticle.SetActive(true);
            iTween.MoveTo(Hook, iTween.Hash("x", 0.0F, "time", 0.5F, "easetype", iTween.EaseType.linear));
        }
    }
}
