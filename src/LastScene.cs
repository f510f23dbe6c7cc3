/*
 * Runs the final scene: it shows the chosen character, logs an analytics event, and handles the
 * menu buttons, with Escape closing the next-patient popup.
 */
using UnityEngine;

public class LastScene : MonoBehaviour
{
    public GameObject characters;
    public GameObject popup,Loading;

    void Start()
    {
        characters.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
        Firebase.Analytics.FirebaseAnalytics.LogEvent("HappyFaceScene");
        Loading.SetActive(true);
    }

    public void MoreFun()
    {
        // Opens the URL string returned by DMAD.Instance.ShowMoreFun.
        Application.OpenURL(DMAD.Instance.ShowMoreFun());
    }

    public void RateUs()
    {
        Debug.Log("RateUs");
        Application.OpenURL(DMAD.Instance.ShowRateUs());
    }

    public void onYesClick()
    {
        // Goes back to character selection by scene name rather than by build index.
        Application.LoadLevel("CharactersSelection");
    }

    public void NextPatient()
    {
        popup.SetActive(true);

    }

    public void Home()
    {
        Application.LoadLevel("MainMenu");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            popup.SetActive(false);
        }
    }
}
