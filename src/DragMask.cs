/*
 * Mask step. Pressing shows Pointer near the face, and dragging moves the mask with the cursor.
 * Releasing before contact sends it back to its rest spot. Once MaskCollider touches Pointer, both
 * flags lock input, and child 0 of the chosen character has its Animator disabled and its mesh
 * shown. The happy face is swapped for the sad one, the mask snaps to a fixed spot and Steam
 * appears. onComplete then immediately replays StarParticle and slides OxyMachine to x = -1.76.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragMask : MonoBehaviour {

	Vector3 screenPoint;
	Vector3 offset;
	public GameObject MaskCollider;
	public GameObject OxyMachine;
	public GameObject StarParticle;
	public GameObject Characters;
	public GameObject HappyFace;
	public GameObject SadFace;
	public GameObject Pointer;
	public GameObject Steam;
	bool isDrag;
	bool iscollide;
	void OnMouseDown() {
		if(!iscollide)
		{
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			Pointer.transform.position = new Vector3 (0.08f, 1.75f, 0);
			gameObject.transform.localScale = new Vector3 (1,1,1);
			Pointer.SetActive (true);
			gameObject.GetComponent<ScaleTo> ().enabled = false;
		}
	}

	void OnMouseUp() {
		if (!iscollide) {
			iTween.MoveTo (gameObject, new Vector3 (-0.1751425f, -4.9f, 0), 0.2f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			Pointer.SetActive (false);
		}
	}
	
	
	void OnMouseDrag(){
		if (isDrag)
			return;
		Vector3 curScreenPoint =new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		if (MaskCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds)) {
			isDrag = true;
			iscollide = true;
			Pointer.SetActive (false);
			Debug.Log ("collide");
			// characterID selects the same child index in Characters, HappyFace and SadFace, so
			// the three hierarchies must list characters in the same order.
			Characters.transform.GetChild (GameManager.Instance.characterID).transform.GetChild (0).GetComponent<Animator>().enabled=false;
			Characters.transform.GetChild (GameManager.Instance.characterID).transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = true;
			HappyFace.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (false);
			SadFace.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);
			// Lands at a fixed world position rather than at Pointer's, so moving Pointer's spot
			// in OnMouseDown does not change where the mask ends up.
			gameObject.transform.position = new Vector3 (0.14f, 0.52f, 0);
			Steam.SetActive (true);
			onComplete ();

		}
	}

	void onComplete()
	{
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		iTween.MoveTo(OxyMachine,iTween.Hash("x",-1.76f,"time",1f,"easetype",iTween.EaseType.linear));
	}
}
