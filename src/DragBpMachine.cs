/*
 * Cuff tool. Dragging it onto Pointer hides its mesh, activates BpMachine and moves Pointer onto
 * BpMachine's child 1. Each ShowBpAnim call turns BpMachine's child 0 by -45 degrees. On the
 * eighth call, RemoveMachine runs 0.5 s later: it tweens the cuff to a rest spot and hides
 * BpMachine. That tween's onComplete replays StarParticle, slides the cuff off left and Cotton in.
 * When Cotton arrives, DestroyObject destroys both BpMachine and the cuff.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBpMachine : MonoBehaviour {
	Vector3 screenPoint;
	Vector3 offset;
	public GameObject BpMachine;
	public GameObject Cotton;
	public GameObject Pointer;
	public GameObject StarParticle;
	/// <summary>
	/// isDrag stops drag movement after contact; iscollide stops press and release handling, so
	/// releasing does not send the cuff back to its tray.
	/// </summary>
	bool isDrag;
	bool iscollide;
	int count;

	void OnMouseDown() {
		if (!iscollide) {
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			Pointer.transform.position = new Vector3 (1.83f, -1.4f, 0);
			Pointer.SetActive (true);
		}
	}

	void OnMouseUp() {
		if (!iscollide) {
			gameObject.GetComponent<ScaleTo>().enabled = true;
			iTween.MoveTo (gameObject, new Vector3 (0, -4.14f, 0), 0.3f);
			Pointer.SetActive (false);
		}
	}


	void OnMouseDrag(){
		if (isDrag)
			return;
		Vector3 curScreenPoint =new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			isDrag = true;
			iscollide = true;
			Pointer.transform.position = BpMachine.transform.GetChild (1).gameObject.transform.position;
			BpMachine.SetActive (true);
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
		}

	}
	public void ShowBpAnim()
	{
		// The target is read from the current angle on each call, so calls add up: 8 calls of 45
		// degrees make one full 360-degree turn.
		iTween.RotateTo (BpMachine.transform.GetChild (0).gameObject, iTween.Hash ("z", BpMachine.transform.GetChild (0).gameObject.transform.localRotation.eulerAngles.z-45, "time", 0.5f, "easetype", iTween.EaseType.linear));
		count = count + 1;
		// Equality, not at-least, so calls after the eighth do not schedule RemoveMachine again.
		if (count == 8) {
			Invoke ("RemoveMachine", 0.5f);
		}
	}
	public void RemoveMachine()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("x", -0.1751425f,"y",-3.81f, "time", 0.4f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
		Pointer.SetActive (false);
		gameObject.GetComponent<MeshRenderer> ().enabled = true;
		BpMachine.SetActive (false);
	}

	public void DestroyObject()
	{
		Destroy (BpMachine);
		Destroy (gameObject);
	}

	void onComplete()
	{
		// Deactivating then activating restarts the particle object even if it was already active.
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		iTween.MoveTo(gameObject,iTween.Hash("x",-8,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(Cotton,iTween.Hash("x",0,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","DestroyObject"));
	}
}
