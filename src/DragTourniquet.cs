/*
 * Tourniquet step. Contact is tested on this object's own collider. On contact, the dragged copy
 * hides its mesh and activates the Tourniquet object. Update then raises the alpha of Veins
 * children 0 and 1 by 0.02 per frame. Once child 0 reaches alpha 1, Needle slides to x = 0 and
 * this object is destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragTourniquet : MonoBehaviour {
	Vector3 screenPoint;
	Vector3 offset;
	public GameObject Pointer;
	public GameObject Tourniquet;
	public GameObject Veins;
	public GameObject Needle;
	bool isFading;
	/// <summary>
	/// Contact switches the collider off, so the hidden tourniquet takes no later press while the
	/// veins fade in.
	/// </summary>
	void OnMouseDown() {
		screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
		Pointer.SetActive (true);
		gameObject.GetComponent<ScaleTo> ().enabled = false;
		// Held at 0.7 scale while dragged, with the ScaleTo pulse off until release.
		gameObject.transform.localScale = new Vector3 (0.7f,0.7f,0.7f);
	}

	void OnMouseUp() {
		iTween.MoveTo (gameObject,new Vector3 (0,-4.2f,0),0.2f);
		Pointer.SetActive (false);
		gameObject.GetComponent<ScaleTo> ().enabled = true;
	}


	void OnMouseDrag(){
		Vector3 curScreenPoint =new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			Pointer.SetActive (false);
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			gameObject.GetComponent<BoxCollider> ().enabled = false;
			Tourniquet.SetActive (true);
			isFading = true;
		}
	}

	void Update() {
		if (isFading) {
			// Only child 0's alpha is checked, and child 1 gets the same increments, so child 1
			// ends at full alpha only if it started equal; from 0 the fade takes about 50 frames
			// (1 / 0.02).
			if(Veins.transform.GetChild(0).GetComponent<tk2dSprite>().color.a <1)
				{
				Veins.transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(1,1,1,Veins.transform.GetChild(0).GetComponent<tk2dSprite>().color.a +0.02f);
				Veins.transform.GetChild(1).GetComponent<tk2dSprite>().color = new Color(1,1,1,Veins.transform.GetChild(1).GetComponent<tk2dSprite>().color.a +0.02f);
				}
			else
			{
				isFading = false;
				iTween.MoveTo(Needle,iTween.Hash("x",0,"time",1,"easetype",iTween.EaseType.linear));
				// Destroying the object also stops this Update, so the completion branch runs only
				// once.
				Destroy(gameObject);
			}
		}
	}
	void onComplete()
	{

	}
}
