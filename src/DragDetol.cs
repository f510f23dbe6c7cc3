/*
 * Swab step. While the tool is dragged with DetCollider overlapping CottonEffect, each drag frame
 * plays the AudioSource and raises CottonEffect's alpha by 0.005; leaving the overlap mutes it.
 * When alpha reaches 1, isDone locks the handlers. onComplete then replays StarParticle, slides
 * Injection to x = 0, and moves the tool to x = -8, destroying it on arrival.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragDetol : MonoBehaviour {

	Vector3 screenPoint;
	Vector3 offset;
	public GameObject CottonEffect;
	public GameObject DetCollider;
	public GameObject Pointer;
	public GameObject Injection;
	public GameObject StarParticle;
	public bool isSkinCutting;
	bool isDone;

	void OnMouseDown() {
		if (!isDone) {
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			// With isSkinCutting set, Pointer stays wherever it already is; otherwise it goes to
			// the fixed spot. CottonEffect is moved onto Pointer in both cases.
			if (!isSkinCutting) {
				Pointer.transform.position = new Vector3 (-1.53f, -0.56f, 0);
			}
			CottonEffect.transform.position = Pointer.transform.position;
			iTween.RotateTo (gameObject, new Vector3 (0, 0, 0), 0.2f);
			iTween.ScaleTo (gameObject, new Vector3 (1f, 1f, 1f), 0.2f);
			Pointer.SetActive (true);
		}
	}

	void OnMouseUp() {
		if (!isDone) {
			iTween.RotateTo (gameObject, new Vector3 (0, 0, 55), 0.2f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			iTween.MoveTo (gameObject, new Vector3 (0, -4.1026f, 0), 0.2f);
			Pointer.SetActive (false);
			gameObject.GetComponent<AudioSource> ().enabled = false;
		}
	}


	void OnMouseDrag(){
		if (isDone)
			return;
		Vector3 curScreenPoint =new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		if (DetCollider.GetComponent<BoxCollider> ().bounds.Intersects (CottonEffect.GetComponent<BoxCollider> ().bounds)) {
			Pointer.SetActive (false);
			gameObject.GetComponent<AudioSource> ().enabled = true;
			// Alpha rises only on drag frames that overlap; starting from 0, about 200 such frames
			// (1 / 0.005) are needed before completion.
			if (CottonEffect.GetComponent<tk2dSprite> ().color.a < 1) {
				// RGB is reset to white on every step, so only alpha carries over from the
				// sprite's previous colour.
				CottonEffect.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, CottonEffect.GetComponent<tk2dSprite> ().color.a + 0.005f);
			} else {
				isDone = true;
				onComplete ();
			}
		} else {
			gameObject.GetComponent<AudioSource> ().enabled = false;
		}
	}

	public void DestroyObject()
	{
		Destroy (gameObject);
	}

	void onComplete()
	{
		gameObject.GetComponent<AudioSource> ().enabled = false;
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
	
		iTween.MoveTo(Injection,iTween.Hash("x",0,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(gameObject,iTween.Hash("x",-8,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","DestroyObject"));


	}
}
