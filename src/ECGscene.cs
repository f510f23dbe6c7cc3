/*
 * Scene controller for the ECG step: it logs an analytics event and shows Loading on start, and it
 * moves one scene forward or two scenes back.
 */
using UnityEngine;

public class ECGscene : MonoBehaviour
{
    public GameObject Loading;

    void Start()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("ECGCheckUpScene");
        Loading.SetActive(true);
    }

    public void onNextClick()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void onBackClick()
    {
        Application.LoadLevel(Application.loadedLevel - 2);
    }

    void Update()
    {

    }
}
