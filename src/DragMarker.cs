/*
 * Lets the player drag a marker along a line. A press straightens and sizes the marker, turns off
 * ScaleTo and shows Pointer at MarkerLine. A release before any hit tilts the marker back to 33
 * degrees and returns it to rest. During a drag the marker follows the mouse, but the hit test
 * compares the separate MarkerCollider's box with Pointer's. On a hit the marker snaps beside
 * Pointer, plays its sound and slides down while MarkerLine scales to full size over 3 seconds.
 * That tween then calls onComplete, which stops the sound, slides the marker away, brings Scalpel
 * to x 0 and removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragMarker : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;
	
	public GameObject MarkerCollider;
	public GameObject Pointer;
	public GameObject MarkerLine;
	
	public GameObject Scalpel;
	
	public GameObject StarParticle;

	bool isCollide;
	
	/// <summary>
	/// True after a hit: it stops drag moves and makes OnMouseUp skip its reset.
	/// </summary>
	bool IsDrag;
	int count;
	
	void OnMouseDown()
	{
		if (!isCollide) {

			IsDrag = false;

			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			
			gameObject.GetComponent<ScaleTo>().enabled = false;

			Pointer.transform.position = MarkerLine.transform.position;

			iTween.RotateTo (gameObject, new Vector3(0.0f,0.0f,0.0f),0.2f);
			iTween.ScaleTo (gameObject, new Vector3(1.0f,1.0f,1.0f),0.2f);
			Pointer.SetActive (true);
		}
	}
	
	void OnMouseUp()
	{
		if(!IsDrag)
		{			
			iTween.RotateTo (gameObject, new Vector3(0.0f,0.0f,33.0f),0.2f);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			iTween.MoveTo (gameObject, new Vector3(0.0f,-4.24f,0.0f),0.2f);
			Pointer.SetActive(false);
		}
	}
	
	void OnMouseDrag()
	{

		if (IsDrag) {
			return;
		} else {
			var currentScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
			
			var currentPosition = Camera.main.ScreenToWorldPoint (currentScreenPoint) + offset;
			
			transform.position = currentPosition;
			
			// MarkerCollider is tested instead of this object's own box, so the hit zone can
			// differ from the marker's collider.
			if (MarkerCollider.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {				
				IsDrag = true;
				isCollide = true;

				Pointer.SetActive(false);
				// The sound is enabled here and disabled in onComplete, so it lasts for the
				// 3-second stroke.
				gameObject.GetComponent<AudioSource> ().enabled = true;

				// Example: with Pointer at (0, 2), the marker starts at (1.15, 1.2), and the tween
				// below takes it to y -1.8.
				gameObject.transform.position = new Vector3 (Pointer.transform.position.x + 1.15f, Pointer.transform.position.y - 0.8f, 0);

				iTween.MoveTo (gameObject, iTween.Hash ("y", Pointer.transform.position.y - 3.8f, "time", 3, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo (MarkerLine, iTween.Hash ("x", 1f, "y", 1f, "time", 3, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
			}
		}
	}

	/// <summary>
	/// Tilts the marker to 47.212 degrees, sends it to x -8 and clears isCollide so that presses
	/// are accepted again.
	/// </summary>
	public void OpenDrag()
	{
		iTween.RotateTo (gameObject, new Vector3(0.0f,0.0f,47.212f),0.2f);
		gameObject.GetComponent<ScaleTo> ().enabled = true;
		iTween.MoveTo (gameObject, iTween.Hash ("x",-8f,"time",0.5f,"easetype",iTween.EaseType.linear));

		Pointer.SetActive (false);

		isCollide = false;
	}
	void onComplete()
	{
		gameObject.GetComponent<AudioSource> ().enabled = false;

		StarParticle.SetActive (false);
		StarParticle.SetActive (true);

		// Scalpel comes in to x 0 while the marker leaves to x -8, both over 0.5 s.
		iTween.MoveTo (gameObject, iTween.Hash ("x",-8f,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo (Scalpel, iTween.Hash ("x",0,"time",0.5f,"easetype",iTween.EaseType.linear));

		Destroy (gameObject.GetComponent<DragMarker> ());
	}
}
