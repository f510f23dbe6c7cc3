/*
 * Lets the player drag a bandage onto a target and then plays the bandage being applied. A press
 * lifts and tilts the bandage, turns off its ScaleTo component and shows Pointer at BanApply's
 * spot. A release before any hit sends the bandage back to its rest position. While dragging, the
 * bandage follows the mouse; once its box overlaps Pointer's box, it snaps there and slides down
 * while BanApply grows over 3 seconds, and iTween then calls onComplete. onComplete shows the
 * reward effects, brings in the next button, slides the bandage away and removes this component,
 * so later clicks do nothing.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBandage : MonoBehaviour {
	private Vector3 screenPoint;
	/// <summary>
	/// World-space gap between the bandage and the mouse at press time, added back on every drag
	/// frame so the grabbed point stays under the cursor.
	/// </summary>
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject BanApply;
	int count;
	/// <summary>
	/// isDrag becomes true once the bandage is placed: it stops further drag moves and makes
	/// OnMouseUp skip its reset.
	/// </summary>
	bool isDrag;
	/// <summary>
	/// Set together with isDrag on a hit and never cleared, so presses after placement are ignored.
	/// </summary>
	bool isColide;
	
	public GameObject Baloons;
	public GameObject NextButton;
	public GameObject StarParticle;
	
	void OnMouseDown()
	{
		if(!isColide)
		{
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			// The mouse point is converted at z 0, and OnMouseDrag converts the same way so that
			// both conversions match.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

			iTween.RotateTo (gameObject, iTween.Hash ("z",25.0f,"time",0.2f,"easetype",iTween.EaseType.linear));
			iTween.ScaleTo (gameObject, iTween.Hash("x",1.0f, "y",1.0f,"time",0.2f,"easetype",iTween.EaseType.linear));

			Pointer.transform.position = BanApply.transform.position;
			Pointer.SetActive(true);
			
			gameObject.GetComponent<ScaleTo>().enabled =  false;
		}
	}
	
	void OnMouseUp()
	{
		if (!isDrag) 
		{
			gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			iTween.RotateTo (gameObject, iTween.Hash ("z",0.0f,"time",0.2f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo (gameObject, new Vector3 (0.0f, -4.09f, 0.0f), 0.2f);
			Pointer.SetActive (false);
			gameObject.GetComponent<ScaleTo> ().enabled = true;
		}
	}
	
	void OnMouseDrag(){
		
		if(isDrag)
		{
			return;
		}
		var currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		
		var currentPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint) + offset;
		
		transform.position = currentPosition;

		// The test runs on every drag frame after the move, so placement starts on the first frame
		// the two boxes overlap.
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider>().bounds)) 
		{
			isDrag = true;
			isColide = true;

			Pointer.SetActive(false);
			// Snaps to Pointer's exact position so the slide always starts from the same spot,
			// whatever the overlap was.
			gameObject.transform.position = Pointer.transform.position;

			iTween.MoveTo (gameObject, iTween.Hash("y",gameObject.transform.position.y-3.3f,"time",3,"easetype",iTween.EaseType.linear));
			// The oncomplete method is named by a string, so renaming onComplete would quietly
			// skip the finish step.
			iTween.ScaleTo (BanApply, iTween.Hash("y",1.0f,"time",3,"easetype",iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete","onComplete"));

		}
	}
	void onComplete()
	{
		Baloons.SetActive (true);
		// Turning the particle object off and then on makes its OnEnable run again, even when it
		// was already active.
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		iTween.MoveTo (NextButton, iTween.Hash ("x", 2.52f, "time", 1, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8f, "time", 1, "easetype", iTween.EaseType.linear));
		// Only this script is destroyed; the object stays for the running slide-out tween.
		Destroy (gameObject.GetComponent<DragBandage> ());
	}
}
