/*
 * Plays an intro sequence. It activates the child of Characters whose index is GameManager's
 * characterID, slides Doctor and Light in, and chains tweens: Light's arrival calls MoveGlass, and
 * Glass's arrival calls ShowHeartAnim. The last step slides in Next and turns on the Animator of
 * Glass's first child. Next loads scene 3, and both Back and Escape load scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class SplashStory: MonoBehaviour {

	public GameObject Characters;
	public GameObject Doctor;
	public GameObject Light;
	public GameObject Glass;
	public GameObject Next;
	
	void Start ()
	{
		FirebaseAnalytics.LogEvent ("SplashStory");
		// characterID must be a valid child index of Characters.
		Characters.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);
		iTween.MoveTo(Doctor, iTween.Hash("x",1.99f,"time",0.5f,"easetype",iTween.EaseType.linear));
		// Doctor's tween has no callback; the chain continues from Light's tween, and both take
		// 0.5 s.
		iTween.MoveTo(Light, iTween.Hash("x",-3.36f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete","MoveGlass"));
	}

	public void MoveGlass()
	{
		Light.transform.GetChild (0).gameObject.SetActive (true);
		iTween.MoveTo(Glass, iTween.Hash("x",-2.7f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete","ShowHeartAnim"));
	}
	public void ShowHeartAnim()
	{
		iTween.MoveTo(Next, iTween.Hash("x",2.55f,"time",0.5f,"easetype",iTween.EaseType.linear));
		// Glass's first child must have an Animator; enabling it starts that animation.
		Glass.transform.GetChild(0).GetComponent<Animator> ().enabled = true;
	}

	public void NextButton()
	{
		SceneManager.LoadScene(3);
	}
	public void BackButton()
	{
		SceneManager.LoadScene(1);
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			SceneManager.LoadScene(1);
		}
	}
}
