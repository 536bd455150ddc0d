/*
 * Sets up and tracks one cooking level from the static CurrentLevel. Start writes the level number
 * and the customer target into UI Text. After a short delay it looks up the level's recipe list
 * and, for each recipe, shows its menu and target buttons, the ingredient items it needs, and each
 * needed cooking machine in base or upgraded form according to MachineShow's arrays. During play,
 * CustomerServedCount is called for each customer and CheckNoOfCustmers decides whether the level
 * is over: by customer count for levels 1–14 and by coins from level 15 on. RewardedCoinsGot turns
 * a recipe and a star rating into coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManagerScript : MonoBehaviour
{
	/// <summary>
	/// 1-based level number read by LevelTimer as well. Because it is static it keeps its value
	/// across scene loads. Every per-level array here is read at CurrentLevel - 1, so level 1 reads
	/// index 0.
	/// </summary>
	public static int CurrentLevel = 1;
	/// <summary>
	/// Starts true, and LevelTimer only counts down while this is false, so some other code has to
	/// clear it before the clock runs.
	/// </summary>
	public static bool PauseGamePlay = true;
	/// <summary>
	/// Compared against CoinsTargetInLevels in CheckNoOfCustmers, but only for levels 15 and up.
	/// </summary>
	public int coinsEarnedInLevel;
	public GameObject LevelNumberText;
	public GameObject totalCustomersServeText;
	/// <summary>
	/// Copied from TargetCustomerInLevel in Start.
	/// </summary>
	public int totalCustomerIn;

	public int[]                       MaxCoinsPerCustomerInLevel = {36, 50, 60, 60, 70, 70, 60, 60, 60, 60, 60, 60, 60, 60, 30, 30,30,30,30,30};
	/// <summary>
	/// One entry per level. Levels 15–20 hold 0 because CheckNoOfCustmers ends those levels on
	/// coins rather than on customers.
	/// </summary>
	public int[]                       TargetCustomerInLevel = {5, 6, 7, 8, 10, 10, 11, 12, 12, 14, 18, 14, 20, 23,0, 0,0,0,0,0};
	/// <summary>
	/// Coin goal per level, read only from level 15 on; for example, level 16 finishes once
	/// coinsEarnedInLevel is at least 320.
	/// </summary>
	public int[] 					   CoinsTargetInLevels = {10,25,50,80,100,185,195,180,300,370,440,1000, 550, 700, 300, 320, 200, 360, 400, 500};
	/// <summary>
	/// Counts every customer passed to CustomerServedCount. Levels below 15 end when it equals the
	/// level's target exactly.
	/// </summary>
	public int 						   ServeAndFailCustomersCount;
	public int						   TotalStarsGotInLevel;
	public int[]                       coinsGotWithRecipeNo = {10, 15, 20, 13, 25, 35, 45, 55, 50, 75, 45, 35, 11, 30, 45, 18, 23, 35, 6, 35,5,5,3}; 

	UIButtonsTap			_uiButtonScript;
	public GameObject[]		Items_Selectable;
	public GameObject[]		cookingTools;
	public GameObject[]		UpgradedTools;

	/// <summary>
	/// Filled once in items_Active_In_Level from ReturnLevelRecipeArray.
	/// </summary>
	public int[] LevelrecipesArray;

	//============All Recipes of Each Level
	public int[]recipes_level1   = {1};
	public int[]recipes_level2   = {1,2};
	public int[]recipes_level3   = {1,2,3};
	public int[]recipes_level4   = {2,3,4};
	public int[]recipes_level5   = {1,2,5};
	public int[]recipes_level6   = {1,4,6};
	public int[]recipes_level7   = {1,2,5,6,7};
	public int[]recipes_level8   = {1,2,3,5};
	public int[]recipes_level9   = {1,2,3,4,6,7,8};
	public int[]recipes_level10  = {1,3,4,5,7,8,9};
	public int[]recipes_level11  = {1,2,3,4,5,6,7,8,9,12};
	public int[]recipes_level12  = {10};
	public int[]recipes_level13  = {4,11,2,1,8,6,3,10,9,7,5}; 
	public int[]recipes_level14  = {4,11,2,1,12,8,6,3,10,9,7,5}; 
	public int[]recipes_level15  = {1,13,14}; 
	public int[]recipes_level16  = {16,21,22,23,13,14}; 
	public int[]recipes_level17  = {16,21,22,23,13,17,18,14}; 
	public int[]recipes_level18  = {16,21,22,23,13,17,18,14,19}; 
	public int[]recipes_level19  = {16,21,22,23,15,13,17,18,14,19}; 
	public int[]recipes_level20  = {15,21,22,23,20,1,13,17,18,14}; 

	// Recipes Btn's Position Setting

	public GameObject[] recipeBtns;
	/// <summary>
	/// Parallel to recipeBtns: indexed by recipe number - 1 and laid out by
	/// TargetrecipeBtnPositions.
	/// </summary>
	public GameObject[] TargetrecipeBtns;
    public Sprite[] recipeSpritesShow;
    public GameObject recipeShow;
    /// <summary>
    /// Number of recipe buttons placed so far, which sets each next button's vertical slot. It is
    /// never reset here, so a second run of items_Active_In_Level would continue below the earlier
    /// buttons.
    /// </summary>
    int recipeCount = 0;
	int targetrecipeCount = 0;
	public GameObject recipeBtnsParent;
	public GameObject TargetrecipeBtnsParent;
    // Customer Count Show:
    public int CustomerHandledCount;
    public GameObject CustomerCountText;
    public int Score;

    // Use this for initialization
    void Start ()
	{
		// Fills the header texts; the customer target shown comes from the same level index as
		// totalCustomerIn.
		LevelNumberText.GetComponent<Text> ().text = CurrentLevel.ToString();
		// Finds the scene's UIButtonsTap, which receives the level-end calls from
		// CheckNoOfCustmers and RewardedCoinsGot's callers.
		_uiButtonScript = FindObjectOfType<UIButtonsTap>();
		totalCustomerIn = TargetCustomerInLevel[CurrentLevel - 1];
		totalCustomersServeText.GetComponent<Text>().text = TargetCustomerInLevel[CurrentLevel - 1].ToString();
		// Builds the level's buttons and items 0.01 s later through Invoke. Invoke looks the
		// method up by name, so renaming items_Active_In_Level silently stops this call.
		Invoke ("items_Active_In_Level", 0.01f);	
	}
	/// <summary>
	/// Decides whether the level is finished. For levels 1–14, UIButtonsTap.SetCoinsAndRemoveCoins
	/// is called once ServeAndFailCustomersCount equals the target, for example on the 7th customer
	/// of level 3. For level 15 and up, LevelDoneActive is called once coinsEarnedInLevel reaches
	/// CoinsTargetInLevels, for example 300 on level 15.
	/// </summary>
	public void CheckNoOfCustmers()
	{
		if (CurrentLevel < 15) {
			// The test is equality, so the call fires on the exact count only, which holds as long
			// as this check runs after every single increment.
			if (ServeAndFailCustomersCount == TargetCustomerInLevel [CurrentLevel - 1]) {
				_uiButtonScript.SetCoinsAndRemoveCoins ();
			}
		}
		else
		  {
			print ("CoinsEarnedIn level");
			if (coinsEarnedInLevel >= CoinsTargetInLevels [CurrentLevel - 1]) {
				_uiButtonScript.LevelDoneActive ();
			}
			}
	}

	/// <summary>
	/// Runs once through Invoke from Start. It shows the first recipe's sprite, then activates
	/// buttons, items and machines for each recipe in list order, which also fixes the buttons'
	/// order on screen.
	/// </summary>
	void items_Active_In_Level()
	{
		LevelrecipesArray = ReturnLevelRecipeArray();
		// For example, level 1's list {1} shows recipeSpritesShow[0].
		recipeShow.GetComponent<Image>().sprite = recipeSpritesShow[LevelrecipesArray[0]-1];
		for(int i = 0; i < LevelrecipesArray.Length; i++)
		{
			Recipe_Items_Active(LevelrecipesArray[i]);
		}
	}

	/// <summary>
	/// Activates Items_Selectable[0] through [numb - 1]; for example, numb 4 turns on items 0, 1, 2
	/// and 3. Items are only switched on here, never off.
	/// </summary>
	void GroceryIconActive(int numb)
	{
		for(int i=0;i<numb;i++)
		{
			Items_Selectable[i].SetActive(true);
		}
	}

	/// <summary>
	/// Maps one recipe number to what it needs on screen: its two buttons, ingredient items through
	/// direct indices plus GroceryIconActive, and one or more machine slots. Per slot, the
	/// cookingTools entry is shown when MachineShow.MachinesUnlockArray holds 1 there. Otherwise
	/// the UpgradedTools entry is shown when MachinesUpgradeArray holds 1, and with neither that
	/// slot shows nothing. Recipes share slots, as slot 0 serves recipes 1, 4, 6 and 7.
	/// </summary>
	void Recipe_Items_Active(int recipe_num)
		{
		// Only recipes 1–20 get buttons. Recipes 21, 22 and 23, used in levels 16–20, add items
		// without buttons and so leave both button counters unchanged.
		if (recipe_num <= 20) {
			recipeBtnPositions (recipe_num);
			TargetrecipeBtnPositions (recipe_num);
		}
		if(recipe_num == 1)
		      {
			Items_Selectable[recipe_num - 1].SetActive(true);
			GroceryIconActive (1); 
			if (MachineShow.MachinesUnlockArray [0] == 1) {
				cookingTools [0].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [0] == 1) {
				UpgradedTools [0].SetActive (true);
			}
		}
		else if(recipe_num == 2)
		{
			Items_Selectable[recipe_num - 1].SetActive(true);
			GroceryIconActive (2);
			if (MachineShow.MachinesUnlockArray [1] == 1) {
				cookingTools [1].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [1] == 1) {
				UpgradedTools [1].SetActive (true);
			}
		}
		else if(recipe_num == 3)
		      {
			Items_Selectable[recipe_num - 1].SetActive(true);
			Items_Selectable[recipe_num].SetActive(true);
			// Together with the two lines above, recipe 3 ends up with items 0 to 3 active.
			GroceryIconActive (4);
			if (MachineShow.MachinesUnlockArray [2] == 1) {
				cookingTools [2].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [2] == 1) {
				UpgradedTools [2].SetActive (true);
			}
		}
		else if(recipe_num == 4)
		{
			Items_Selectable[4].SetActive(true);
			GroceryIconActive (5);
			if (MachineShow.MachinesUnlockArray [0] == 1) {
				cookingTools [0].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [0] == 1) {
				UpgradedTools [0].SetActive (true);
			}
		}
		else if(recipe_num == 5)
		{
			Items_Selectable[2].SetActive(true);
			Items_Selectable[5].SetActive(true);
			GroceryIconActive (6);
			if (MachineShow.MachinesUnlockArray [3] == 1) {
				cookingTools [3].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [3] == 1) {
				UpgradedTools [3].SetActive (true);
			}
		}

		else if(recipe_num==6)
		      {
			Items_Selectable[1].SetActive(true);
			GroceryIconActive (6);
			if (MachineShow.MachinesUnlockArray [0] == 1) {
				cookingTools [0].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [0] == 1) {
				UpgradedTools [0].SetActive (true);
			}
			if (MachineShow.MachinesUnlockArray [2] == 1) {
				cookingTools [2].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [2] == 1) {
				UpgradedTools [2].SetActive (true);
			}
		}
		else if(recipe_num==7)
		{
			Items_Selectable[0].SetActive(true);
			Items_Selectable[2].SetActive(true);
			Items_Selectable[5].SetActive(true);
			GroceryIconActive (6);
			if (MachineShow.MachinesUnlockArray [4] == 1) {
				cookingTools [4].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [4] == 1) {
				UpgradedTools [4].SetActive (true);
			}
			if (MachineShow.MachinesUnlockArray [0] == 1) {
				cookingTools [0].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [0] == 1) {
				UpgradedTools [0].SetActive (true);
			}
		}

		else if(recipe_num==8)
		{
			Items_Selectable[3].SetActive(true);
			Items_Selectable[6].SetActive(true);
			Items_Selectable[7].SetActive(true);
			GroceryIconActive (8);
			if (MachineShow.MachinesUnlockArray [5] == 1) {
				cookingTools [5].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [5] == 1) {
				UpgradedTools [5].SetActive (true);
			}
			if (MachineShow.MachinesUnlockArray [0] == 1) {
				cookingTools [0].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [0] == 1) {
				UpgradedTools [0].SetActive (true);
			}

		}

		else if(recipe_num==9)
		{
			Items_Selectable[0].SetActive(true);
			Items_Selectable[5].SetActive(true);
			Items_Selectable[8].SetActive(true);
			GroceryIconActive (9);
			if (MachineShow.MachinesUnlockArray [6] == 1) {
				cookingTools [6].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [6] == 1) {
				UpgradedTools [6].SetActive (true);
			}
			if (MachineShow.MachinesUnlockArray [2] == 1) {
				cookingTools [2].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [2] == 1) {
				UpgradedTools [2].SetActive (true);
			}
			if (MachineShow.MachinesUnlockArray [0] == 1) {
				cookingTools [0].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [0] == 1) {
				UpgradedTools [0].SetActive (true);
			}
		}
		else if(recipe_num==10)
		{
			Items_Selectable[0].SetActive(true);
			Items_Selectable[5].SetActive(true);
			Items_Selectable[6].SetActive(true);
			GroceryIconActive (9);
			if (MachineShow.MachinesUnlockArray [6] == 1) {
				cookingTools [6].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [6] == 1) {
				UpgradedTools [6].SetActive (true);
			}
			if (MachineShow.MachinesUnlockArray [1] == 1) {
				cookingTools [1].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [1] == 1) {
				UpgradedTools [1].SetActive (true);
			}
			if (MachineShow.MachinesUnlockArray [2] == 1) {
				cookingTools [2].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [2] == 1) {
				UpgradedTools [2].SetActive (true);
			}
		}
		else if(recipe_num==11)
		{
			Items_Selectable[3].SetActive(true);
			Items_Selectable[6].SetActive(true);
			Items_Selectable[7].SetActive(true);
			GroceryIconActive (9);
			if (MachineShow.MachinesUnlockArray [5] == 1) {
				cookingTools [5].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [5] == 1) {
				UpgradedTools [5].SetActive (true);
			}
			if (MachineShow.MachinesUnlockArray [0] == 1) {
				cookingTools [0].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [0] == 1) {
				UpgradedTools [0].SetActive (true);
			}
		}
		else if(recipe_num==12)
		{
			Items_Selectable[0].SetActive(true);
			Items_Selectable[3].SetActive(true);
			Items_Selectable[9].SetActive(true);
			GroceryIconActive (10);
			if (MachineShow.MachinesUnlockArray [5] == 1) {
				cookingTools [5].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [5] == 1) {
				UpgradedTools [5].SetActive (true);
			}
			if (MachineShow.MachinesUnlockArray [0] == 1) {
				cookingTools [0].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [0] == 1) {
				UpgradedTools [0].SetActive (true);
			}
		}
		else if(recipe_num==13)
		{
			Items_Selectable [0].SetActive (true);
			GroceryIconActive (10);
			if (MachineShow.MachinesUnlockArray [3] == 1) {
				cookingTools [3].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [3] == 1) {
				UpgradedTools [3].SetActive (true);
			}
		}
		else if(recipe_num==14)
		{
			Items_Selectable[0].SetActive(true);
			Items_Selectable[10].SetActive(true);
			Items_Selectable[11].SetActive(true);
			GroceryIconActive (12);
			if (MachineShow.MachinesUnlockArray [4] == 1) {
				cookingTools [4].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [4] == 1) {
				UpgradedTools [4].SetActive (true);
			}
			if (MachineShow.MachinesUnlockArray [7] == 1) {
				cookingTools [7].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [7] == 1) {
				UpgradedTools [7].SetActive (true);
			}
		}
		else if(recipe_num==15)
		{
			Items_Selectable[0].SetActive(true);
			Items_Selectable[10].SetActive(true);
			Items_Selectable[11].SetActive(true);
			Items_Selectable[12].SetActive(true);
			GroceryIconActive (13);
			if (MachineShow.MachinesUnlockArray [4] == 1) {
				cookingTools [4].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [4] == 1) {
				UpgradedTools [4].SetActive (true);
			}
			if (MachineShow.MachinesUnlockArray [6] == 1) {
				cookingTools [6].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [6] == 1) {
				UpgradedTools [6].SetActive (true);
			}
			if (MachineShow.MachinesUnlockArray [7] == 1) {
				cookingTools [7].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [7] == 1) {
				UpgradedTools [7].SetActive (true);
			}
		}
		else if(recipe_num==16)
		{
			Items_Selectable[12].SetActive(true);
			Items_Selectable[13].SetActive(true);
			Items_Selectable[14].SetActive(true);
			GroceryIconActive (15);
			if (MachineShow.MachinesUnlockArray [2] == 1) {
				cookingTools [2].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [2] == 1) {
				UpgradedTools [2].SetActive (true);
			}
		}
		else if(recipe_num==17)
		{
			Items_Selectable[15].SetActive(true);
			GroceryIconActive (16);
			if (MachineShow.MachinesUnlockArray [0] == 1) {
				cookingTools [0].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [0] == 1) {
				UpgradedTools [0].SetActive (true);
			}
		}
		else if(recipe_num==18)
		{
			Items_Selectable[9].SetActive(true);
			GroceryIconActive (16);
			if (MachineShow.MachinesUnlockArray [3] == 1) {
				cookingTools [3].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [3] == 1) {
				UpgradedTools [3].SetActive (true);
			}
			if (MachineShow.MachinesUnlockArray [5] == 1) {
				cookingTools [5].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [5] == 1) {
				UpgradedTools [5].SetActive (true);
			}
			if (MachineShow.MachinesUnlockArray [8] == 1) {
				cookingTools [8].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [8] == 1) {
				UpgradedTools [8].SetActive (true);
			}
		}
		else if(recipe_num==19)
		{
			Items_Selectable[0].SetActive(true);

			Items_Selectable[9].SetActive(true);
			GroceryIconActive (16);
			if (MachineShow.MachinesUnlockArray [8] == 1) {
				cookingTools [8].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [8] == 1) {
				UpgradedTools [8].SetActive (true);
			}
		}
		else if(recipe_num==20)
		{
			Items_Selectable[0].SetActive(true);
			Items_Selectable[16].SetActive(true);
			GroceryIconActive (17);
			if (MachineShow.MachinesUnlockArray [4] == 1) {
				cookingTools [4].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [4] == 1) {
				UpgradedTools [4].SetActive (true);
			}
			if (MachineShow.MachinesUnlockArray [0] == 1) {
				cookingTools [0].SetActive (true);
			} else if (MachineShow.MachinesUpgradeArray [0] == 1) {
				UpgradedTools [0].SetActive (true);
			}
		}
		else if(recipe_num==21)
		{
			// Recipes 21–23 only add ingredient items and switch on no machine.
			Items_Selectable[13].SetActive(true);
			GroceryIconActive (17);
		}
		else if(recipe_num==22)
		{
			Items_Selectable[14].SetActive(true);
			GroceryIconActive (17);
		}
		else if(recipe_num==23)
		{
			GroceryIconActive (17);
			Items_Selectable[18].SetActive(true);
		}
	}
	/// <summary>
	/// Places recipe buttons in a column 80 units apart, starting at y 600: the first sits at 600,
	/// the third at 440 and the sixth at 200. Once more than five are placed, the parent's
	/// ScrollRect is enabled so the rest can be scrolled into view.
	/// </summary>
	void recipeBtnPositions(int recipe_Value)
	{
		recipeBtns [recipe_Value - 1].SetActive (true);
		recipeBtns[recipe_Value - 1].transform.localPosition = new Vector3(0,600 - (80 * recipeCount));
		recipeCount++;
		if (recipeCount > 5) {
			recipeBtnsParent.GetComponent <ScrollRect>().enabled = true;
		}
	}
	/// <summary>
	/// Same layout for the target buttons but starting at y 380, so the sixth lands at -20. It
	/// keeps its own counter, which stays equal to recipeCount because both run for the same
	/// recipes.
	/// </summary>
	void TargetrecipeBtnPositions(int recipe_Value)
	{
		TargetrecipeBtns [recipe_Value - 1].SetActive (true);
		TargetrecipeBtns[recipe_Value - 1].transform.localPosition = new Vector3(0,380 - (80 * targetrecipeCount));
		targetrecipeCount++;
		if (targetrecipeCount > 5) {
			TargetrecipeBtnsParent.GetComponent<ScrollRect>().enabled = true;
		}
	}
	/// <summary>
	/// Takes a 1-based recipe number and swaps the shown recipe picture; button 1 shows
	/// recipeSpritesShow[0].
	/// </summary>
	public void Recipe_select_Btn(int btn_num)
	{
		recipeShow.GetComponent<Image>().sprite = recipeSpritesShow[btn_num-1];
	}
	// Update is called once per frame
	void Update ()
	{
		
	}
	/// <summary>
	/// Picks the recipe list for CurrentLevel with one branch per level from 1 to 20. Any other
	/// level returns null.
	/// </summary>
	public int[] ReturnLevelRecipeArray()
	{
		if(CurrentLevel == 1)
		{
			return recipes_level1;
		}
		if(CurrentLevel == 2)
		{
			return recipes_level2;
		}
		if(CurrentLevel == 3)
		{
			return recipes_level3;
		}
		if(CurrentLevel == 4)
		{
			return recipes_level4;
		}
		if(CurrentLevel == 5)
		{
			return recipes_level5;
		}
		if(CurrentLevel == 6)
		{
			return recipes_level6;
		}
		if(CurrentLevel == 7)
		{
			return recipes_level7;
		}
		if(CurrentLevel == 8)
		{
			return recipes_level8;
		}
		if(CurrentLevel == 9)
		{
			return recipes_level9;
		}
		if(CurrentLevel == 10)
		{
			return recipes_level10;
		}
		if(CurrentLevel == 11)
		{
			return recipes_level11;
		}
		if(CurrentLevel == 12)
		{
			return recipes_level12;
		}
		if(CurrentLevel == 13)
		{
			return recipes_level13;
		}
		if(CurrentLevel == 14)
		{
			return recipes_level14;
		}
		if(CurrentLevel == 15)
		{
			return recipes_level15;
		}
		if(CurrentLevel == 16)
		{
			return recipes_level16;
		}
		if(CurrentLevel == 17)
		{
			return recipes_level17;
		}
		if(CurrentLevel == 18)
		{
			return recipes_level18;
		}
		if(CurrentLevel == 19)
		{
			return recipes_level19;
		}
		if(CurrentLevel == 20)
		{
			return recipes_level20;
		}
		return null;
	}
    /// <summary>
    /// Called once per customer, served or failed. It raises both the on-screen count and the count
    /// that ends levels 1–14, then checks for the end of the level.
    /// </summary>
    public void CustomerServedCount()
    {
        CustomerHandledCount++;
        CustomerCountText.GetComponent<Text>().text = CustomerHandledCount.ToString();
		ServeAndFailCustomersCount++;
		// Runs after the increment so the equality test in CheckNoOfCustmers sees the new count.
		CheckNoOfCustmers ();
		print ("totalCustomersCount" + ServeAndFailCustomersCount);
    }

	/// <summary>
	/// Coins for one finished recipe: a base value by recipe number, then scaled by stars using
	/// integer division. For example, recipe 9 has base 20, so 3 stars give 20, 2 stars give 10 and
	/// any other star value gives 6. Recipe 1 has base 5, so 2 stars give 2 and 1 star gives 1.
	/// </summary>
	public int RewardedCoinsGot(int recipeNo, int stars)
	{
		int total = 0;
		// Numbers 4 and below, including 0 and negatives, take the base of 5. Numbers with no
		// branch, such as 20, 21 or 24, keep total 0 and pay nothing.
		if (recipeNo <= 4) {
			total = 5;
		} else if (recipeNo >= 5 && recipeNo <= 7) {
			total = 10;
		} else if (recipeNo >= 8 && recipeNo <= 12) {
				total = 20;
			} else if (recipeNo == 13) {
				total = 5;
			} else if (recipeNo == 14) {
				total = 30;
			} else if (recipeNo == 16) {
				total = 5;
			} else if (recipeNo == 17 || recipeNo == 18 || recipeNo == 15) {
				total = 30;
			} else if (recipeNo == 19) {
				total = 5;
			} else if (recipeNo == 22 || recipeNo == 23) {
				total = 10;
			} else if (recipeNo == 25) {
				total = 5;
			}

			if (stars == 3) {
				return total;
			} else if (stars == 2) {
				return total / 2;
			}
			// Every star value other than 3 or 2, including 0, lands here.
			return total / 3;	
	}
}
