/*
 * Logs the microscope scene's analytics event on start, and its buttons load the scene one build
 * index ahead or behind.
 */
using UnityEngine;
using Firebase.Analytics;

public class Microscope : MonoBehaviour {

	void Start () {
		FirebaseAnalytics.LogEvent ("MicroscopeScene");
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
