/*
 * Drives the in-level interface. On Start it reads the saved sound, music and coin records, then a
 * coroutine finds which machines the level's recipes need and slides in unlock, upgrade or target
 * popups before play begins. Button handlers pause and resume play by setting both Time.timeScale
 * and the static LevelManagerScript.PauseGamePlay flag, and they move popups with iTween. Coins
 * are added to LevelManagerScript.coinsEarnedInLevel either by tapping or by the end-of-level
 * sweep in delaySetCoins, which then ends the level as done or failed. Finishing a level saves the
 * best stars and coins and unlocks the next level through selectionscript's static arrays and
 * PlayerPrefsX.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UIButtonsTap : MonoBehaviour
{

	/// <summary>
	/// True while the settings bar is slid down; settingButtonClick flips it on each tap.
	/// </summary>
	private bool SettingBool;
	public Sprite Sound_on;
	public Sprite Sound_off;
	public Sprite MusicOn;
	public Sprite MusicOff;

	public GameObject SoundBtn;
	public GameObject MusicBtn;
	public GameObject settingBar;
	public GameObject TimerObject;
	public GameObject levelDonePopup;
	public GameObject LevelFailPopup;
	public GameObject TargetPopup;
	public GameObject MachineUnlockPopup;
	public GameObject MachineUpgradePopup;
	public GameObject storeBtnClose;

	/// <summary>
	/// Coin objects still waiting to be collected. CoinsClickFunction removes tapped ones by name,
	/// while delaySetCoins only hides the ones left at level end.
	/// </summary>
	[SerializeField]
	public List<GameObject> CoinPrefArray = new List<GameObject> ();

	LevelManagerScript _levelManage;
	CustomerGeneration _CustomerControllScript;
	StoreScript _storeScript;
	SoundController _soundController;
	public GameObject TargetCoinsInLevel;
	public GameObject MachinesUnlockShow;
	public GameObject MachinesUpgradeShow;
	public Sprite[] unlockMachineSprites;
	public Sprite[] upgardePopupSprites;
	public Sprite[] UpgradeMachinesSprites;
	public GameObject[] UnlockMachines;
	public GameObject[] UpgradeMachines;

	/// <summary>
	/// Machine numbers to lay out in the pre-level row; their order after sorting sets each one's
	/// slot x position.
	/// </summary>
	public List<int> machineOn;

	/// <summary>
	/// Set when an unlock or upgrade popup is shown at level start, so LevelStartPopups skips
	/// sliding in the target popup.
	/// </summary>
	bool isUnlock;
	bool machineUnlockNowBool;

	public GameObject machineunlockedPop, machineuprgradePop;

	public GameObject[] simpleMachines;
	public GameObject[] UpgradedMachines;
	public GameObject recipeBook;
	public GameObject TransBg;
	/// <summary>
	/// Records that play began; StoreCloseButton uses it to choose between hiding the backdrop and
	/// bringing the target popup back.
	/// </summary>
	private bool PlayButtonPress;
	private double timeAfterLastRun;
	public GameObject stockBag;
	public GameObject StockValue;
	/// <summary>
	/// While true, CoinsClickFunction ignores taps, so only the end-of-level sweep counts the
	/// remaining coins.
	/// </summary>
	public bool coinsPrefsRemoving;
	public GameObject coinsParticle;
	public GameObject CoinsEarnedText;
	public GameObject TotalCoins_InGP;
	public GameObject PausePopup;
	public GameObject StorePopup;
	public GameObject transBg;
	public GameObject LoadingScreen;
	void Awake ()
	{
		
	}

	void Start ()
	{
		_soundController = FindObjectOfType<SoundController> ();
		_CustomerControllScript = FindObjectOfType<CustomerGeneration> ();
		_storeScript = FindObjectOfType<StoreScript> ();
		_levelManage = FindObjectOfType<LevelManagerScript> ();
		// A saved Music value of 1 means muted, so the button shows the off sprite; 0 keeps music
		// playing at 0.3 volume.
		if (PlayerPrefs.GetInt ("Music") == 1) {
			MusicBtn.GetComponent<Image> ().sprite = MusicOff;
		} else if (PlayerPrefs.GetInt ("Music") == 0) {
			_soundController._bgMusic.volume = 0.3f;
		}
		// If the saved best for this level is below the target, the target is shown; otherwise the
		// in-memory target is raised to the best, e.g. a target of 200 and a best of 260 makes 260
		// the goal. Levels are 1-based, hence index CurrentLevel - 1.
		if (selectionscript.CoinsInLevelsArray [LevelManagerScript.CurrentLevel - 1] < _levelManage.CoinsTargetInLevels [LevelManagerScript.CurrentLevel - 1]) {
			TargetPopup.transform.GetChild (1).GetComponent<Text> ().text = _levelManage.CoinsTargetInLevels [LevelManagerScript.CurrentLevel - 1].ToString ();
		} else {
			_levelManage.CoinsTargetInLevels [LevelManagerScript.CurrentLevel - 1] = selectionscript.CoinsInLevelsArray [LevelManagerScript.CurrentLevel - 1];
			TargetPopup.transform.GetChild (1).GetComponent<Text> ().text = selectionscript.CoinsInLevelsArray [LevelManagerScript.CurrentLevel - 1].ToString ();
		}
		TargetCoinsInLevel.GetComponent<Text> ().text = _levelManage.CoinsTargetInLevels [LevelManagerScript.CurrentLevel - 1].ToString ();
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			SoundBtn.GetComponent<Image> ().sprite = Sound_off;
		}
		// Only levels 15 and up show the timer; delaySetCoins likewise skips the target check from
		// level 15 on.
		if (LevelManagerScript.CurrentLevel > 14) {
			TimerObject.SetActive (true);
		}
		// The popups need the references found above, so the coroutine starts last.
		StartCoroutine (LevelStartPopups ());
	}
	/// <summary>
	/// Waits 0.4 s, then finds the machine for each recipe of the level. A locked machine gets the
	/// unlock popup and joins machineOn; an unlocked one goes through UpgradeMachinesActive.
	/// Pending upgrades are then added, the row is sorted and laid out, and the target popup
	/// appears only if nothing else was shown.
	/// </summary>
	IEnumerator LevelStartPopups () {
		yield return new WaitForSeconds (0.4f);
		for (int i = 0; i < _levelManage.LevelrecipesArray.Length; i++) {
			// E.g. recipe 14 maps to machine 8; recipes outside 1 to 20 keep their own number, so
			// the cap of 20 below filters the larger ones.
			int machineNum = recipeMachineNum (_levelManage.LevelrecipesArray [i]);
			if (machineNum <= 20) {
				print ("m == " + i + "machineNum == " + machineNum + "  Machine array == " + MachineShow.MachinesUnlockArray [machineNum - 1]);
				if (MachineShow.MachinesUnlockArray [machineNum - 1] == 0) {//machine Off
					print ("Unlock machine");
					// The unlock sprite and object arrays start at machine 2, hence the -2 offset,
					// while MachinesUnlockArray starts at machine 1.
					MachinesUnlockShow.GetComponent<Image> ().sprite = unlockMachineSprites [machineNum - 2];
					iTween.MoveTo (MachineUnlockPopup, iTween.Hash ("y", 0, "delay", 0.3f, "time", 0.5f, "islocal", true));
					UnlockMachines [machineNum - 2].SetActive (true);
					isUnlock = true;
					// Several recipes can share a machine (recipes 1, 4 and 17 all use machine 1),
					// so this check keeps each number once.
					if (!machineOn.Contains (machineNum)) {
						machineOn.Add (machineNum);
					}

				} else {
					UpgradeMachinesActive ();
				}
			}

		}
		//Upgrade machine
		if (PlayerPrefs.GetInt ("UpgradeFryPan") == 1) {
			if (MachineShow.MachinesUpgradeArray [0] == 0 && !machineOn.Contains (1)) {//machine Off
				machineOn.Add (1);
				UpgradeMachines [0].SetActive (true);
			}
		}
		if (PlayerPrefs.GetInt ("UpgradeOven") == 1) {
			if (MachineShow.MachinesUpgradeArray [1] == 0 && !machineOn.Contains (2)) {//machine Off
				machineOn.Add (2);
				UpgradeMachines [1].SetActive (true);
			}
		}
		if (PlayerPrefs.GetInt ("UpgradeChoppingBoard") == 1) {
			if (MachineShow.MachinesUpgradeArray [2] == 0 && !machineOn.Contains (3)) {//machine Off
				machineOn.Add (3);
				UpgradeMachines [2].SetActive (true);
			}
		}
		if (PlayerPrefs.GetInt ("UpgradePot") == 1) {
			if (MachineShow.MachinesUpgradeArray [3] == 0 && !machineOn.Contains (4)) {//machine Off
				machineOn.Add (4);
				UpgradeMachines [3].SetActive (true);
			}
		}
		if (PlayerPrefs.GetInt ("UpgradeMixer") == 1) {
			if (MachineShow.MachinesUpgradeArray [4] == 0 && !machineOn.Contains (5)) {//machine Off
				machineOn.Add (5);
				UpgradeMachines [4].SetActive (true);
			}
		}
		if (PlayerPrefs.GetInt ("UpgradeWorkingBoard") == 1) {
			if (MachineShow.MachinesUpgradeArray [5] == 0 && !machineOn.Contains (6)) {//machine Off
				machineOn.Add (6);
				UpgradeMachines [5].SetActive (true);
			}
		}
		if (PlayerPrefs.GetInt ("UpgradeBowl") == 1) {
			if (MachineShow.MachinesUpgradeArray [6] == 0 && !machineOn.Contains (7)) {//machine Off
				machineOn.Add (7);
				UpgradeMachines [6].SetActive (true);
			}
		}
		// Compares only the first character of each number's decimal text, so the order follows
		// the leading digit, e.g. 3, 1, 2 becomes 1, 2, 3.
		machineOn.Sort (delegate(int a, int b) {
			return a.ToString () [0].CompareTo (b.ToString () [0]);
		});

		// Slots start at x -230 and step by 180, so slot 0 sits at -230 and slot 2 at 130. A
		// machine that is still locked uses its unlock object; otherwise its upgrade object is
		// used if that upgrade is not bought.
		for (int i = 0; i < machineOn.Count; i++) {
			print ("Result" + i);
			if (MachineShow.MachinesUnlockArray [machineOn [i] - 1] == 0) {
				UnlockMachines [machineOn [i] - 2].transform.localPosition = new Vector3 (-230 + i * 180, 4, 0);
			} else if (MachineShow.MachinesUpgradeArray [machineOn [i] - 1] == 0) {
				UpgradeMachines [machineOn [i] - 1].transform.localPosition = new Vector3 (-230 + i * 180, 4, 0);
			}
		}

		// With no unlock or upgrade popup pending, the target popup slides in and the store close
		// button is enabled.
		if (!isUnlock) {
			iTween.MoveTo (TargetPopup, iTween.Hash ("y", 0, "delay", 0.3f, "time", 0.5f, "islocal", true));
			storeBtnClose.SetActive (true);
		}
	}

	/// <summary>
	/// Handles one upgrade per level: levels 4, 6, 8, 11, 13, 16 and 19 map to upgrade slots 0 to
	/// 6, and other levels do nothing. If the upgrade is not bought, its popup shows only once,
	/// because the PlayerPrefs flag stops repeats across the many per-recipe calls, and the upgrade
	/// object sits in the first slot. If it is bought, the plain machine is swapped for its
	/// upgraded model.
	/// </summary>
	void UpgradeMachinesActive ()
	{
		//Upgrade Machine
		if (LevelManagerScript.CurrentLevel == 4) {
			if (MachineShow.MachinesUpgradeArray [0] == 0) {//Fry pan Upgrade 
				// A flag of 0 means the popup was never shown; setting it to 1 also makes
				// LevelStartPopups keep listing this upgrade in later levels.
				if (PlayerPrefs.GetInt ("UpgradeFryPan") == 0) {
					isUnlock = true;
					PlayerPrefs.SetInt ("UpgradeFryPan", 1);
					MachinesUpgradeShow.GetComponent<Image> ().sprite = upgardePopupSprites [0];
					iTween.MoveTo (MachineUpgradePopup, iTween.Hash ("y", 0, "delay", 0.3f, "time", 0.5f, "islocal", true));

				}
				UpgradeMachines [0].SetActive (true);
				UpgradeMachines [0].transform.localPosition = new Vector3 (-230, 4, 0);
			} else { 
				// Already upgraded: hide the plain model and show the upgraded one.
				simpleMachines [0].SetActive (false);
				UpgradedMachines [0].SetActive (true);
			}
		} else if (LevelManagerScript.CurrentLevel == 6) {
			if (MachineShow.MachinesUpgradeArray [1] == 0) {
				if (PlayerPrefs.GetInt ("UpgradeOven") == 0) {
					isUnlock = true;
					PlayerPrefs.SetInt ("UpgradeOven", 1);
					MachinesUpgradeShow.GetComponent<Image> ().sprite = upgardePopupSprites [1];
					iTween.MoveTo (MachineUpgradePopup, iTween.Hash ("y", 0, "delay", 0.3f, "time", 0.5f, "islocal", true));
				}
				UpgradeMachines [1].SetActive (true);
				UpgradeMachines [1].transform.localPosition = new Vector3 (-230, 4, 0);
			} else { 
				simpleMachines [1].SetActive (false);
				UpgradedMachines [1].SetActive (true);
			}
		} else if (LevelManagerScript.CurrentLevel == 8) {
			if (MachineShow.MachinesUpgradeArray [2] == 0) {
				if (PlayerPrefs.GetInt ("UpgradeChoppingBoard") == 0) {
					isUnlock = true;
					PlayerPrefs.SetInt ("UpgradeChoppingBoard", 1);
					MachinesUpgradeShow.GetComponent<Image> ().sprite = upgardePopupSprites [2];
					iTween.MoveTo (MachineUpgradePopup, iTween.Hash ("y", 0, "delay", 0.3f, "time", 0.5f, "islocal", true));
				}
				UpgradeMachines [2].SetActive (true);
				UpgradeMachines [2].transform.localPosition = new Vector3 (-230, 4, 0);
			} else { 
				simpleMachines [2].SetActive (false);
				UpgradedMachines [2].SetActive (true);
			}
		} else if (LevelManagerScript.CurrentLevel == 11) {
			if (MachineShow.MachinesUpgradeArray [3] == 0) {
				if (PlayerPrefs.GetInt ("UpgradePot") == 0) {
					isUnlock = true;
					PlayerPrefs.SetInt ("UpgradePot", 1);
					MachinesUpgradeShow.GetComponent<Image> ().sprite = upgardePopupSprites [3];
					iTween.MoveTo (MachineUpgradePopup, iTween.Hash ("y", 0, "delay", 0.3f, "time", 0.5f, "islocal", true));

				}
				UpgradeMachines [3].SetActive (true);
				UpgradeMachines [3].transform.localPosition = new Vector3 (-230, 4, 0);
			} else { 
				simpleMachines [3].SetActive (false);
				UpgradedMachines [3].SetActive (true);
			}
		} else if (LevelManagerScript.CurrentLevel == 13) {
			if (MachineShow.MachinesUpgradeArray [4] == 0) {
				if (PlayerPrefs.GetInt ("UpgradeMixer") == 0) {
					isUnlock = true;
					PlayerPrefs.SetInt ("UpgradeMixer", 1);
					MachinesUpgradeShow.GetComponent<Image> ().sprite = upgardePopupSprites [4];
					iTween.MoveTo (MachineUpgradePopup, iTween.Hash ("y", 0, "delay", 0.3f, "time", 0.5f, "islocal", true));
				}
				UpgradeMachines [4].SetActive (true);
				UpgradeMachines [4].transform.localPosition = new Vector3 (-230, 4, 0);
			} else { 
				simpleMachines [4].SetActive (false);
				UpgradedMachines [4].SetActive (true);
			}
		} else if (LevelManagerScript.CurrentLevel == 16) {
			if (MachineShow.MachinesUpgradeArray [5] == 0) {
				if (PlayerPrefs.GetInt ("UpgradeWorkingBoard") == 0) {
					isUnlock = true;
					PlayerPrefs.SetInt ("UpgradeWorkingBoard", 1);
					MachinesUpgradeShow.GetComponent<Image> ().sprite = upgardePopupSprites [5];
					iTween.MoveTo (MachineUpgradePopup, iTween.Hash ("y", 0, "delay", 0.3f, "time", 0.5f, "islocal", true));
				}
				UpgradeMachines [5].SetActive (true);
				UpgradeMachines [5].transform.localPosition = new Vector3 (-230, 4, 0);
			} else { 
				simpleMachines [5].SetActive (false);
				UpgradedMachines [5].SetActive (true);
			}
		} else if (LevelManagerScript.CurrentLevel == 19) {
			if (MachineShow.MachinesUpgradeArray [6] == 0) {
				if (PlayerPrefs.GetInt ("UpgradeBowl") == 0) {
					isUnlock = true;
					PlayerPrefs.SetInt ("UpgradeBowl", 1);
					MachinesUpgradeShow.GetComponent<Image> ().sprite = upgardePopupSprites [6];
					iTween.MoveTo (MachineUpgradePopup, iTween.Hash ("y", 0, "delay", 0.3f, "time", 0.5f, "islocal", true));
				}
				UpgradeMachines [6].SetActive (true);
				UpgradeMachines [6].transform.localPosition = new Vector3 (-230, 4, 0);
			} else { 
				simpleMachines [6].SetActive (false);
				UpgradedMachines [6].SetActive (true);
			}
		} 
	}

	//Function to Call after Unlock Animation ---MACHINE UNLOCK DONE
	public void machineUnlockDone (int machine)
	{
		// Swaps the unlock placeholder (offset -2) for the plain machine (offset -1). It then
		// places the upgrade object of the last machine in machineOn at the last slot, e.g. with
		// three machines at x -230 + 2 × 180 = 130.
		print ("Simple Machines unlock");
		UnlockMachines [machine - 2].SetActive (false);
		simpleMachines [machine - 1].SetActive (true);

		UpgradeMachines [machineOn [machineOn.Count - 1] - 1].transform.localPosition = new Vector3 (-230 + (machineOn.Count - 1) * 180, 4, 0);
		machineUnlockNowBool = true;
	}

	/// <summary>
	/// Puts the upgraded sprite on the upgrade slot and swaps the plain machine for the upgraded
	/// one; machine is 1-based here, with offset -1 in all three arrays.
	/// </summary>
	public void machineUpgradeDone (int machine)
    {
		UpgradeMachines [machine - 1].GetComponent<Image>().sprite=UpgradeMachinesSprites[machine-1];
        simpleMachines [machine - 1].SetActive (false);
        UpgradedMachines [machine - 1].SetActive (true);

    }

	/// <summary>
	/// Fixed recipe-to-machine table: recipes 1 to 20 map to machines 1 to 9, with several recipes
	/// sharing one machine, and any other number is returned unchanged.
	/// </summary>
	int recipeMachineNum (int recipe_num)
	{
		if (recipe_num == 1) {
			return 1;
		} else if (recipe_num == 2) {
			return 2;
		} else if (recipe_num == 3) {
			return 3;
		} else if (recipe_num == 4) {
			return 1;
		} else if (recipe_num == 5) {
			return 4;
		} else if (recipe_num == 6) {
			return 3;
		} else if (recipe_num == 7) {
			return 5;
		} else if (recipe_num == 8) {
			return 6;
		} else if (recipe_num == 9) {
			return 7;
		} else if (recipe_num == 10) {
			return 7;
		} else if (recipe_num == 11) {
			return 6;
		} else if (recipe_num == 12) {
			return 6;
		} else if (recipe_num == 13) {
			return 4;
		} else if (recipe_num == 14) {
			return 8;
		} else if (recipe_num == 15) {
			return 8;
		} else if (recipe_num == 16) {
			return 3;
		} else if (recipe_num == 17) {
			return 1;
		} else if (recipe_num == 18) {
			return 9;
		} else if (recipe_num == 19) {
			return 9;
		} else if (recipe_num == 20) {
			return 5;
		}
		else {
			return recipe_num;
		}
	}

	/// <summary>
	/// Toggles the settings bar between local y -70 (open) and 0 (closed) over 0.2 s; SettingBool
	/// tracks which way the next tap moves it.
	/// </summary>
	public void settingButtonClick ()
	{
		_soundController.ButtonTapSound ();
		if (!SettingBool) {
			iTween.MoveTo (settingBar, iTween.Hash ("position", new Vector3 (230f, -70f, 0f), "time", .2f, "easeType", iTween.EaseType.linear, "islocal", true));
			SettingBool = true;
		} else {
			SettingBool = false;
			iTween.MoveTo (settingBar, iTween.Hash ("position", new Vector3 (230f, 0f), "time", .2f, "easeType", iTween.EaseType.linear, "islocal", true));
		}
	}

	/// <summary>
	/// Flips the saved Sound value between 0 (on) and 1 (off) and changes SoundBtn's sprite to
	/// match.
	/// </summary>
	public void SoundButton (RectTransform image)
	{	
		_soundController.ButtonTapSound ();
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			SoundBtn.GetComponent<Image> ().sprite = Sound_off;
			PlayerPrefs.SetInt ("Sound", 1);
		} else {
			SoundBtn.GetComponent<Image> ().sprite = Sound_on;
			PlayerPrefs.SetInt ("Sound", 0);
		}
	}

	/// <summary>
	/// A saved Music value of 0 means playing, so a tap stops the music and saves 1; otherwise it
	/// saves 0 and restarts the music. The sprite is set on the passed image rather than on
	/// MusicBtn.
	/// </summary>
	public void musicButton (RectTransform image)
	{
		_soundController.ButtonTapSound ();
		if (PlayerPrefs.GetInt ("Music") == 0) {
			_soundController.StopBgMusic ();
			image.gameObject.GetComponent<Image> ().sprite = MusicOff;
			PlayerPrefs.SetInt ("Music", 1);
		} else {
			image.gameObject.GetComponent<Image> ().sprite = MusicOn;
			PlayerPrefs.SetInt ("Music", 0);
			_soundController.PlayBgMusic ();
		}
	}

	/// <summary>
	/// Freezes play with both the static pause flag and a timeScale of 0; the tween ignores time
	/// scale, so the book can still slide in.
	/// </summary>
	public void RecipeBookButton ()
	{
		_soundController.ButtonTapSound ();
		TransBg.SetActive (true);
		LevelManagerScript.PauseGamePlay = true;
		iTween.MoveTo (recipeBook, iTween.Hash ("y", 0, "time", 0.5f, "islocal", true, "ignoretimescale", true));
		Time.timeScale = 0;
	}

	public void recipebookClose ()
	{
		// timeScale must be back to 1 before TransBgFalse starts, since its WaitForSeconds uses
		// scaled time and would not finish at 0.
		Time.timeScale = 1;
		_soundController.ButtonTapSound ();
		StartCoroutine (TransBgFalse ());
		LevelManagerScript.PauseGamePlay = false;
		iTween.MoveTo (recipeBook, iTween.Hash ("y", -800, "time", 0.5f, "islocal", true, "ignoretimescale", true));
	}

	/// <summary>
	/// Starts the level: resumes time, spends 10 stock, plays the stock bag animation, hides the
	/// target popup after 0.5 s and starts customers arriving.
	/// </summary>
	public void PlayButton ()
	{
		PlayButtonPress = true;
		Time.timeScale = 1;
		_soundController.ButtonTapSound ();
		StartCoroutine (TransBgFalse ());
		LevelManagerScript.PauseGamePlay = false;
		PlayerPrefs.SetInt ("StockValue", PlayerPrefs.GetInt ("StockValue") - 10);
		// The {0:00} format pads to two digits, e.g. 7 shows as 07.
		StockValue.GetComponent<Text> ().text = string.Format ("{0:00}", PlayerPrefs.GetInt ("StockValue"));
		stockBag.SetActive (true);
		stockBag.GetComponent<Animator> ().enabled = true;
		StartCoroutine (TargetPopupMove ());
		_CustomerControllScript.CustomerComesStart ();
	}

	IEnumerator TargetPopupMove ()
	{
		// The wait lets the stock bag animation play briefly before the popup leaves and the
		// Animator is disabled.
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (TargetPopup, iTween.Hash ("y", -800, "time", 0.5f, "islocal", true));
		stockBag.GetComponent<Animator> ().enabled = false;
	}

	/// <summary>
	/// Shows the unlocked popup after 2 s for 4 s, then the upgrade popup for 4 s, 10 s in all.
	/// </summary>
	IEnumerator machineunlockAndUpgrade ()
	{
		yield return new WaitForSeconds (2f);
		machineunlockedPop.SetActive (true);
		yield return new WaitForSeconds (4f);
		machineunlockedPop.SetActive (false);
		machineuprgradePop.SetActive (true);
		yield return new WaitForSeconds (4f);
		machineuprgradePop.SetActive (false);
	}

	public void SetCoinsAndRemoveCoins ()
	{
		StartCoroutine (delaySetCoins ());
	}

	/// <summary>
	/// End-of-level sweep. It blocks taps, then for each remaining coin adds its value, plays the
	/// particle at it and hides it, taking 0.6 s per coin. After 1 s more, levels below 15 pass
	/// only if the earned coins reach the target, and levels from 15 on always pass.
	/// </summary>
	IEnumerator delaySetCoins ()
	{
		print ("DelaySEtCoins == " + CoinPrefArray.Count);
		yield return new WaitForSeconds (0.5f);
		// Coins are hidden rather than removed, so Count stays fixed during the loop.
		for (int i = 0; i < CoinPrefArray.Count; i++) {
			coinsPrefsRemoving = true;
			yield return new WaitForSeconds (0.3f);
			print ("Pref Coins == " + CoinPrefArray [i].transform.GetChild (0).gameObject.GetComponent<CoinInfo> ().CoinsEarnValue);
			_levelManage.coinsEarnedInLevel += CoinPrefArray [i].transform.GetChild (0).gameObject.GetComponent<CoinInfo> ().CoinsEarnValue;
			coinsParticle.transform.localPosition = CoinPrefArray [i].transform.localPosition + new Vector3 (1, -0.8f, 0);
			coinsParticle.GetComponent<ParticleSystem> ().Play ();
			yield return new WaitForSeconds (0.3f);
			CoinPrefArray [i].SetActive (false);
			CoinsTextSet ();
		}
		yield return new WaitForSeconds (1f);
		print ("Score == " + _levelManage.coinsEarnedInLevel);
		if (LevelManagerScript.CurrentLevel < 15) {
			// E.g. with a target of 200, 200 earned passes and 199 fails.
			if (_levelManage.coinsEarnedInLevel >= _levelManage.CoinsTargetInLevels [LevelManagerScript.CurrentLevel - 1]) {
				LevelDoneActive ();
			} else {
				LevelFailActive ();
			}
		} else {
			LevelDoneActive ();
		}
	}

	public void LevelFailActive ()
	{
		// The pause flag lets only the first of LevelFailActive and LevelDoneActive run, so a
		// single end popup appears.
		if (!LevelManagerScript.PauseGamePlay) {
			ShowInterstitialAd ();
			LevelManagerScript.PauseGamePlay = true;
			TransBg.SetActive (true);
			iTween.MoveTo (LevelFailPopup, iTween.Hash ("y", 0, "time", 0.5f, "islocal", true));
		}
	}

	public void LevelDoneActive ()
	{
		if (!LevelManagerScript.PauseGamePlay) {
			// Adds this level's coins to the saved total; CoinsTextSet's running sum already
			// showed them on screen.
			PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") + _levelManage.coinsEarnedInLevel);
			LevelManagerScript.PauseGamePlay = true;
			// Integer average of stars per handled customer, truncated: 14 stars over 5 customers
			// gives 2.
			int NoOfStars = _levelManage.TotalStarsGotInLevel / _levelManage.CustomerHandledCount;
			SetStarsAndCoinsInPrefs (NoOfStars);
			StartCoroutine (starsScaleAnim (NoOfStars));
			UnlockLevels ();

		}
	}
	/// <summary>
	/// Used by both the fail path and the end of the star animation.
	/// </summary>
	private void ShowInterstitialAd() {
		ConsoliAds.Instance.ShowInterstitial(2);
	}
	/// <summary>
	/// After 0.5 s it fills the coin text (child 3) and opens the done popup. It then scales star
	/// children 0 to NoOfStars - 1 to full size, 0.3 s apart, before the ad.
	/// </summary>
	IEnumerator starsScaleAnim (int NoOfStars)
	{	
		yield return new WaitForSeconds (0.5f);
		levelDonePopup.transform.GetChild (3).GetComponent<Text> ().text = _levelManage.coinsEarnedInLevel.ToString ();
		TransBg.SetActive (true);
		_soundController.PopupOpenSound ();
		iTween.MoveTo (levelDonePopup, iTween.Hash ("y", 0, "time", 0.5f, "islocal", true));
		for (int k = 0; k < NoOfStars; k++) {
			yield return new WaitForSeconds (0.3f);
			_soundController.StarsSound ();
			iTween.ScaleTo (levelDonePopup.transform.GetChild (k).gameObject, iTween.Hash ("time", 0.5f, "scale", Vector3.one, "easeType", iTween.EaseType.easeInBounce));
		}
		ShowInterstitialAd ();
	}

	/// <summary>
	/// Levels are 1-based but the array is 0-based, so index CurrentLevel is the next level:
	/// finishing level 5 sets index 5, which is level 6. Levels 20 and up unlock nothing.
	/// </summary>
	void UnlockLevels ()
	{
		if (LevelManagerScript.CurrentLevel <= 19) {
			print ("Level Unlock:::   " + (LevelManagerScript.CurrentLevel + 1));
			selectionscript.LevelsArrayUnlock [LevelManagerScript.CurrentLevel] = 1;
			PlayerPrefsX.SetIntArray ("LevelsUnlockArray", selectionscript.LevelsArrayUnlock);
		}
	}

	/// <summary>
	/// The delay lets the closing popup tween finish before the backdrop disappears.
	/// </summary>
	IEnumerator TransBgFalse ()
	{
		yield return new WaitForSeconds (0.5f);
		TransBg.SetActive (false);
	}

	/// <summary>
	/// Keeps only bests: this level's stars and coins are written back and saved only when they
	/// beat the stored values, e.g. 2 stars never overwrite a saved 3.
	/// </summary>
	public void SetStarsAndCoinsInPrefs (int StarsValue)
	{
		if (selectionscript.StarsInLevelsArray [LevelManagerScript.CurrentLevel - 1] < StarsValue) {

			selectionscript.StarsInLevelsArray [LevelManagerScript.CurrentLevel - 1] = StarsValue;
			PlayerPrefsX.SetIntArray ("StarsInLevel", selectionscript.StarsInLevelsArray);
		}
		if (selectionscript.CoinsInLevelsArray [LevelManagerScript.CurrentLevel - 1] < _levelManage.coinsEarnedInLevel) {
			selectionscript.CoinsInLevelsArray [LevelManagerScript.CurrentLevel - 1] = _levelManage.coinsEarnedInLevel;

			PlayerPrefsX.SetIntArray ("CoinsInLevel", selectionscript.CoinsInLevelsArray);
		}
	}

	/// <summary>
	/// Ignored while the end sweep runs. It adds the coin's value, frees its chair, lets the level
	/// manager recount customers, destroys the coin's parent and drops the first CoinPrefArray
	/// entry whose name matches that parent.
	/// </summary>
	public void CoinsClickFunction (GameObject Coin)
	{
		if (!coinsPrefsRemoving) {
			coinsParticle.transform.localPosition = Coin.transform.parent.localPosition + new Vector3 (1, -0.8f, 0);
			coinsParticle.GetComponent<ParticleSystem> ().Play ();
			_levelManage.coinsEarnedInLevel += Coin.GetComponent<CoinInfo> ().CoinsEarnValue;
			CoinsTextSet ();
			_CustomerControllScript.FreeCoverSpace (Coin.GetComponent<CoinInfo> ().ChairNo);
			print ("CoinsEarned ==" + _levelManage.coinsEarnedInLevel);
			_levelManage.CheckNoOfCustmers ();
			// Destroy takes effect after the frame, so the parent's name is still readable in the
			// loop below.
			Destroy (Coin.transform.parent.gameObject);
			for (int i = 0; i < CoinPrefArray.Count; i++) {

				if (CoinPrefArray [i].name == Coin.transform.parent.name) {
					CoinPrefArray.RemoveAt (i);
					return;
				}
			}
		}
	}

	/// <summary>
	/// The total shown adds this level's unsaved coins to the stored TotalCoins, which
	/// LevelDoneActive updates only at the end.
	/// </summary>
	public void CoinsTextSet ()
	{
		CoinsEarnedText.GetComponent<Text> ().text = _levelManage.coinsEarnedInLevel.ToString ();
		int TotalCoins = _levelManage.coinsEarnedInLevel + PlayerPrefs.GetInt ("TotalCoins");
		TotalCoins_InGP.GetComponent<Text> ().text = TotalCoins.ToString ();
	}

	void Update ()
	{
		
	}

	/// <summary>
	/// Pauses the same way as the recipe book; the popup tween ignores time scale, so it moves
	/// while timeScale is 0.
	/// </summary>
	public void pauseButton ()
	{
		_soundController.PauseSound ();
		LevelManagerScript.PauseGamePlay = true;
		ConsoliAds.Instance.ShowInterstitial(1);

		transBg.SetActive (true);
		iTween.MoveTo (PausePopup, iTween.Hash ("y", 0, "time", 0.5f, "islocal", true, "ignoretimescale", true));
		Time.timeScale = 0;
	}

	/// <summary>
	/// Works like ResumePlayButton but also plays the close sound.
	/// </summary>
	public void pauseCloseButton ()
	{
		_soundController.PopupCloseSound ();
		LevelManagerScript.PauseGamePlay = false;
		Time.timeScale = 1;
		transBg.SetActive (false);
		iTween.MoveTo (PausePopup, iTween.Hash ("y", -800, "time", 0.5f, "islocal", true));
	}

	/// <summary>
	/// Pauses play like pauseButton and opens the store over the backdrop.
	/// </summary>
	public void StoreButton ()
	{
		ConsoliAds.Instance.LogScreen("StoreClicked"); // Log the menu all the time player open store.
		_soundController.PopupOpenSound ();
		LevelManagerScript.PauseGamePlay = true;
		transBg.SetActive (true);
		iTween.MoveTo (StorePopup, iTween.Hash ("y", 0, "time", 0.5f, "islocal", true, "ignoretimescale", true));
		Time.timeScale = 0;
	}

	/// <summary>
	/// Replaces the unlock popup with the store without touching timeScale or the pause flag.
	/// </summary>
	public void MachineUnlockStoreBtn ()
	{
		_soundController.PopupOpenSound ();
		iTween.MoveTo (MachineUnlockPopup, iTween.Hash ("y", -800, "time", 0.5f, "islocal", true, "ignoretimescale", true));
		iTween.MoveTo (StorePopup, iTween.Hash ("y", 0, "time", 0.5f, "islocal", true, "ignoretimescale", true));
		_storeScript.machinesClicked ();
	}

	/// <summary>
	/// Same as MachineUnlockStoreBtn, but also enables the store close button.
	/// </summary>
	public void MachineUpgradeStoreBtn ()
	{
		storeBtnClose.SetActive (true);
		_soundController.PopupOpenSound ();
		iTween.MoveTo (MachineUpgradePopup, iTween.Hash ("y", -800, "time", 0.5f, "islocal", true, "ignoretimescale", true));
		iTween.MoveTo (StorePopup, iTween.Hash ("y", 0, "time", 0.5f, "islocal", true, "ignoretimescale", true));
		_storeScript.machinesClicked ();
	}

	public void StoreCloseButton ()
	{
		_soundController.PopupCloseSound ();
		LevelManagerScript.PauseGamePlay = false;
		Time.timeScale = 1;
		// Before Play is pressed the target popup was showing, so closing the store brings it back
		// and keeps the backdrop.
		if (PlayButtonPress) {
			transBg.SetActive (false);
		} else {
			iTween.MoveTo (TargetPopup, iTween.Hash ("y", 0, "delay", 0.3f, "time", 0.5f, "islocal", true));
		}
		iTween.MoveTo (StorePopup, iTween.Hash ("y", -800, "time", 0.5f, "islocal", true));
	}

	/// <summary>
	/// Restores time scale before leaving, since Time.timeScale is global and carries into the next
	/// scene.
	/// </summary>
	public void HomeButton ()
	{
		_soundController.SplashTapSound ();
		Time.timeScale = 1;
		LoadingScreen.SetActive (true);
		StartCoroutine (LoadNewScene ());

	}

	/// <summary>
	/// The 1.5 s wait runs on scaled time, which HomeButton set to 1 first. The analytics session
	/// is ended before loading, then the loop yields each frame until loading finishes.
	/// </summary>
	IEnumerator LoadNewScene ()
	{
		yield return new WaitForSeconds (1.5f);
		FlurryAnalyticsCheck.EndSessionFlurry ();
		AsyncOperation async = Application.LoadLevelAsync ("SelectionScene");
		while (!async.isDone) {
			yield return null;
		}
	}

	/// <summary>
	/// Same as pauseCloseButton but without a sound.
	/// </summary>
	public void ResumePlayButton ()
	{
		LevelManagerScript.PauseGamePlay = false;
		Time.timeScale = 1;
		transBg.SetActive (false);
		iTween.MoveTo (PausePopup, iTween.Hash ("y", -800, "time", 0.5f, "islocal", true));
	}
}
