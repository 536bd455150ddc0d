/*
 * Runs an in-game store: coins and a stock counter are kept in PlayerPrefs, spent on machine
 * unlocks, upgrades and stock packs, and topped up by rewarded videos and in-app coin packs. Every
 * purchase reads the coin balance, checks it against a fixed price, writes the new balance, and
 * refreshes the on-screen labels straight from PlayerPrefs. Machine state lives in the static
 * arrays on MachineShow, which the buy methods change and then save under the "Machines" and
 * "MachinesUpgraded" keys. The storeInSelection flag picks which screen is told about a purchase
 * and how UnlockORupgradeDone animates the popups afterwards. Rewards come back through callbacks:
 * the rewarded-video event reads the static rewardType set by a watch button, and
 * PurchaseSuccessful receives completed in-app SKUs.
 */
using UnityEngine;
using System.Collections;
using GSSAndroidInApp;

/// <summary>
/// Implements the purchase-event interface so that it can pass itself as the listener to
/// AndroidInAppPurchases.PurchaseItem; PurchaseSuccessful is the callback it gets for a completed
/// SKU.
/// </summary>
public class StoreScript : MonoBehaviour, IinAppPurchaseEvents
{
    /// <summary>
    /// These scene components are cached by FindObjectOfType in Start, so the buy methods work only
    /// after Start has run.
    /// </summary>
    UIButtonsTap _uiButtonScript;
    MachineShow _machineShowScript;
    LevelManagerScript _levelManage;
    /// <summary>
    /// Text label for the coin balance; every method that changes the "TotalCoins" key rewrites it
    /// by reading the key back.
    /// </summary>
    public GameObject TotalCoins_InGP;
    /// <summary>
    /// Shown when a purchase cannot be afforded; CloseNotEnoughPop hides it again.
    /// </summary>
    public GameObject NotEnoughPop;
    SoundController _soundController;
    /// <summary>
    /// Chooses the post-purchase path: when true, UIButtonsTap is notified and the store slides to
    /// -800 before TargetPopup returns; when false, MachineShow is notified, the store slides to
    /// -1000 and TransBg is hidden.
    /// </summary>
    public bool storeInSelection;
	public GameObject MainIcon;
	/// <summary>
	/// Tab panels; the three click handlers keep exactly one of them active.
	/// </summary>
	public GameObject InAppMain,SuppliesMain,MachinesParentMain;
	/// <summary>
	/// Header sprites that are swapped onto MainIcon, one for each tab.
	/// </summary>
	public Sprite MenuPopup1,MenuPopup2,MenuPopup3;
    /// <summary>
    /// Animated or toggled by UnlockORupgradeDone once a machine purchase completes.
    /// </summary>
    public GameObject storePopup, TargetPopup,CloseButtonStore;
    public GameObject StockValue, TransBg;
    /// <summary>
    /// Static and shared by every instance: 1 means the next completed rewarded video adds 5 stock,
    /// 2 means it adds 500 coins, and any other value grants nothing.
    /// </summary>
    public static int rewardType;
    // Use this for initialization
    void Start()
    {
        // Each lookup returns the first active instance it finds in the scene, and each reference
        // is stored for later use.
        _soundController = FindObjectOfType<SoundController>();
        _machineShowScript = FindObjectOfType<MachineShow>();
        _levelManage = FindObjectOfType<LevelManagerScript>();
        _uiButtonScript = FindObjectOfType<UIButtonsTap>();
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a first run this label shows 0.
        TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
        // The "00" format pads to two digits, so a stock of 5 shows as "05" and 50 shows as "50".
        StockValue.GetComponent<UnityEngine.UI.Text>().text = string.Format("{0:00}", PlayerPrefs.GetInt("StockValue"));
        // Subscribes to the ad library's static completion event; OnDestroy must remove this
        // handler.
        ConsoliAds.onRewardedVideoAdCompletedEvent += RewardedVideoCompleted;
    }

    void OnDestroy()
    {
        // Removing the handler keeps the static event from calling into this destroyed component
        // and its text objects.
        ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCompleted;
    }

    /// <summary>
    /// The int argument is not used; the reward depends only on rewardType. For example, with
    /// rewardType 2 and a balance of 120, the balance becomes 620 and rewardType goes back to 0.
    /// </summary>
    void RewardedVideoCompleted(int placeholder)
    {
        if (rewardType == 1)
            PlayerPrefs.SetInt("StockValue", PlayerPrefs.GetInt("StockValue") + 5);
        else if (rewardType == 2)
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 500);
        // Clearing the type means a later completion grants nothing until a watch button sets it
        // again.
        rewardType = 0;
        // Both labels are refreshed whichever reward applied, so they match PlayerPrefs even when
        // nothing changed.
        TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
        StockValue.GetComponent<UnityEngine.UI.Text>().text = string.Format("{0:00}", PlayerPrefs.GetInt("StockValue"));
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Opens the coin-pack tab and hides the machines and supplies panels.
    /// </summary>
    public void coinsClicked()
    {
        _soundController.ButtonTapSound();
		InAppMain.SetActive (true);
		MainIcon.GetComponent<UnityEngine.UI.Image> ().sprite = MenuPopup1;
		SuppliesMain.SetActive (false);
		MachinesParentMain.SetActive (false);
    }

    /// <summary>
    /// Opens the machines tab; same pattern as coinsClicked with the second header sprite.
    /// </summary>
    public void machinesClicked()
    {
        _soundController.ButtonTapSound();
		MachinesParentMain.SetActive (true);
		MainIcon.GetComponent<UnityEngine.UI.Image> ().sprite = MenuPopup2;
		InAppMain.SetActive (false);
		SuppliesMain.SetActive (false);
    }

    /// <summary>
    /// Opens the supplies tab; same pattern with the third header sprite.
    /// </summary>
    public void suppliesClicked()
    {
        _soundController.ButtonTapSound();
		SuppliesMain.SetActive (true);
		MainIcon.GetComponent<UnityEngine.UI.Image> ().sprite = MenuPopup3;
		MachinesParentMain.SetActive (false);
		InAppMain.SetActive (false);
    }

    /// <summary>
    /// Unlock pattern used by every unlock method: check the price, deduct it, set the machine's
    /// slot in MachinesUnlockArray, save the array, start the close animation and notify a screen.
    /// Here the price is 25 and the slot is 1.
    /// </summary>
    public void OvenMachineUnlock()
    {
        // The purchase sound plays before the balance check, so it also plays when the buy fails.
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        // With 24 coins this branch is skipped and only NotEnoughPop appears; no state changes.
        if (TC >= 25)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 25);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            // The static array is updated in memory first, and the whole array is then written to
            // PlayerPrefs so the unlock survives a restart.
            MachineShow.MachinesUnlockArray[1] = 1;
            PlayerPrefsX.SetIntArray("Machines", MachineShow.MachinesUnlockArray);
            StartCoroutine(UnlockORupgradeDone());

            // The number passed on is the array slot plus one, so slot 1 here is reported as
            // machine 2.
            if (storeInSelection)
                _uiButtonScript.machineUnlockDone(2);
            else
                _machineShowScript.unlockMachineDisable(2);
        }
        else
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Same unlock pattern: costs 25, sets slot 2 and reports machine 3.
    /// </summary>
    public void ChoppingUnlock()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 25)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 25);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUnlockArray[2] = 1;
            PlayerPrefsX.SetIntArray("Machines", MachineShow.MachinesUnlockArray);
            StartCoroutine(UnlockORupgradeDone());

            if (storeInSelection)
                _uiButtonScript.machineUnlockDone(3);
            else
                _machineShowScript.unlockMachineDisable(3);
        }
        else
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 75, sets slot 3 and reports machine 4; a balance of 80 leaves 5.
    /// </summary>
    public void PotUnlock()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 75)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 75);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUnlockArray[3] = 1;
            PlayerPrefsX.SetIntArray("Machines", MachineShow.MachinesUnlockArray);
            StartCoroutine(UnlockORupgradeDone());

            if (storeInSelection)
                _uiButtonScript.machineUnlockDone(4);
            else
                _machineShowScript.unlockMachineDisable(4);
        }
        else
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 100, sets slot 4 and reports machine 5.
    /// </summary>
    public void MixerUnlock()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 100)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 100);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUnlockArray[4] = 1;
            PlayerPrefsX.SetIntArray("Machines", MachineShow.MachinesUnlockArray);
            StartCoroutine(UnlockORupgradeDone());

            if (storeInSelection)
                _uiButtonScript.machineUnlockDone(5);
            else
                _machineShowScript.unlockMachineDisable(5);
        }
        else
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 125, sets slot 5 and reports machine 6.
    /// </summary>
    public void WorkingBoardUnlock()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 125)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 125);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUnlockArray[5] = 1;
            PlayerPrefsX.SetIntArray("Machines", MachineShow.MachinesUnlockArray);
            StartCoroutine(UnlockORupgradeDone());

            if (storeInSelection)
                _uiButtonScript.machineUnlockDone(6);
            else
                _machineShowScript.unlockMachineDisable(6);
        }
        else
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 75, sets slot 6 and reports machine 7.
    /// </summary>
    public void MixingBowlUnlock()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 75)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 75);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUnlockArray[6] = 1;
            PlayerPrefsX.SetIntArray("Machines", MachineShow.MachinesUnlockArray);
            StartCoroutine(UnlockORupgradeDone());
            if (storeInSelection)
                _uiButtonScript.machineUnlockDone(7);
            else
                _machineShowScript.unlockMachineDisable(7);
        }
        else
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 1000, sets slot 7 and reports machine 8.
    /// </summary>
    public void WaffleUnlock()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 1000)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 1000);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUnlockArray[7] = 1;
            PlayerPrefsX.SetIntArray("Machines", MachineShow.MachinesUnlockArray);
            StartCoroutine(UnlockORupgradeDone());
            if (storeInSelection)
                _uiButtonScript.machineUnlockDone(8);
            else
                _machineShowScript.unlockMachineDisable(8);
        }
        else
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 1250, sets slot 8 and reports machine 9.
    /// </summary>
    public void ToasterUnlock()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 1250)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 1250);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUnlockArray[8] = 1;
            PlayerPrefsX.SetIntArray("Machines", MachineShow.MachinesUnlockArray);
            StartCoroutine(UnlockORupgradeDone());
            if (storeInSelection)
                _uiButtonScript.machineUnlockDone(9);
            else
                _machineShowScript.unlockMachineDisable(9);
        }
        else
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 2000, sets slot 9 and reports machine 10.
    /// </summary>
    public void CoffeeMachineUnlock()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 2000)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 2000);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUnlockArray[9] = 1;
            PlayerPrefsX.SetIntArray("Machines", MachineShow.MachinesUnlockArray);
            StartCoroutine(UnlockORupgradeDone());
            if (storeInSelection)
                _uiButtonScript.machineUnlockDone(10);
            else
                _machineShowScript.unlockMachineDisable(10);
        }
        else
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Upgrade pattern used by every upgrade method: like the unlocks, but it writes
    /// MachinesUpgradeArray under "MachinesUpgraded" and also requires the slot to still be 0. Here
    /// the price is 1100, the slot is 0 and the number reported is 1.
    /// </summary>
    public void UpgradePanMachine()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        // If the slot is already 1, both branches fail, so an upgraded machine cannot be bought
        // twice and no popup is shown; only the sound plays.
        if (TC >= 1100 && MachineShow.MachinesUpgradeArray[0] == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 1100);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUpgradeArray[0] = 1;
            PlayerPrefsX.SetIntArray("MachinesUpgraded", MachineShow.MachinesUpgradeArray);
            // Unlike the unlock methods, the screen is notified before the close animation starts;
            // both happen in the same frame.
            if (storeInSelection)
                _uiButtonScript.machineUpgradeDone(1);
            else
                _machineShowScript.upgradeMachineDisable(1);

            StartCoroutine(UnlockORupgradeDone());
        }
        else if (MachineShow.MachinesUpgradeArray[0] == 0)
        {
            // Reached only when the upgrade is still open but the balance is below 1100.
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 6000, uses slot 1 and reports 2.
    /// </summary>
    public void UpgradeOvenMachine()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 6000 && MachineShow.MachinesUpgradeArray[1] == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 6000);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUpgradeArray[1] = 1;
            PlayerPrefsX.SetIntArray("MachinesUpgraded", MachineShow.MachinesUpgradeArray);
            if (storeInSelection)
                _uiButtonScript.machineUpgradeDone(2);
            else
                _machineShowScript.upgradeMachineDisable(2);

            StartCoroutine(UnlockORupgradeDone());
        }
        else if (MachineShow.MachinesUpgradeArray[1] == 0)
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 4000, uses slot 2 and reports 3.
    /// </summary>
    public void UpgradeChopping()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 4000 && MachineShow.MachinesUpgradeArray[2] == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 4000);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUpgradeArray[2] = 1;
            PlayerPrefsX.SetIntArray("MachinesUpgraded", MachineShow.MachinesUpgradeArray);
            if (storeInSelection)
                _uiButtonScript.machineUpgradeDone(3);
            else
                _machineShowScript.upgradeMachineDisable(3);

            StartCoroutine(UnlockORupgradeDone());
        }
        else if (MachineShow.MachinesUpgradeArray[2] == 0)
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 10000, uses slot 3 and reports 4.
    /// </summary>
    public void UpgradePot()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 10000 && MachineShow.MachinesUpgradeArray[3] == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 10000);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUpgradeArray[3] = 1;
            PlayerPrefsX.SetIntArray("MachinesUpgraded", MachineShow.MachinesUpgradeArray);
            if (storeInSelection)
                _uiButtonScript.machineUpgradeDone(4);
            else
                _machineShowScript.upgradeMachineDisable(4);

            StartCoroutine(UnlockORupgradeDone());
        }
        else if (MachineShow.MachinesUpgradeArray[3] == 0)
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 14000, uses slot 4 and reports 5.
    /// </summary>
    public void UpgradeMixer()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 14000 && MachineShow.MachinesUpgradeArray[4] == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 14000);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUpgradeArray[4] = 1;
            PlayerPrefsX.SetIntArray("MachinesUpgraded", MachineShow.MachinesUpgradeArray);
            if (storeInSelection)
                _uiButtonScript.machineUpgradeDone(5);
            else
                _machineShowScript.upgradeMachineDisable(5);

            StartCoroutine(UnlockORupgradeDone());
        }
        else if (MachineShow.MachinesUpgradeArray[4] == 0)
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 12000, uses slot 5 and reports 6.
    /// </summary>
    public void UpgradeWorkingBoard()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 12000 && MachineShow.MachinesUpgradeArray[5] == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 12000);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUpgradeArray[5] = 1;
            PlayerPrefsX.SetIntArray("MachinesUpgraded", MachineShow.MachinesUpgradeArray);
            if (storeInSelection)
                _uiButtonScript.machineUpgradeDone(6);
            else
                _machineShowScript.upgradeMachineDisable(6);

            StartCoroutine(UnlockORupgradeDone());
        }
        else if (MachineShow.MachinesUpgradeArray[5] == 0)
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 13500, uses slot 6 and reports 7.
    /// </summary>
    public void UpgradeMixingBowl()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 13500 && MachineShow.MachinesUpgradeArray[6] == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 13500);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUpgradeArray[6] = 1;
            PlayerPrefsX.SetIntArray("MachinesUpgraded", MachineShow.MachinesUpgradeArray);
            if (storeInSelection)
                _uiButtonScript.machineUpgradeDone(7);
            else
                _machineShowScript.upgradeMachineDisable(7);

            StartCoroutine(UnlockORupgradeDone());
        }
        else if (MachineShow.MachinesUpgradeArray[6] == 0)
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 15000, uses slot 7 and reports 8.
    /// </summary>
    public void UpgradeWaffle()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 15000 && MachineShow.MachinesUpgradeArray[7] == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 15000);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUpgradeArray[7] = 1;
            PlayerPrefsX.SetIntArray("MachinesUpgraded", MachineShow.MachinesUpgradeArray);
            if (storeInSelection)
                _uiButtonScript.machineUpgradeDone(8);
            else
                _machineShowScript.upgradeMachineDisable(8);

            StartCoroutine(UnlockORupgradeDone());
        }
        else if (MachineShow.MachinesUpgradeArray[7] == 0)
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 6500, uses slot 8 and reports 9.
    /// </summary>
    public void UpgradeToaster()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 6500 && MachineShow.MachinesUpgradeArray[8] == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 6500);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUpgradeArray[8] = 1;
            PlayerPrefsX.SetIntArray("MachinesUpgraded", MachineShow.MachinesUpgradeArray);
            if (storeInSelection)
                _uiButtonScript.machineUpgradeDone(9);
            else
                _machineShowScript.upgradeMachineDisable(9);

            StartCoroutine(UnlockORupgradeDone());
        }
        else if (MachineShow.MachinesUpgradeArray[8] == 0)
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Costs 2000, uses slot 9 and reports 10.
    /// </summary>
    public void UpgradeCoffeeMachine()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 2000 && MachineShow.MachinesUpgradeArray[9] == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 2000);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();

            MachineShow.MachinesUpgradeArray[9] = 1;
            PlayerPrefsX.SetIntArray("MachinesUpgraded", MachineShow.MachinesUpgradeArray);
            if (storeInSelection)
                _uiButtonScript.machineUpgradeDone(10);
            else
                _machineShowScript.upgradeMachineDisable(10);

            StartCoroutine(UnlockORupgradeDone());
        }
        else if (MachineShow.MachinesUpgradeArray[9] == 0)
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Timeline from the call: the store popup waits 0.5 s and then moves for 0.5 s. The
    /// coroutine's own 0.5 s wait ends as that move begins, and TargetPopup's tween has its own 0.5
    /// s delay, so it moves from about 1.0 s to 1.5 s, right after the store popup arrives.
    /// </summary>
    IEnumerator UnlockORupgradeDone()
    {
        if (!storeInSelection)
        {
            // The "islocal" option makes y a local position, so -1000 is measured against the
            // popup's parent.
            iTween.MoveTo(storePopup, iTween.Hash("y", -1000, "delay", 0.5f, "time", 0.5f, "islocal", true));
        }
        else
        {
            iTween.MoveTo(storePopup, iTween.Hash("y", -800, "delay", 0.5f, "time", 0.5f, "islocal", true));
        }
        // The wait lines up the second step with the start of the first tween rather than its end;
        // the tween delays set the rest of the spacing.
        yield return new WaitForSeconds(0.5f);
        if (storeInSelection)
        {
            iTween.MoveTo(TargetPopup, iTween.Hash("y", 0, "delay", 0.5f, "time", 0.5f, "islocal", true));
            // The close button is shown together with the returning target popup, only in the
            // selection flow.
            CloseButtonStore.SetActive(true);
        }
        else
        {
            // In the other flow the dark background is hidden once the store starts sliding away.
            TransBg.SetActive(false);
        }
    }

    /// <summary>
    /// Buys 5 stock for 500 coins, only while stock is 45 or less, so the result never goes above
    /// 50.
    /// </summary>
    public void StockPurchase1Clicked()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        // For example, 600 coins and 45 stock become 100 coins and 50 stock; with 46 stock neither
        // branch runs and nothing is shown.
        if (TC >= 500 && PlayerPrefs.GetInt("StockValue") <= 45)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 500);
            PlayerPrefs.SetInt("StockValue", (PlayerPrefs.GetInt("StockValue") + 5));
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
            StockValue.GetComponent<UnityEngine.UI.Text>().text = string.Format("{0:00}", PlayerPrefs.GetInt("StockValue"));
        }
        else if (PlayerPrefs.GetInt("StockValue") <= 45)
        {
            // The popup appears only when the stock limit allows the purchase but coins are short.
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Buys 20 stock for 2000 coins while stock is at most 30, which caps the result at 50.
    /// </summary>
    public void StockPurchase2Clicked()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        if (TC >= 2000 && PlayerPrefs.GetInt("StockValue") <= 30)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 2000);
            PlayerPrefs.SetInt("StockValue", (PlayerPrefs.GetInt("StockValue") + 20));
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
            StockValue.GetComponent<UnityEngine.UI.Text>().text = string.Format("{0:00}", PlayerPrefs.GetInt("StockValue"));
        }
        else if (PlayerPrefs.GetInt("StockValue") <= 30)
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Buys 50 stock for 5000 coins, only when stock is exactly 0, so it too ends at 50.
    /// </summary>
    public void StockPurchase3Clicked()
    {
        _soundController.BuyItemSound();
        int TC = PlayerPrefs.GetInt("TotalCoins");
        // Any stock above 0 makes both branches fail, and nothing happens apart from the sound.
        if (TC >= 5000 && PlayerPrefs.GetInt("StockValue") == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", TC - 5000);
            PlayerPrefs.SetInt("StockValue", (PlayerPrefs.GetInt("StockValue") + 50));
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
            StockValue.GetComponent<UnityEngine.UI.Text>().text = string.Format("{0:00}", PlayerPrefs.GetInt("StockValue"));
        }
        else if (PlayerPrefs.GetInt("StockValue") == 0)
        {
            NotEnoughPop.SetActive(true);
        }
    }

    /// <summary>
    /// Marks the pending reward as stock before asking for a video; the reward itself is granted
    /// later, in RewardedVideoCompleted.
    /// </summary>
    public void watchNowStockBtn()
    {
        _soundController.BuyItemSound();
        rewardType = 1;
        watchNowButton();
    }

    /// <summary>
    /// Same as the stock button, but marks the pending reward as coins.
    /// </summary>
    public void watchNowCoinsBtn()
    {
        _soundController.BuyItemSound();
        rewardType = 2;
        watchNowButton();
    }

    void watchNowButton()
    {
        // Only asks the ad library to show a video; the reward arrives later through the
        // completion event, not when this call returns.
        ConsoliAds.Instance.ShowRewardedVideo(3);
    }

    /// <summary>
    /// Coin-pack buttons log a screen name for the package and start a store purchase with this
    /// object as listener. Coins are added only when PurchaseSuccessful later receives the matching
    /// SKU.
    /// </summary>
    public void coin1Clicked()
    {
        _soundController.BuyItemSound();
        ConsoliAds.Instance.LogScreen("StorePackage1");
        // Passing this registers the component for the purchase callbacks, so it must still exist
        // when the purchase completes.
        AndroidInAppPurchases.PurchaseItem("com.syrinia.restaurant.cooking.management.coins1", this);
    }

    /// <summary>
    /// Same as coin1Clicked for the second pack; here the screen is logged before the sound plays.
    /// </summary>
    public void coin2Clicked()
    {
        ConsoliAds.Instance.LogScreen("StorePackage2");
        _soundController.BuyItemSound();
        AndroidInAppPurchases.PurchaseItem("com.syrinia.restaurant.cooking.management.coins2", this);
    }

    public void coin3Clicked()
    {
        ConsoliAds.Instance.LogScreen("StorePackage3");
        _soundController.BuyItemSound();
        AndroidInAppPurchases.PurchaseItem("com.syrinia.restaurant.cooking.management.coins3", this);
    }

    public void coin4Clicked()
    {
        ConsoliAds.Instance.LogScreen("StorePackage4");
        _soundController.BuyItemSound();
        AndroidInAppPurchases.PurchaseItem("com.syrinia.restaurant.cooking.management.coins4", this);
    }

    /// <summary>
    /// Credits coins by exact SKU match: 12500, 25000, 50000 or 150000. A balance of 300 with the
    /// second pack becomes 25300. An SKU that matches none of the four changes nothing.
    /// </summary>
    public void PurchaseSuccessful(string SKU)
    {
        print("Successfull Inapp Purchase" + SKU);

        if (SKU == "com.syrinia.restaurant.cooking.management.coins1")
        {
            int tmp = PlayerPrefs.GetInt("TotalCoins");
            PlayerPrefs.SetInt("TotalCoins", tmp + 12500);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
            // Every matched pack sets this flag to 1; it is never cleared here.
            PlayerPrefs.SetInt("InAppDoneOnce", 1);

        }
        else if (SKU == "com.syrinia.restaurant.cooking.management.coins2")
        {

            int tmp = PlayerPrefs.GetInt("TotalCoins");
            PlayerPrefs.SetInt("TotalCoins", tmp + 25000);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("InAppDoneOnce", 1);
        }
        else if (SKU == "com.syrinia.restaurant.cooking.management.coins3")
        {

            int tmp = PlayerPrefs.GetInt("TotalCoins");
            PlayerPrefs.SetInt("TotalCoins", tmp + 50000);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("InAppDoneOnce", 1);
        }
        else if (SKU == "com.syrinia.restaurant.cooking.management.coins4")
        {

            int tmp = PlayerPrefs.GetInt("TotalCoins");
            PlayerPrefs.SetInt("TotalCoins", tmp + 150000);
            TotalCoins_InGP.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("InAppDoneOnce", 1);
        }
    }

    /// <summary>
    /// Waits two seconds and then ends the analytics session.
    /// </summary>
    IEnumerator FlurrySessionEnds()
    {
        yield return new WaitForSeconds(2);
        FlurryAnalyticsCheck.EndSessionFlurry();
    }

    /// <summary>
    /// Hides the not-enough-coins popup that the buy methods show.
    /// </summary>
    public void CloseNotEnoughPop()
    {
        NotEnoughPop.SetActive(false);
    }
}
