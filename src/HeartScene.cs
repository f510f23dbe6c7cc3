/*
 * Drives the heart cleaning scene: it logs an analytics event, plays a random dirt clip every
 * second, and moves one scene forward or back.
 */
using System;
using UnityEngine;

public class HeartScene : MonoBehaviour
{

    public AudioClip[] dirtSounds;
    public AudioSource dirtSource;

    void Start()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("HeartCleaningScene");
        playSounds();
    }

    void playSounds()
    {
        dirtSource.PlayOneShot(dirtSounds[UnityEngine.Random.Range(0, dirtSounds.Length)]);
        // Re-queues itself each call, so playback repeats every second; Random.Range with ints
        // excludes the upper bound, so every index is valid.
        Invoke("playSounds", 1);
    }

    public void onNextClick()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void onBackClick()
    {
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    void Update()
    {

    }
}
