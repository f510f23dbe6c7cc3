/*
 * Logs the pacemaker scene's event. Next loads the following build index, and Back goes three
 * back, for example from index 7 to index 4.
 */
using UnityEngine;
using Firebase.Analytics;

public class Pacemaker : MonoBehaviour {
	
	void Start () {
		FirebaseAnalytics.LogEvent ("PacemakerScene");
	}
	
	public void onNextClick() {
		Application.LoadLevel(Application.loadedLevel+1);
	}
	
	public void onBackClick() {
		Application.LoadLevel(Application.loadedLevel-3);
	}
	
	void Update () {
	}
}
