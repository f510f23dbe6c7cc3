/*
 * Press, drag and release work as for the needle, but contact is tested on the tube's own
 * collider. On contact the tube snaps 1.1 below Pointer and child 1 is shown. After 1.3 s,
 * FillBottle scales child 0's y to 1 over 4 s. The tween's callback onComplete hides child 1,
 * enables Needle's tk2dButton and slides the tube out to x = 8.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBloodTube : MonoBehaviour {
	Vector3 screenPoint;
	Vector3 offset;
	public GameObject Pointer;
	public GameObject Needle;
	bool isDone;
	void OnMouseDown() {
		if (!isDone) {
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			Pointer.transform.position = new Vector3 (1.29f, -2.2f , 0);
			Pointer.SetActive (true);
			gameObject.transform.localScale = new Vector3 (1, 1, 1);
			gameObject.transform.localRotation = Quaternion.Euler (0, 0, 0);
		}
	}

	void OnMouseUp() {
		if (!isDone) {
			iTween.MoveTo (gameObject,new Vector3 (0,-4.2f,0),0.2f);
			gameObject.transform.localRotation = Quaternion.Euler (0, 0,  90);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			Pointer.SetActive (false);
		}
	}


	void OnMouseDrag(){
		if (isDone)
			return;
		Vector3 curScreenPoint =new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			// Set first so the remaining drag frames and the mouse-up return-to-tray no longer act
			// once the tube is docked.
			isDone = true;
			Pointer.SetActive (false);
			gameObject.transform.position = new Vector3 (Pointer.transform.position.x, Pointer.transform.position.y - 1.1f, 0);
			gameObject.transform.GetChild (1).gameObject.SetActive (true);
			// Invoke finds FillBottle by its name string, so renaming that method breaks this
			// step.
			Invoke ("FillBottle", 1.3f);


		}
	
	}

	public void FillBottle()
	{
		// oncomplete names onComplete as a string on this object, so that method runs only after
		// the 4-second scale ends.
		iTween.ScaleTo (gameObject.transform.GetChild(0).gameObject,iTween.Hash("y",1,"time",4,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
	}

	void onComplete()
	{
		gameObject.transform.GetChild (1).gameObject.SetActive (false);
		Needle.GetComponent<tk2dButton> ().enabled = true;
		// Moves the pointer onto the docked needle, whose button is the next tap.
		Pointer.transform.position = new Vector3 (1.29f, -1.92f, 0);
		Pointer.SetActive (true);
		iTween.MoveTo (gameObject,iTween.Hash("x",8,"time",1.5f,"easetype",iTween.EaseType.linear));
	}

}
