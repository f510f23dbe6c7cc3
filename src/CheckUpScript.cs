/*
 * On start, removes the BoxColliders from the first two Masks children, logs an analytics event
 * and shows Loading. It then activates the character and happy face at index characterID.
 */
using UnityEngine;
using Firebase.Analytics;

public class CheckUpScript : MonoBehaviour {

	public GameObject Chracters;
	public GameObject HappyFace;
	public GameObject Loading;
	public GameObject Masks;
	// Use this for initialization
	void Start () {
		Destroy (Masks.transform.GetChild(0).GetComponent<BoxCollider> ());
		Destroy (Masks.transform.GetChild(1).GetComponent<BoxCollider> ());
		FirebaseAnalytics.LogEvent("CheckUpScene");
		Loading.SetActive (true);
		// characterID indexes both Characters and HappyFace, so their children must be in the same
		// order.
		Chracters.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);
		HappyFace.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);
	}
	
	public void onNextClick()
	{
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	public void onBackClick()
	{
		Application.LoadLevel (Application.loadedLevel - 1);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
