/*
 * Character-select screen. A click on a child of Characters stores that child's name, parsed as an
 * integer, as GameManager's characterID. It then slides that child to centre and the others off to
 * x = -6, and brings Next in. Next and Back load the neighbouring scene by build index.
 */
using UnityEngine;
using Firebase.Analytics;

public class CharacterSelection : MonoBehaviour {

	public GameObject Characters;
	public GameObject Next;
	public GameObject lodingImage;
	// Use this for initialization
	void Start () {
		FirebaseAnalytics.LogEvent("CharacterSelection");
		lodingImage.SetActive (true);
	}
	

	public void onButtonClick(GameObject Charac)
	{
		// The clicked object's name must parse as an integer equal to its child index; name "2"
		// picks child 2, and a non-numeric name makes int.Parse throw.
		GameManager.Instance.characterID = int.Parse(Charac.name); 
		int moveIndex = int.Parse(Charac.name);
		for (int i = 0; i <Characters.transform.childCount; i++) {
			if (i == moveIndex) {
				iTween.MoveTo(Characters.transform.GetChild(i).gameObject,iTween.Hash("x",-0.74f,"time",0.5f,"easetype",iTween.EaseType.linear));

			}
			else
			{
				iTween.MoveTo(Characters.transform.GetChild(i).gameObject,iTween.Hash("x",-6,"time",0.5f,"easetype",iTween.EaseType.linear));
			}
		}

		iTween.MoveTo (Next, iTween.Hash ("x", 2.52f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	public void onNextClick()
	{
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	public void onBackClick()
	{
		Application.LoadLevel (Application.loadedLevel - 1);
	}
}
