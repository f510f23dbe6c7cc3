/*
 * Runs the main menu. On start it logs an analytics event, applies GameManager's mute flag to the
 * background music and to the two sound buttons, and slides Electrode in; when that tween ends it
 * calls ShowLogo. The sound handlers write the flag back to GameManager and keep the buttons and
 * music in step. The Escape key toggles the exit panel, and the other handlers load scene 1, quit,
 * or open outside pages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class MainMenu : MonoBehaviour {
	
	public GameObject MusicButton;
	public GameObject BgSound;
	public GameObject SoundOffButton;
	public GameObject Logo;
	public GameObject Electrode;
	public GameObject ExitMenu;
	
	void Start (){

		FirebaseAnalytics.LogEvent ("MainMenu");
		// Only one of SoundOffButton and MusicButton is active at a time, and it matches the mute
		// state.
		if (GameManager.Instance.isMute == true)
		{
			SoundOffButton.SetActive (true);
			BgSound.GetComponent<AudioSource> ().mute = true;
			MusicButton.SetActive(false);
		}
		else {
			SoundOffButton.SetActive (false);
			MusicButton.SetActive(true);
			BgSound.GetComponent<AudioSource> ().mute = false;
		}

		iTween.MoveTo(Electrode, iTween.Hash("x",1.09f,"time",1, "easetype", iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete","ShowLogo"));
	}

	public void ShowLogo()
	{
		Logo.SetActive (true);
	}

	public void LevelSelection()
	{
		// Loads the scene at build index 1.
		SceneManager.LoadScene (1);
	}

	void Update()
	{
		// Each Escape press flips the exit panel: it opens the panel when hidden and closes it
		// when shown.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(ExitMenu.activeSelf)
			{
				ExitMenu.SetActive(false);
			}
			else
			{
				ExitMenu.SetActive(true);
			}
		}
	}

	public void Soundoff()
	{
		SoundOffButton.SetActive (true);
		GameManager.Instance.isMute = true;
		BgSound.GetComponent<AudioSource> ().mute = true;
		MusicButton.SetActive(false);
	}
	
	public void SoundOn()
	{
		GameManager.Instance.isMute = false;
		SoundOffButton.SetActive (false);
		MusicButton.SetActive(true);
		BgSound.GetComponent<AudioSource> ().mute = false;
	}

	public void ExitPanel()
	{
		ExitMenu.SetActive (false);
	}
	
	public void Exit()
	{
		Application.Quit ();
	}

	public void RateUs() {
		Debug.Log ("RateUs");
		// The address comes from DMAD.Instance.ShowRateUs() and is passed on unchanged.
		Application.OpenURL(DMAD.Instance.ShowRateUs());
	}

	public void MoreFun() {
		Debug.Log ("More Fun");
		Application.OpenURL(DMAD.Instance.ShowMoreFun());
	}

	public void OpenFB()
	{
		// Opens a fixed web page.
		Application.OpenURL("https://www.facebook.com/examplestudio");
	}
}
