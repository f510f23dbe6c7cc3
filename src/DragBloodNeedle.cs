/*
 * Drag-to-target handler for the needle. Pressing shows Pointer at a fixed spot and straightens
 * the needle. Dragging follows the cursor. Releasing before contact sends it back to its tray
 * spot, turned 90 degrees, with ScaleTo back on. When child 0's collider meets Pointer's, isDone
 * locks all three handlers. The needle is then placed 1.1 below Pointer and rises 0.5 over 1.5 s
 * while Tube slides to x = 0.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBloodNeedle : MonoBehaviour {
	Vector3 screenPoint;
	Vector3 offset;
	public GameObject Pointer;
	public GameObject Tube;
	bool isDone;
	void OnMouseDown() {
		if (!isDone) {
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			Pointer.transform.position = new Vector3 (1.29f, -0.92f, 0);
			Pointer.SetActive (true);
			gameObject.transform.localScale = new Vector3 (1, 1, 1);
			gameObject.transform.localRotation = Quaternion.Euler (0, 0, 0);
		}
	}

	void OnMouseUp() {
		if (!isDone) {
			iTween.MoveTo (gameObject, new Vector3 (0, -4.2f, 0), 0.2f);
			gameObject.transform.localRotation = Quaternion.Euler (0, 0, 90);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			Pointer.SetActive (false);
		}
	}


	void OnMouseDrag(){
		if (isDone)
			return;
		Vector3 curScreenPoint =new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		// Adding the offset taken at press keeps the grab point under the cursor instead of
		// snapping the object's centre to it.
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		if (gameObject.transform.GetChild(0).GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			// Set before the tweens, so later drag frames and the release's return-to-tray are
			// skipped.
			isDone = true;
			Pointer.SetActive (false);
			gameObject.transform.position = new Vector3 (Pointer.transform.position.x, Pointer.transform.position.y - 1.1f, 0);
			gameObject.GetComponent<tk2dSprite> ().SortingOrder = 9;
			iTween.MoveTo (gameObject,iTween.Hash("y",gameObject.transform.position.y+0.5f,"time",1.5f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo (Tube,iTween.Hash("x",0,"time",1.5f,"easetype",iTween.EaseType.linear));



		}

	}

	void onComplete()
	{

	}
}
