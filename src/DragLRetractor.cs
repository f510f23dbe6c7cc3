/*
 * Drives a tool that the player drags twice to place two retractors in turn, and count (starting
 * at 1) picks which stage a press, release or drop belongs to. A press grows and tilts the tool
 * and shows Pointer beside Retracter1 or Retracter2. A release with no hit sends the tool back to
 * rest with a tilt that depends on the stage. On the first hit, Retracter1 appears and the tool
 * tweens back; that tween ends in OpenDrag, which unlocks input and moves count to 2. On the
 * second hit, Retracter2 appears, the mesh hides and OpenSkin spreads both retractors; the spread
 * ends in onComplete, which brings in Scalpel and removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragLRetractor : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject Retracter1;
	public GameObject Retracter2;
	
	public GameObject SkinOpening;
	public GameObject Cut;
	public GameObject Scalpel;
	
	public GameObject StarParticle;
	bool isZoom;
	bool isZoomOut;
	bool isDrag;
	bool iscollide;
	/// <summary>
	/// Only the values 1 and 2 are handled: 1 is the first retractor, 2 the second.
	/// </summary>
	int count = 1;
	
	void OnMouseDown()
	{  
		if(!iscollide)
		{
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

			gameObject.GetComponent<ScaleTo>().enabled =  false;
			iTween.ScaleTo(gameObject , iTween.Hash("x",1.1f,"y",1.1f,"time",0.3f));
			
			if(count == 1)
			{
				// Pointer goes 0.5 to the right of Retracter1 at z 0; in stage 2 it goes 0.5 to
				// the left of Retracter2.
				Pointer.transform.position = new Vector3(Retracter1.transform.position.x +0.5f,Retracter1.transform.position.y,0);
				iTween.RotateTo (gameObject, iTween.Hash ("z",66.0f,"time",0.3f));
				Pointer.SetActive(true);
			}
			if(count == 2)
			{
				Pointer.transform.position = new Vector3(Retracter2.transform.position.x -0.5f,Retracter2.transform.position.y,0);
				iTween.RotateTo (gameObject, iTween.Hash ("z",175.0f,"time",0.3f));
				Pointer.SetActive(true);
			}
		}
	}
	void Update()
	{
	}
	
	void OnMouseUp()
	{
		// This uses iscollide rather than isDrag, so after a hit the release does nothing until
		// OpenDrag clears the flag.
		if (!iscollide) 
		{
			if(count == 1)
			{
				iTween.RotateTo (gameObject, iTween.Hash ("z",34.0f,"time",0.3f));	
			}
			if(count == 2)
			{
				// The 0.01 s time makes the stage 2 rest tilt of 213 degrees nearly instant.
				iTween.RotateTo (gameObject, iTween.Hash ("z",213.0f,"time",0.01f));	
			}

			iTween.MoveTo (gameObject, iTween.Hash ("x",0.0f,"y",-4.2f,"time",0.3f));
			iTween.ScaleTo(gameObject , iTween.Hash("x",1.0f,"y",1.0f,"time",0.3f));
			gameObject.GetComponent<ScaleTo>().enabled =  true;
			Pointer.SetActive(false);
		}
	}
	
	public void OpenDrag()
	{
		gameObject.GetComponent<ScaleTo>().enabled =  true;
		// Clearing iscollide lets the next OnMouseDown set up the next stage, and count goes from
		// 1 to 2.
		iscollide = false;
		count++;
	}
	
	public void OpenSkin()
	{
		// Targets are relative to the current x: Retracter1 moves 0.6 left and Retracter2 moves
		// 0.6 right over 1 second. Only the second tween carries oncomplete, so onComplete runs
		// once.
		iTween.MoveTo(Retracter1 , iTween.Hash("x",Retracter1.transform.position.x-0.6f,"time",1,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(Retracter2 , iTween.Hash("x",Retracter2.transform.position.x+0.6f,"time",1,"easetype",iTween.EaseType.linear,"oncompletetarget",this.gameObject , "oncomplete","onComplete"));
		SkinOpening.SetActive(true);
	}
	
	void OnMouseDrag(){
		
		if(isDrag)
		{
			return;
		}
		var currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		
		var currentPosition = Camera.main.ScreenToWorldPoint (currentScreenPoint) + offset;
		
		transform.position = currentPosition;
		
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider>().bounds)) 
		{		
			// On a hit the tool jumps to (0, -6.7) with a 213 degree tilt before the stage branch
			// runs.
			gameObject.transform.position = new Vector3 (0, -6.7f, 0);
			iTween.RotateTo (gameObject, iTween.Hash ("z",213.0f,"time",0.01f));

			if(count == 1)
			{
				iscollide = true;
				isDrag = true;
				
				Pointer.SetActive(false);
				Retracter1.SetActive(true);
				
				// The 1-second return tween ends in OpenDrag, and that is what moves the flow on
				// to stage 2.
				iTween.MoveTo (gameObject, iTween.Hash ("x",0.0f,"y",-4.2f,"time",1,"oncompletetarget",gameObject,"oncomplete","OpenDrag"));
			}
			if(count == 2)
			{
				iscollide = true;
				isDrag = true;
				
				Pointer.SetActive(false);
				Retracter2.SetActive(true);
				gameObject.GetComponent<MeshRenderer>().enabled = false;
				// The 0.01 s move works as a near-immediate trigger for OpenSkin; the mesh is
				// already hidden.
				iTween.MoveTo (gameObject, iTween.Hash ("x",0.0f,"y",-6.0f,"time",0.01f,"oncompletetarget",gameObject,"oncomplete","OpenSkin"));
				isZoom = true;
			}
		}
	}
	void onComplete()
	{
		iTween.MoveTo (Scalpel, iTween.Hash ("x",0,"time",0.5f,"easetype",iTween.EaseType.linear));
		isZoomOut = false;
		
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		// Cut is hidden once the skin is held open.
		Cut.SetActive (false);
		Destroy (gameObject.GetComponent<DragLRetractor> ());
	}
}
