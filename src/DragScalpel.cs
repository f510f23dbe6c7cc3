/*
 * Runs two scalpel cuts in a row, and count picks the first cut (0) or the second (1). Press,
 * release and drag follow the same pattern as the other drag tools: Pointer is placed at Cut, and
 * ScalCollider's box is tested against Pointer's. The first hit grows Cut over 3 seconds and then
 * calls OpenDrag. OpenDrag hides the marker lines and Detol, brings in Retracter and sends the
 * scalpel off; SetScalPosition then parks it at the right and clears isCollide so that a second
 * press is accepted. The second hit grows Cut2 and calls onComplete, which closes the children of
 * Retracters; OpenSkin then spreads them, and 2 seconds later ShowNext shows the reward.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragScalpel : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;
	
	public GameObject ScalCollider;
	public GameObject Pointer;
	public GameObject Cut;
	public GameObject Cut2;
	
	public GameObject Retracter;
	public GameObject Retracters;
	
	public GameObject MarkerLines;
	
	public GameObject SkinOpening;
	
	public GameObject Next;
	public GameObject Baloons;
	
	public GameObject Detol;

	public GameObject StarParticle;
	
	bool isCollide;	
	bool IsDrag;
	/// <summary>
	/// It is 0 before the first cut and becomes 1 in OpenDrag, which sends the next hit to the Cut2
	/// branch.
	/// </summary>
	int count;
	
	void OnMouseDown()
	{
		if (!isCollide) {
			IsDrag = false;

			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			
			gameObject.GetComponent<ScaleTo>().enabled = false;
			
			// Pointer is placed at Cut for both cuts.
			Pointer.transform.position = Cut.transform.position;
			iTween.RotateTo (gameObject, new Vector3 (0.0f, 0.0f, 0.0f), 0.2f);
			iTween.ScaleTo (gameObject,new Vector3 (1.0f, 1.0f, 1.0f), 0.2f);
			
			Pointer.SetActive(true);
		}
	}
	
	void OnMouseUp()
	{
		if(!IsDrag)
		{			
			iTween.RotateTo(gameObject, new Vector3(0.0f,0.0f,47.212f),0.2f);
			gameObject.GetComponent<ScaleTo>().enabled = true;
			iTween.MoveTo(gameObject, new Vector3(0.0f,-4.24f,0.0f),0.2f);
			Pointer.SetActive(false);
		}
	}
	
	void OnMouseDrag()
	{
		if (IsDrag) {
			return;
		} else {
			var currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
			
			var currentPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint) + offset;
			
			transform.position = currentPosition;
			
			if (ScalCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds)) {
				
				IsDrag = true;
				isCollide = true;

				Pointer.SetActive(false);
				gameObject.GetComponent<AudioSource> ().enabled = true;
				// The scalpel snaps 0.6 right of and 0.8 below Pointer, then slides down to 4
				// below Pointer's y.
				gameObject.transform.position = new Vector3 (Pointer.transform.position.x+0.6f,Pointer.transform.position.y-0.8f,0);
				if (count == 0) {
					iTween.MoveTo (gameObject, iTween.Hash ("y",Pointer.transform.position.y-4f, "time", 3, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo (Cut, iTween.Hash ("x",1f, "y", 1f, "time", 3, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
				} else {
					iTween.MoveTo (gameObject, iTween.Hash ("y",Pointer.transform.position.y-4f, "time", 3, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo (Cut2, iTween.Hash ("x",1f, "y", 1f, "time", 3, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
				}
			}
		}
	}

	public void OpenDrag()
	{
		iTween.RotateTo (gameObject, new Vector3(0.0f,0.0f,47.212f),0.2f);
		gameObject.GetComponent<ScaleTo>().enabled = true;
		// SetScalPosition waits for this 0.5 s exit, so the scalpel is not repositioned while it
		// is still on screen.
		iTween.MoveTo (gameObject, iTween.Hash ("x",-8f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","SetScalPosition"));
		iTween.MoveTo (Retracter, iTween.Hash ("x",0,"time",0.5f,"easetype",iTween.EaseType.linear));
		MarkerLines.SetActive (false);
		Detol.SetActive (false);

		gameObject.GetComponent<AudioSource> ().enabled = false;

		StarParticle.SetActive (false);
		StarParticle.SetActive (true);

		Pointer.SetActive (false);

		// count changes only here, so the Cut2 branch can run only after a full first cut.
		count++;
	}
	public void SetScalPosition()
	{
		// This sets localPosition, unlike the world-space tweens, so (8, -4.24) is relative to the
		// parent.
		gameObject.transform.localPosition = new Vector3(8f,-4.24f,0);
		isCollide = false;
	}
	public void OpenSkin()
	{
		// Retracters must have at least two children: child 0 opens 0.7 to the left and child 1
		// opens 0.72 to the right, over 1 second.
		iTween.MoveTo (Retracters.transform.GetChild (0).gameObject, iTween.Hash ("x", Retracters.transform.GetChild (0).gameObject.transform.position.x - 0.7f, "time", 1, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Retracters.transform.GetChild (1).gameObject, iTween.Hash ("x", Retracters.transform.GetChild (1).gameObject.transform.position.x + 0.72f, "time", 1, "easetype", iTween.EaseType.linear));
		SkinOpening.SetActive (true);

		// ShowNext is called by name after a fixed 2 seconds, not chained to the 1-second tweens.
		Invoke ("ShowNext", 2);
	}

	public void ShowNext()
	{
		Cut2.SetActive (false);
		Baloons.SetActive (true);
		// The next button slides to x 2.55 over 0.5 s.
		iTween.MoveTo (Next, iTween.Hash ("x",2.55f,"time",0.5f,"easetype",iTween.EaseType.linear));
	}

	void onComplete()
	{
		gameObject.GetComponent<AudioSource> ().enabled = false;

		StarParticle.SetActive (false);
		StarParticle.SetActive (true);

		// The scalpel leaves to x -8 while the retractors close.
		iTween.MoveTo (gameObject, iTween.Hash ("x",-8,"time",0.5f,"easetype",iTween.EaseType.linear));

		// The retractor children first close by 0.8 over 0.6 seconds. The second one's tween then
		// calls OpenSkin to open them by 0.7 and 0.72.
		iTween.MoveTo (Retracters.transform.GetChild (0).gameObject, iTween.Hash ("x", Retracters.transform.GetChild (0).gameObject.transform.position.x + 0.8f, "time", 0.6f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Retracters.transform.GetChild (1).gameObject, iTween.Hash ("x", Retracters.transform.GetChild (1).gameObject.transform.position.x - 0.8f, "time", 0.6f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OpenSkin"));
	}
}
