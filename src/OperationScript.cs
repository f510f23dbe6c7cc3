/*
 * Logs the operation scene's analytics event and shows the Loading object on start; its buttons
 * load the next or previous scene by build index.
 */
using UnityEngine;
using Firebase.Analytics;

public class OperationScript : MonoBehaviour {
	public GameObject Loading;
	void Start () {
		FirebaseAnalytics.LogEvent ("OperationScene");
		Loading.SetActive (true);
	}
	public void onNextClick() {
		Application.LoadLevel(Application.loadedLevel+1);
	}
	public void onBackClick() {
		Application.LoadLevel(Application.loadedLevel-1);
	}
	
	void Update () {
		
	}
}
