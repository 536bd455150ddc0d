/*
 * Runs a timed, step-by-step tutorial in which numbered popups stand for the stages. The
 * StartTutorial coroutine shows popups 1 to 5 on timers. TutorialTap then moves on according to
 * whichever popup is active, so the popups' active flags are the shared state that decides the
 * next step. Box colliders on the egg, frying pan and dustbin are switched on only for the stage
 * that expects them. cookingDelay and AfterDustbin carry the timed stretches until the tutorial is
 * marked done and the kitchen level loads.
 */
using UnityEngine;
using System.Collections;

public class TutorialSceneScript : MonoBehaviour {

	public GameObject FryPan;
	public GameObject EggIcon;
	public GameObject Customer;
	public GameObject Dustbin;
	public GameObject RoundBar;
	public GameObject popup1;
	public GameObject popup2;
	public GameObject popup3;
	public GameObject popup4;
	public GameObject popup5;
	public GameObject popup6;
	public GameObject popup7;
	public GameObject popup8;
	public GameObject popup9;
	public GameObject popup10;
	public GameObject popup11;
	public GameObject popup12;
	public GameObject PinchZoomHint;
	public GameObject PinchZoomText;

	private SoundController _soundController;
	public GameObject recipeBook;
	public GameObject transBG;
	public GameObject recipebookbtn;

	// Use this for initialization
	void Start () 
	{
		_soundController = FindObjectOfType<SoundController>();

		FlurryAnalyticsCheck.StartFlurry ("tutorial");
		ConsoliAds.Instance.LogScreen ("tutorial");

		// GetInt returns 0 when the key is missing, so an unset Music preference also lowers the
		// background volume to 0.3.
		if (PlayerPrefs.GetInt ("Music") == 0) {
			_soundController._bgMusic.volume = 0.3f;
		}

		// Fades the customer out at the start so that the fade back to alpha 1 at popup3 is
		// visible.
		iTween.FadeTo(Customer, iTween.Hash("alpha",0f, "time",0.2f,"easeType","easeInSine"));

		StartCoroutine ("StartTutorial");
	}

	IEnumerator StartTutorial()
	{
		yield return new WaitForSeconds(1.5f);
		_soundController.PopupOpenSound ();
		RoundBar.SetActive (true);
		popup1.SetActive (true);
		yield return new WaitForSeconds(3f);
		_soundController.PopupOpenSound ();
		popup1.SetActive (false);
		popup2.SetActive (true);
		yield return new WaitForSeconds(5f);
		_soundController.PopupOpenSound ();
		popup2.SetActive (false);
		RoundBar.SetActive (false);
		popup3.SetActive (true);
		Customer.SetActive (true);
		iTween.FadeTo(Customer, iTween.Hash("alpha",1f, "time",0.2f,"easeType","easeInSine"));
		yield return new WaitForSeconds(5f);
		_soundController.PopupOpenSound ();
		popup3.SetActive (false);
		popup4.SetActive (true);
		yield return new WaitForSeconds(5f);
		_soundController.PopupOpenSound ();
		popup4.SetActive (false);
		popup5.SetActive (true);
		// The egg collider is enabled only once popup5 shows, about 19.5 seconds in (1.5+3+5+5+5),
		// so earlier egg taps do nothing.
		EggIcon.GetComponent<BoxCollider2D>().enabled = true;

	}

	public void TutorialTap()
	{
		// The branches are checked in order, and a tap while any other popup is showing, such as
		// popup7 to 9, does nothing.
		if (popup5.activeSelf) {
			_soundController.PopupOpenSound ();
			EggIcon.GetComponent<BoxCollider2D>().enabled = false;
			FryPan.GetComponent<BoxCollider2D>().enabled = true;
			popup5.SetActive (false);
			popup6.SetActive (true);
		} else if (popup6.activeSelf) {
			_soundController.PopupOpenSound ();
			FryPan.GetComponent<BoxCollider2D>().enabled = false;
			popup6.SetActive (false);
			popup7.SetActive (true);
			// After this tap, popup10 appears 24 seconds later (14+5+5).
			StartCoroutine (cookingDelay ());
		} else if (popup10.activeSelf) {
			_soundController.PopupOpenSound ();
			FryPan.GetComponent<BoxCollider2D>().enabled = false;
			popup10.SetActive (false);
			popup12.SetActive (true);
			Dustbin.GetComponent<BoxCollider2D> ().enabled = true;
		}
	}

	IEnumerator cookingDelay()
	{
		yield return new WaitForSeconds(14f);
		_soundController.PopupOpenSound ();
		popup7.SetActive (false);
		RoundBar.SetActive (true);
		popup8.SetActive (true);
		yield return new WaitForSeconds(5f);
		_soundController.PopupOpenSound ();
		popup8.SetActive (false);
		popup9.SetActive (true);
		yield return new WaitForSeconds(5f);
		_soundController.PopupOpenSound ();
		RoundBar.SetActive (false);
		// Re-enabling the pan lets the next tap reach the popup10 branch of TutorialTap.
		FryPan.GetComponent<BoxCollider2D>().enabled = true;
		popup9.SetActive (false);
		popup10.SetActive (true);
	}

	public void dustbinClick()
	{
		popup12.SetActive (false);
		StartCoroutine (AfterDustbin ());
	}

	IEnumerator AfterDustbin()
	{

		yield return new WaitForSeconds(1f);
		_soundController.PopupOpenSound ();
		RoundBar.SetActive (true);
		popup12.SetActive (false);
		popup11.SetActive (true);
		yield return new WaitForSeconds(2f);
		RoundBar.SetActive (false);
		popup11.SetActive (false);
		// Switches the button to a colour-tint transition for one second, then back to none.
		recipebookbtn.GetComponent<UnityEngine.UI.Button>().transition = UnityEngine.UI.Selectable.Transition.ColorTint;
		yield return new WaitForSeconds(1f);
		recipebookbtn.GetComponent<UnityEngine.UI.Button>().transition = UnityEngine.UI.Selectable.Transition.None;
		transBG.SetActive (true);
		// Slides the recipe book to local y 0 over half a second, with ignoretimescale so that it
		// still moves if the time scale is zero.
		iTween.MoveTo(recipeBook,iTween.Hash("y",0,"time",0.5f,"islocal",true, "ignoretimescale",true));
		yield return new WaitForSeconds(3f);
		transBG.SetActive (false);
		iTween.MoveTo(recipeBook,iTween.Hash("y",-800,"time",0.5f,"islocal",true, "ignoretimescale",true));
		yield return new WaitForSeconds(3f);
		PinchZoomHint.SetActive (true);
		PinchZoomText.SetActive (true);
		yield return new WaitForSeconds(5f);
		PinchZoomHint.SetActive (false);
		PinchZoomText.SetActive (false);
		FlurryAnalyticsCheck.EndSessionFlurry ();
		// The TutorialDone flag is saved before the level loads, about 15 seconds after the
		// dustbin tap (1+2+1+3+3+5).
		PlayerPrefs.SetInt ("TutorialDone", 1);
		Application.LoadLevel ("kitchen_game");
	}

	// Update is called once per frame
	void Update () 
	{
		
	}
}
