/*
 * Injection step driven by a chain of tweens. Dragging until InjectionCollider meets Pointer locks
 * input and tweens the syringe to a fixed pose. That tween calls injectPatient, which swaps the
 * chosen character's happy face for the sad one, starts the sound, pushes Pullar and empties
 * Filler. It also sets isFill so Update fades DetEffect. The Pullar tween calls MoveOut, which
 * restores the happy face, slides Mask in and sends the syringe off-screen. That last tween ends
 * in onComplete, which destroys DetEffect and the syringe.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragInjection : MonoBehaviour {

	Vector3 screenPoint;
	Vector3 offset;
	public GameObject InjectionCollider;
	public GameObject Pullar;
	public GameObject Filler;
	public GameObject Pointer;
	public GameObject DetEffect;
	public GameObject Mask;
	public GameObject HappyFace;
	public GameObject SadFace;
	public GameObject StarParticle;
	bool isDrag;
	bool isFill;
	bool iscollide;

	void OnMouseDown() {
		if(!iscollide)
		{
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			gameObject.transform.localScale = new Vector3 (1,1,1);
			// Tilts the syringe while held; OnMouseUp turns it back to 90 degrees.
			iTween.RotateTo (gameObject, new Vector3 (0, 0, 43.63f), 0.2f);
			Pointer.SetActive (true);
		}
	}

	void OnMouseUp() {
		if (!iscollide) {
			Pointer.SetActive (false);
			iTween.RotateTo (gameObject, new Vector3 (0, 0, 90), 0.2f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			iTween.MoveTo (gameObject, iTween.Hash ("x",0f,"y", -4.14f,"time" ,0.3f));
		}
	}
	public void injectPatient()
	{
		gameObject.GetComponent<AudioSource> ().enabled = true;
		isFill = true;
		HappyFace.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (false);
		SadFace.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);
		// The target comes from Pullar's current position: from (x, y) it ends at (x - 0.6, y -
		// 0.4) after 2.3 s. Filler's 2 s scale ends first, so Filler is already at y scale 0 when
		// MoveOut runs.
		iTween.MoveTo(Pullar,iTween.Hash("x",Pullar.transform.position.x-0.6f,"y",Pullar.transform.position.y-0.4f,"time",2.3f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","MoveOut"));
		iTween.ScaleTo(Filler,iTween.Hash("y",0,"time",2f,"easetype",iTween.EaseType.linear));

	}
	public void MoveOut()
	{
		HappyFace.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);
		SadFace.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (false);
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8, "time", 1, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
		iTween.MoveTo (Mask, iTween.Hash ("x", 0, "time", 1, "easetype", iTween.EaseType.linear));
	}
	void OnMouseDrag(){
		if (isDrag)
			return;
		Vector3 curScreenPoint =new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		if (InjectionCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds)) {
			// Both flags are set together: iscollide blocks press and release handling, isDrag
			// blocks further drag moves while the syringe tweens into place.
			iscollide = true;
			isDrag = true;
			Pointer.SetActive (false);
			iTween.RotateTo (gameObject, iTween.Hash ("z", 124, "time", 1, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (gameObject, iTween.Hash ("x",-0.14f,"y",0.29f, "time", 1, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","injectPatient"));
		}
	}
	void Update() {
		if (isFill) {
			if (DetEffect.GetComponent<tk2dSprite> ().color.a > 0) {
				// At 0.008 per frame, a fully opaque DetEffect fades in about 125 frames, so the
				// fade time depends on frame rate.
				DetEffect.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, DetEffect.GetComponent<tk2dSprite> ().color.a - 0.008f);
			} else {
				isFill = false;
			}
		}
	}

	void onComplete()
	{
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		Destroy (DetEffect);
		Destroy (gameObject);
	}
}
