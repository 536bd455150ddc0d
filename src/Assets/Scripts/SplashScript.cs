/*
 * Runs the splash menu: Start finds the SoundController, logs the screen to analytics and the ad
 * SDK, fades in, and starts a timed intro that moves the logo and reward button, then shows an
 * interstitial. Each button handler plays the splash tap sound first, so it needs a
 * SoundController in the scene or carried over. Play then loads "SelectionScene" after a delay,
 * and the other buttons open an external page after 0.3 s.
 */
using UnityEngine;
using System.Collections;

public class SplashScript : MonoBehaviour {

	public GameObject rateUsBtn;
	public GameObject moreBtn;
	public GameObject FAdeObj;

	public GameObject PlayBtn;

	private SoundController _soundController;

	public GameObject RewardBtn;
	public GameObject logo;

	public GameObject LoadingScreen;

	// Use this for initialization
	void Start () {
	
		_soundController = GameObject.FindObjectOfType<SoundController>();
		FlurryAnalyticsCheck.StartFlurry ("Splash");

		ConsoliAds.Instance.LogScreen ("Splash");
		FAdeObj.GetComponent<EasyTween>().OpenCloseObjectAnimation();


		StartCoroutine(StartAnim());
	}

	/// <summary>
	/// Waits are cumulative: the logo move starts at 0.3 s, its TweenPosition at 0.5 s, the reward
	/// button at 0.7 s and the interstitial at 0.9 s.
	/// </summary>
	IEnumerator StartAnim()
	{
		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(logo, iTween.Hash("y", 212,  "time", 0.3f,"easeType", iTween.EaseType.linear, "islocal", true));

		yield return new WaitForSeconds(0.2f);
		logo.GetComponent<TweenPosition> ().PlayForward ();   

		yield return new WaitForSeconds(0.2f);
		RewardBtn.GetComponent<TweenPosition> ().PlayForward ();   

		yield return new WaitForSeconds(0.2f);
		ConsoliAds.Instance.ShowInterstitial(0);
	}
	// Update is called once per frame
	void Update () {
	
	}


	public void playClicked()
	{
		_soundController.SplashTapSound ();
		LoadingScreen.SetActive (true);
		ConsoliAds.Instance.ShowInterstitial (1);
		StartCoroutine(LoadNewScene());

	}

	/// <summary>
	/// Waits 1.5 s with the loading screen showing, ends the analytics session, then yields each
	/// frame until the async scene load finishes.
	/// </summary>
	IEnumerator LoadNewScene()
	{
		yield return new WaitForSeconds (1.5f);
		FlurryAnalyticsCheck.EndSessionFlurry ();

		AsyncOperation async = Application.LoadLevelAsync("SelectionScene");
		while (!async.isDone)
		{
			yield return null;
		}
	}

	public void MoreClicked()
	{
		_soundController.SplashTapSound ();
		StartCoroutine ("MoreClickedDelay");
	}

	IEnumerator MoreClickedDelay()
	{
		yield return new WaitForSeconds (0.3f);
		Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
	}
	public void RateUsClicked()
	{
		_soundController.SplashTapSound ();
	   StartCoroutine ("RateClickedDelay");
	}
		IEnumerator RateClickedDelay()
		{
			yield return new WaitForSeconds (0.3f);
			Application.OpenURL(AdNetworkID_Android.RateApp_URL);
		}

	public void PrivacyClicked()
	{
		_soundController.SplashTapSound ();
	    StartCoroutine ("PrivacyClickedDelay");
	}
	
		IEnumerator PrivacyClickedDelay()
		{
			yield return new WaitForSeconds (0.3f);
			Application.OpenURL("http://appmaker.example/privacy.html");
		}

}
