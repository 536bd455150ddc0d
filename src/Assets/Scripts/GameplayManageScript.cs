/*
 * Manages the player's stack of held item IDs in a cooking game, with child transforms 0 and 1 of
 * this object showing each held item's sprite. Raw pickups enter through ItemsAddInStack or
 * pickingDroppedItem, and machine output enters through CookedItemAddInStack or burnedItemAdd.
 * Items leave by recycling for coins, by delivery to a customer, or by being dropped into a
 * machine after CheckItem_Dropable tests them against the MixItems ingredient sets. ReturnRecipeID
 * turns a machine's ingredient list into an output item ID, and several lookup methods turn item
 * IDs into sprite array indices or customer order numbers. Most stack changes also reset the idle
 * animation and pass the held count to PlayerMove.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameplayManageScript : MonoBehaviour {
    /// <summary>
    /// Read only by FixedUpdate to derive the held-item draw order.
    /// </summary>
    public Camera dummyCamera;

    /// <summary>
    /// Cached in Start from the same GameObject; every stack method calls it, so they rely on Start
    /// having run first.
    /// </summary>
    private PlayerAnimationScript _playerAnimation;
    public PlayerMove _playerMove;
    /// <summary>
    /// Index i here, index i of ItemInStackBool and transform child i all describe the same held
    /// item, so every add and remove below changes both lists at the same index and shows or hides
    /// the matching child.
    /// </summary>
    public List<int> ItemInStackArray = new List<int>();//////////For Holding Items from cookingMachine
    List<bool> ItemInStackBool = new List<bool>();//////////System To check What is Tooled items or Cooked items

    public Sprite[] RawItemSprites;
    public Sprite[] CookedItemSprites;
    public Sprite[] ToolItems;
    public GameObject LevelComplete;
    public GameObject levelfailed;
    public GameObject TotalCoins_InGP;

    /// <summary>
    /// MixingArray returns MixItemsN for mixture number N, and CheckItem_Dropable treats each as an
    /// ingredient set; for example MixItems5 {3, 6} is the pair that ReturnRecipeID turns into 50
    /// on machine 4.
    /// </summary>
    public List<int> MixItems1 = new List<int> { 1 };
    public List<int> MixItems2 = new List<int> { 2 };
    public List<int> MixItems3 = new List<int> { 3, 4 };
    public List<int> MixItems4 = new List<int> { 5 };
    public List<int> MixItems5 = new List<int> { 3, 6 };
    public List<int> MixItems6 = new List<int> { 51 };
    public List<int> MixItems7 = new List<int> { 1, 3, 6 };
    public List<int> MixItems8 = new List<int> { 53 };
    public List<int> MixItems9 = new List<int> { 7 };
    public List<int> MixItems10 = new List<int> { 4, 8, 55 };
    public List<int> MixItems11 = new List<int> { 6 };
    public List<int> MixItems12 = new List<int> { 1, 9, 57 };
    public List<int> MixItems13 = new List<int> { 58 };
    public List<int> MixItems14 = new List<int> { 1, 7, 57 };
    public List<int> MixItems15 = new List<int> { 60 };
    public List<int> MixItems16 = new List<int> { 8, 49, 55 };
    public List<int> MixItems17 = new List<int> { 4, 46, 10 };
    public List<int> MixItems18 = new List<int> { 1, 11, 12 };
    public List<int> MixItems19 = new List<int> { 66 };
    public List<int> MixItems20 = new List<int> { 66, 13 };
    public List<int> MixItems21 = new List<int> { 68 };
    public List<int> MixItems22 = new List<int> { 13, 14, 15 };
    public List<int> MixItems23 = new List<int> { 16 };
    public List<int> MixItems24 = new List<int> { 10 };
    public List<int> MixItems25 = new List<int> { 65, 72 };
    public List<int> MixItems26 = new List<int> { 1, 17 };
    public List<int> MixItems27 = new List<int> { 74 };


    /// <summary>
    /// Set by DroppingItems to the ID of the item just dropped into a machine.
    /// </summary>
    public int itemInHand1;
    public int itemInHand2;
    public SpriteRenderer spriteRenderer;

    public GameObject MidShelf;
    public GameObject CounterColl;
    public GameObject RightTable;

    public Sprite[] panRawItems;
    public GameObject Fire1, Fire2;
    public Sprite burnSprite;


    /// <summary>
    /// Holds a copy of the mixture CheckItem_Dropable last matched, and is cleared when no mixture
    /// matches.
    /// </summary>
    public List<int> currentMixture;
    /// <summary>
    /// Logs the level as a screen name to both analytics services, then caches the animation
    /// component used by all stack changes.
    /// </summary>
    void Start() {
        FlurryAnalyticsCheck.StartFlurry("GameplayLevel" + LevelManagerScript.CurrentLevel);
        ConsoliAds.Instance.LogScreen("GameplayLevel" + LevelManagerScript.CurrentLevel);
        _playerAnimation = GetComponent<PlayerAnimationScript>();
    }
    /// <summary>
    /// Turns off the PolygonCollider2D on the mid shelf, right table and counter objects together.
    /// </summary>
    public void MidShelfColliderDisable() {
        MidShelf.GetComponent<PolygonCollider2D>().enabled = false;
        RightTable.GetComponent<PolygonCollider2D>().enabled = false;
        CounterColl.GetComponent<PolygonCollider2D>().enabled = false;
    }
    void FixedUpdate() {

        // The y of the point dummyCamera returns for the renderer's bounds minimum is truncated
        // toward zero and negated, so lower points get a higher order and draw in front; y 3.7
        // gives -3, while y -2.4 gives 2.
        spriteRenderer.sortingOrder = ((int)dummyCamera.ViewportToWorldPoint(spriteRenderer.bounds.min).y) * -1;

    }
    void Update() {
    }

    /// <summary>
    /// Only 1 and 2 name a fire object; any other number changes nothing, and FireDeActive follows
    /// the same rule.
    /// </summary>
    public void FireActive(int number) {
        if (number == 1) {
            Fire1.SetActive(true);
        }
        if (number == 2) {
            Fire2.SetActive(true);
        }
    }
    public void FireDeActive(int number) {

        if (number == 1) {
            Fire1.SetActive(false);
        }
        if (number == 2) {
            Fire2.SetActive(false);
        }

    }

    /// <summary>
    /// Returns a 1-based index into CookedItemSprites, and callers subtract 1; IDs 1 to 5 and any
    /// unlisted ID come back unchanged, so 58 gives 13 and selects CookedItemSprites[12]. IDs 11
    /// and 69 share index 23, as 12 and 70 share 24.
    /// </summary>
    public int Cooked_Item_Sprite(int num) {
        if (num == 1) {
            return num;
        }
        if (num == 2) {
            return num;
        }
        if (num == 3) {
            return num;
        }
        if (num == 4) {
            return num;
        }
        if (num == 5) {
            return num;
        }
        if (num == 46) {
            return 1;
        }
        if (num == 47) {
            return 2;
        }
        if (num == 48) {
            return 3;
        }
        if (num == 49) {
            return 4;
        }
        if (num == 50) {
            return 5;
        }
        if (num == 51) {
            return 6;
        }
        if (num == 52) {
            return 7;
        }
        if (num == 53) {
            return 8;
        }
        if (num == 54) {
            return 9;
        }
        if (num == 55) {
            return 10;
        }
        if (num == 56) {
            return 11;
        }
        if (num == 57) {
            return 12;
        }
        if (num == 58) {
            return 13;
        }
        if (num == 59) {
            return 14;
        }
        if (num == 60) {
            return 15;
        }
        if (num == 61) {
            return 16;
        }
        if (num == 62) {
            return 17;
        }
        if (num == 64) {
            return 18;
        }
        if (num == 65) {
            return 19;
        }
        if (num == 11) {
            return 23;
        }
        if (num == 12) {
            return 24;
        }
        if (num == 66) {
            return 20;
        }
        if (num == 67) {
            return 21;
        }
        if (num == 68) {
            return 22;
        }
        if (num == 69) {
            return 23;
        }
        if (num == 70) {
            return 24;
        }
        if (num == 71) {
            return 25;
        }
        if (num == 72) {
            return 26;
        }
        if (num == 73) {
            return 27;
        }
        if (num == 74) {
            return 28;
        }
        if (num == 75) {
            return 29;
        }
        if (num == 100) {
            return 32;
        }
        return num;
    }

    /// <summary>
    /// Returns a 1-based index into ToolItems after logging the input; any unlisted ID comes back
    /// unchanged, so 8 gives 10 while 9 gives 11.
    /// </summary>
    public int ToolItemSprites(int num) {
        print("Tool Sprite" + num);
        if (num == 1) {
            return num;
        }
        if (num == 2) {
            return num;
        }
        if (num == 3) {
            return num;
        }
        if (num == 4) {
            return num;
        }
        if (num == 5) {
            return num;
        }
        if (num == 8) {
            return 10;
        }
        if (num == 10) {
            return 20;
        }
        if (num == 11) {
            return 23;
        }
        if (num == 12) {
            return 24;
        }
        if (num == 13) {
            return 27;
        }
        if (num == 14) {
            return 29;
        }
        if (num == 15) {
            return 30;
        }
        if (num == 46) {
            return 38;
        }
        if (num == 47) {
            return 2;
        }
        if (num == 49) {
            return 18;
        }
        if (num == 51) {
            return 7;
        }
        if (num == 52) {
            return 8;
        }
        if (num == 53) {
            return 9;
        }
        if (num == 55) {
            return 19;
        }
        if (num == 9) {
            return 11;
        }
        if (num == 57) {
            return 12;
        }
        if (num == 58) {
            return 13;
        }
        if (num == 60) {
            return 16;
        }
        if (num == 7) {
            return 9;
        }
        if (num == 66) {
            return 25;
        }
        if (num == 68) {
            return 28;
        }
        if (num == 71) {
            return 32;
        }
        if (num == 72) {
            return 34;
        }
        if (num == 65) {
            return 22;
        }
        if (num == 74) {
            return 39;
        }
        return num;
    }
    /// <summary>
    /// Most raw IDs already equal their 1-based RawItemSprites index; only the eight listed IDs are
    /// remapped, so 55 gives 20 and selects RawItemSprites[19].
    /// </summary>
    public int Raw_Item_Sprites(int num) {
        if (num == 54) {
            return 7;
        }
        if (num == 55) {
            return 20;
        }
        if (num == 57) {
            return 21;
        }
        if (num == 49) {
            return 22;
        }
        if (num == 46) {
            return 23;
        }
        if (num == 66) {
            return 24;
        }
        if (num == 65) {
            return 25;
        }
        if (num == 72) {
            return 26;
        }
        return num;
    }
    /// <summary>
    /// Removes the top held item, charging coins only after the tutorial flag is set.
    /// </summary>
    public void recyleItem() {
        if (ItemInStackArray.Count > 0) {
            if (PlayerPrefs.GetInt("TutorialDone") == 1) {
                // A flagged top item costs 5 when at least 5 coins are stored; otherwise 2 is
                // charged if at least 2 remain. A flagged item with 3 coins falls through to the
                // 2-coin branch and leaves 1, and with 1 coin nothing is charged but the item is
                // still removed.
                if (ItemInStackBool[ItemInStackArray.Count - 1] && PlayerPrefs.GetInt("TotalCoins") >= 5) {
                    PlayerPrefs.SetInt("TotalCoins", (PlayerPrefs.GetInt("TotalCoins") - 5));
                }
                else if (PlayerPrefs.GetInt("TotalCoins") >= 2) {
                    PlayerPrefs.SetInt("TotalCoins", (PlayerPrefs.GetInt("TotalCoins") - 2));
                }
                TotalCoins_InGP.GetComponent<Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
            }
            
            
            // The top item always lives in child Count - 1, so that child is hidden before both
            // lists shrink.
            transform.GetChild(ItemInStackArray.Count - 1).gameObject.SetActive(false);
            ItemInStackArray.RemoveAt(ItemInStackArray.Count - 1);
            ItemInStackBool.RemoveAt(ItemInStackBool.Count - 1);
            _playerAnimation.IdleAnimationActive();
        }
    }
    public int ItemsStackSizeCount() {
        return ItemInStackArray.Count;
    }
    /// <summary>
    /// True while fewer than two items are held, matching the cap in ItemsAddInStack.
    /// </summary>
    public bool itemCheckForAdd() {
        if (ItemInStackArray.Count >= 2) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Adds a raw item while fewer than two are held; with two already held, the call instead goes
    /// to TwoItemsInHand, which may remove held raw items equal to selectedItem.
    /// </summary>
    public void ItemsAddInStack(int selectedItem) {
        print("select No" + selectedItem);
        if (ItemInStackArray.Count < 2) {
            ItemInStackArray.Add(selectedItem);
            ItemInStackBool.Add(false);
            // Raw_Item_Sprites must map selectedItem to at least 1, or the index falls below the
            // array.
            transform.GetChild(ItemInStackArray.Count - 1).GetChild(0).GetComponent<SpriteRenderer>().sprite = RawItemSprites[Raw_Item_Sprites(selectedItem) - 1];
            transform.GetChild(ItemInStackArray.Count - 1).gameObject.SetActive(true);
            // Items 14, 15 and 19 are flagged like cooked items, so ItemDropToCustomer can deliver
            // them (ResetRecipesCustomer maps them to 21, 22 and 23) and recycling them costs 5
            // coins.
            if (ItemInStackArray[ItemInStackArray.Count - 1] == 14 || ItemInStackArray[ItemInStackArray.Count - 1] == 15 || ItemInStackArray[ItemInStackArray.Count - 1] == 19) {
                ItemInStackBool[ItemInStackBool.Count - 1] = true;
            }
            _playerAnimation.IdleAnimationActive();
            _playerMove.ChangeItemsPositionIdle(ItemInStackArray.Count);
        }
        else {
            TwoItemsInHand(selectedItem);
        }
    }
    /// <summary>
    /// Maps a held item ID to the customer order number it satisfies, with unlisted IDs returned
    /// unchanged; for example 46 gives 1 and 14 gives 21. Raw item 1 also gives 1, but
    /// ItemDropToCustomer only accepts flagged items, so only 46 can fill order 1.
    /// </summary>
    public int ResetRecipesCustomer(int item_value) {
        if (item_value == 46) {
            return 1;
        }
        if (item_value == 47) {
            return 2;
        }
        if (item_value == 48) {
            return 3;
        }
        if (item_value == 49) {
            return 4;
        }
        if (item_value == 50) {
            return 5;
        }
        if (item_value == 52) {
            return 6;
        }
        if (item_value == 54) {
            return 7;
        }
        if (item_value == 56) {
            return 8;
        }
        if (item_value == 59) {
            return 9;
        }
        if (item_value == 61) {
            return 10;
        }
        if (item_value == 62) {
            return 11;
        }
        if (item_value == 64) {
            return 12;
        }
        if (item_value == 65) {
            return 13;
        }
        if (item_value == 67) {
            return 14;
        }
        if (item_value == 69) {
            return 15;
        }
        if (item_value == 70) {
            return 16;
        }
        if (item_value == 71) {
            return 17;
        }
        if (item_value == 72) {
            return 18;
        }
        if (item_value == 73) {
            return 19;
        }
        if (item_value == 75) {
            return 20;
        }
        if (item_value == 14) {
            return 21;
        }
        if (item_value == 15) {
            return 22;
        }
        if (item_value == 19) {
            return 23;
        }
        return item_value;

    }
    /// <summary>
    /// Pushes the burnt item as ID 100 with its flag set, using burnSprite directly; it does not
    /// check the two-item cap, so the caller must make sure child Count - 1 exists.
    /// </summary>
    public void burnedItemAdd() {
        
        ItemInStackArray.Add(100);
        ItemInStackBool.Add(true);
        _playerAnimation.IdleAnimationActive();
        _playerMove.ChangeItemsPositionIdle(ItemInStackArray.Count);
        transform.GetChild(ItemInStackArray.Count - 1).GetChild(0).GetComponent<SpriteRenderer>().sprite = burnSprite;
        transform.GetChild(ItemInStackArray.Count - 1).gameObject.SetActive(true);
    }
    /// <summary>
    /// Pushes a machine's output as a flagged item; MachineID is only logged. The sprite comes from
    /// Cooked_Item_Sprite, so a machine output of 46 shows CookedItemSprites[0].
    /// </summary>
    public void CookedItemAddInStack(int selectedItem, int MachineID) {
        print("Select Item == " + selectedItem + "MAchineID == " + MachineID + "Stack size " + ItemInStackArray.Count + "Bool Size ==" + ItemInStackBool.Count);
        ItemInStackArray.Add(selectedItem);
        ItemInStackBool.Add(true);
        transform.GetChild(ItemInStackArray.Count - 1).GetChild(0).GetComponent<SpriteRenderer>().sprite = CookedItemSprites[Cooked_Item_Sprite(selectedItem) - 1];
        transform.GetChild(ItemInStackArray.Count - 1).gameObject.SetActive(true);
        _playerAnimation.IdleAnimationActive();
        _playerMove.ChangeItemsPositionIdle(ItemInStackArray.Count);
    }
    /// <summary>
    /// Only DroppedList[0] is taken, and it is pushed as an unflagged raw item, so the list must
    /// hold at least one entry.
    /// </summary>
    public void pickingDroppedItem(List<int> DroppedList) {
        ItemInStackArray.Add(DroppedList[0]);
        ItemInStackBool.Add(false);
        print("size" + ItemInStackArray.Count);
        transform.GetChild(ItemInStackArray.Count - 1).GetChild(0).GetComponent<SpriteRenderer>().sprite = RawItemSprites[Raw_Item_Sprites(DroppedList[0]) - 1];
        transform.GetChild(ItemInStackArray.Count - 1).gameObject.SetActive(true);
        _playerAnimation.IdleAnimationActive();
        _playerMove.ChangeItemsPositionIdle(ItemInStackArray.Count);
    }
    /// <summary>
    /// Scans from the top of the stack down and delivers the first flagged item whose
    /// ResetRecipesCustomer value equals CustomerNeed; raw items are never delivered. Returns false
    /// when nothing matches or nothing is held.
    /// </summary>
    public bool ItemDropToCustomer(int CustomerNeed) {
        if (ItemInStackArray.Count > 0) {
            for (int i = ItemInStackArray.Count; i > 0; i--) {
                int num = ItemInStackArray[i - 1];
                if (ItemInStackBool[i - 1] && ResetRecipesCustomer(num) == CustomerNeed) {

                    _playerAnimation.IdleAnimationActive();
                    transform.GetChild(i - 1).gameObject.SetActive(false);
                    // Removing the bottom of a two-item stack would leave the remaining item in
                    // list index 0 but drawn in child 1, so its raw or cooked sprite is copied
                    // into child 0 and child 1 is hidden.
                    if (i == 1 && ItemInStackArray.Count == 2) {
                        if (ItemInStackBool[1] == false) {
                            transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = RawItemSprites[Raw_Item_Sprites(ItemInStackArray[1]) - 1];
                        }
                        else {
                            transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = CookedItemSprites[Cooked_Item_Sprite(ItemInStackArray[1]) - 1];
                        }
                        transform.GetChild(1).gameObject.SetActive(false);
                        transform.GetChild(0).gameObject.SetActive(true);
                    }
                    ItemInStackArray.RemoveAt(i - 1);
                    ItemInStackBool.RemoveAt(i - 1);
                    _playerAnimation.IdleAnimationActive();
                    // The held count passed here is 1 whether one or no items remain.
                    _playerMove.ChangeItemsPositionIdle(1);
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// True whenever at least one item is held.
    /// </summary>
    public bool isDropItem() {
        if (ItemInStackArray.Count > 0) {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Returns how many ingredients machine MachineID takes, from 1 to 3, and 0 for any ID outside
    /// 1 to 9.
    /// </summary>
    public int MachineItemsLimit(int MachineID) {
        if (MachineID == 1) {
            return 1;
        }
        if (MachineID == 2) {
            return 1;
        }
        if (MachineID == 3) {
            return 3;
        }
        if (MachineID == 4) {
            return 2;
        }
        if (MachineID == 5) {
            return 3;
        }
        if (MachineID == 6) {
            return 3;
        }
        if (MachineID == 7) {
            return 3;
        }
        if (MachineID == 8) {
            return 1;
        }
        if (MachineID == 9) {
            return 1;
        }
        return 0;
    }


    /// <summary>
    /// Returns the MixItems list for numbers 1 to 27 and null otherwise; CheckItem_Dropable copies
    /// the result into a new list, which throws on null, so mixture numbers must stay in that
    /// range.
    /// </summary>
    List<int> MixingArray(int num) {
        if (num == 1) {
            return MixItems1;
        }
        if (num == 2) {
            return MixItems2;
        }
        if (num == 3) {
            return MixItems3;
        }
        if (num == 4) {
            return MixItems4;
        }
        if (num == 5) {
            return MixItems5;
        }
        if (num == 6) {
            return MixItems6;
        }
        if (num == 7) {
            return MixItems7;
        }
        if (num == 8) {
            return MixItems8;
        }
        if (num == 9) {
            return MixItems9;
        }
        if (num == 10) {
            return MixItems10;
        }
        if (num == 11) {
            return MixItems11;
        }
        if (num == 12) {
            return MixItems12;
        }
        if (num == 13) {
            return MixItems13;
        }
        if (num == 14) {
            return MixItems14;
        }
        if (num == 15) {
            return MixItems15;
        }
        if (num == 16) {
            return MixItems16;
        }
        if (num == 17) {
            return MixItems17;
        }
        if (num == 18) {
            return MixItems18;
        }
        if (num == 19) {
            return MixItems19;
        }
        if (num == 20) {
            return MixItems20;
        }
        if (num == 21) {
            return MixItems21;
        }
        if (num == 22) {
            return MixItems22;
        }
        if (num == 23) {
            return MixItems23;
        }
        if (num == 24) {
            return MixItems24;
        }
        if (num == 25) {
            return MixItems25;
        }
        if (num == 26) {
            return MixItems26;
        }
        if (num == 27) {
            return MixItems27;
        }
        return null;
    }
    /// <summary>
    /// Decides whether itemCheck may join the ingredients already in Recipe_Start for any mixture
    /// listed in Mixture_List, returning true at the first mixture that fits and leaving
    /// currentMixture as its copy.
    /// </summary>
    bool CheckItem_Dropable(int itemCheck, List<int> Recipe_Start, List<int> Mixture_List) {
        bool checking = false;

        for (int i = 0; i < Mixture_List.Count; i++) //to check Item in which mixture 
        {
            List<int> mixItems = MixingArray(Mixture_List[i]);
            currentMixture = new List<int>(mixItems);
            // With nothing placed yet, the item only has to belong to some mixture.
            if (Recipe_Start.Count == 0) {
                if (mixItems.Contains(itemCheck)) {
                    checking = true;
                    return checking;
                }
            }
            else {
                // Otherwise the item must be new to the recipe, the recipe must still have room,
                // the mixture must contain the item, and every ingredient already placed must
                // belong to that same mixture. With Recipe_Start {3} and mixtures {3, 5}, item 4
                // fits mixture 3 {3, 4}, and item 6 fails mixture 3 but fits mixture 5 {3, 6}.
                if (!Recipe_Start.Contains(itemCheck)) {
                    
                    if(Recipe_Start.Count < mixItems.Count)
                    {
                        if (mixItems.Contains(itemCheck)) {
                            
                            for (int j = 0; j < Recipe_Start.Count; j++) //to check Recipe conatin the item
                            {
                                if (mixItems.Contains(Recipe_Start[j])) {
                                    checking = true;
                                }
                                else {
                                    checking = false;
                                    break;
                                }
                            }
                            if (checking) {
                                return checking;
                            }
                        }
                    }
                }
            }
        }
        // Reached only when no mixture fits, so the result is false here.
        currentMixture.Clear();
        return checking;
    }
    /// <summary>
    /// For a nonzero RecipeID, looks from the top of the stack down for any held item that belongs
    /// to one of MixtureItems; this method only ever sets itemCanDropable to true and records
    /// RecipeID, so a miss leaves both fields as they were.
    /// </summary>
    public void pickAndDropItems(int RecipeID, List<int> DroppedList, List<int> MixtureItems) {
        if (RecipeID != 0) {
            // Clears the caller's list, so the test below runs against an empty recipe and only
            // asks whether the item belongs to some mixture.
            DroppedList.Clear();
            print("droppedlistSize" + DroppedList.Count);
            for (int i = ItemsStackSizeCount(); i > 0; i--) //to take item from last for drop
            {
                if (CheckItem_Dropable(ItemInStackArray[i - 1], DroppedList, MixtureItems)) {

                    print("item is part of mixture");
                    itemCanDropable = true;
                    cookedItemInMachine = RecipeID;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Same top-down scan as pickAndDropItems, but against the ingredients already in DroppedList
    /// and without a RecipeID gate; a hit only sets checking_Start_for_drop to true.
    /// </summary>
    public void CheckBeforePicking(int RecipeID, List<int> DroppedList, List<int> MixtureItems) {
        for (int i = ItemsStackSizeCount(); i > 0; i--) //to take item from last for drop
          {
            if (CheckItem_Dropable(ItemInStackArray[i - 1], DroppedList, MixtureItems)) {

                print("item is part of mixture");
                checking_Start_for_drop = true;
                break;
            }
        }
    }
    public   bool itemCanDropable = false;
    public bool checking_Start_for_drop = false;
    public int cookedItemInMachine = 0;
    /// <summary>
    /// stack_index must be below the held count. When the item fits the recipe, it is recorded in
    /// itemInHand1 and removed; the else branch removes the last item, which is the item at
    /// stack_index whenever it is not the bottom of a two-item stack.
    /// </summary>
    public void DroppingItems(int stack_index, List<int> RecipeItems, List<int> MixtureList) {
        if (CheckItem_Dropable(ItemInStackArray[stack_index], RecipeItems, MixtureList)) {
            // Dropping the bottom of two items needs the sprite shift that
            // ReplaceTwoAndRemoveFirstItem does.
            if (ItemInStackArray.Count == 2 && stack_index == 0) {
                itemInHand1 = ItemInStackArray[0];
                ItemInStackBool[stack_index] = false;
                ReplaceTwoAndRemoveFirstItem();
            }
            else {
                itemInHand1 = ItemInStackArray[stack_index];
                ItemInStackBool[stack_index] = false;
                RemoveLastItemFromStack();
            }
        }
    }
    /// <summary>
    /// Requires exactly two held items: draws item 1 in child 0 as raw or cooked by its flag, hides
    /// child 1, then removes list index 0 so the former top becomes the bottom.
    /// </summary>
    void ReplaceTwoAndRemoveFirstItem() {
        if (ItemInStackBool[1] == false) {
            transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = RawItemSprites[Raw_Item_Sprites(ItemInStackArray[1]) - 1];
        }
        else {
            transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = CookedItemSprites[Cooked_Item_Sprite(ItemInStackArray[1]) - 1];
        }
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(true);
        ItemInStackArray.RemoveAt(0);
        ItemInStackBool.RemoveAt(0);
        _playerAnimation.IdleAnimationActive();
    }

    /// <summary>
    /// Requires at least one held item; hides the top child before shrinking both lists, then
    /// reports the new count.
    /// </summary>
    void RemoveLastItemFromStack() {
        transform.GetChild(ItemInStackArray.Count - 1).gameObject.SetActive(false);
        ItemInStackArray.RemoveAt(ItemInStackArray.Count - 1);
        ItemInStackBool.RemoveAt(ItemInStackBool.Count - 1);
        _playerAnimation.IdleAnimationActive();
        _playerMove.ChangeItemsPositionIdle(ItemInStackArray.Count);
    }


    /// <summary>
    /// Maps a machine and its ingredient list to the output item ID, or 0 when nothing matches.
    /// Contains makes order irrelevant, so machine 4 with {6, 3} gives 50, and machine 1 with {1}
    /// gives 46, which Cooked_Item_Sprite maps to 1 and ResetRecipesCustomer maps to order 1.
    /// </summary>
    public int ReturnRecipeID(int MachineID, List<int> RecipeItems) {
        if (RecipeItems.Count == 3) {
            if (MachineID == 5) {
                // Only two ingredients are tested, so any third ingredient is accepted with 23 and
                // 24.
                if (RecipeItems.Contains(23) && RecipeItems.Contains(24)) {
                    return 20;
                }
                if (RecipeItems.Contains(1) && RecipeItems.Contains(3) && RecipeItems.Contains(6)) {
                    return 53;
                }
                if (RecipeItems.Contains(1) && RecipeItems.Contains(11) && RecipeItems.Contains(12)) {
                    return 66;
                }
            }
            else if (MachineID == 6) {
                if (RecipeItems.Contains(4) && RecipeItems.Contains(8) && RecipeItems.Contains(55)) {
                    return 56;
                }
                if (RecipeItems.Contains(8) && RecipeItems.Contains(49) && RecipeItems.Contains(55)) {
                    return 62;
                }
                if (RecipeItems.Contains(4) && RecipeItems.Contains(46) && RecipeItems.Contains(10)) {
                    return 64;
                }
            }
            else if (MachineID == 7) {
                if (RecipeItems.Contains(1) && RecipeItems.Contains(9) && RecipeItems.Contains(57)) {
                    return 58;
                }
                if (RecipeItems.Contains(1) && RecipeItems.Contains(7) && RecipeItems.Contains(57)) {
                    return 60;
                }
                // Tested after the two full recipes, so any other three-item list on machine 7
                // that holds 9 gives 15.
                if (RecipeItems.Contains(9)) {
                    return 15;
                }
            }
            else if (MachineID == 3) {
                if (RecipeItems.Contains(13) && RecipeItems.Contains(14) && RecipeItems.Contains(15)) {
                    return 70;
                }
            }
        }
        else if (RecipeItems.Count == 2) {
            if (MachineID == 3) {
                if (RecipeItems.Contains(3) && RecipeItems.Contains(4)) {
                    return 48;
                }
            }
            else if (MachineID == 4) {
                if (RecipeItems.Contains(3) && RecipeItems.Contains(6)) {
                    return 50;
                }
            }
            else if (MachineID == 5) {
                if (RecipeItems.Contains(1) && RecipeItems.Contains(17)) {
                    return 74;
                }
            }
            else if (MachineID == 7) {
                if (RecipeItems.Contains(66) && RecipeItems.Contains(13)) {
                    return 68;
                }
            }
            else if (MachineID == 6) {
                if (RecipeItems.Contains(34) && RecipeItems.Contains(22)) {
                    return 27;
                }
                if (RecipeItems.Contains(65) && RecipeItems.Contains(72)) {
                    return 73;
                }
            }
        }
        else if (RecipeItems.Count == 1) {
            if (MachineID == 1) {
                if (RecipeItems[0] == 1) {
                    return 46;
                }
                if (RecipeItems[0] == 5) {
                    return 49;
                }
                if (RecipeItems[0] == 51) {
                    return 52;
                }
                if (RecipeItems[0] == 53) {
                    return 54;
                }
                if (RecipeItems[0] == 7) {
                    return 55;
                }
                if (RecipeItems[0] == 58) {
                    return 59;
                }
                if (RecipeItems[0] == 16) {
                    return 71;
                }
                if (RecipeItems[0] == 28) {
                    return 29;
                }
                if (RecipeItems[0] == 74) {
                    return 75;
                }
            }
            else if (MachineID == 2) {
                if (RecipeItems[0] == 2) {
                    return 47;
                }
                if (RecipeItems[0] == 60) {
                    return 61;
                }
            }
            else if (MachineID == 3) {
                if (RecipeItems[0] == 2) {
                    return 51;
                }
                if (RecipeItems[0] == 6) {
                    return 57;
                }
            }
            else if (MachineID == 4) {
                if (RecipeItems[0] == 1) {
                    return 65;
                }
            }
            else if (MachineID == 8) {
                if (RecipeItems[0] == 66) {
                    return 67;
                }
                if (RecipeItems[0] == 68) {
                    return 69;
                }
            }
            else if (MachineID == 9) {
                if (RecipeItems[0] == 10) {
                    return 72;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Removes held raw items equal to Item, checking the top first, then the bottom; a matching
    /// top item and a matching bottom item are both removed.
    /// </summary>
    public void TwoItemsInHand(int Item) {

        if (ItemInStackArray.Count == 2) {
            if (ItemInStackBool[1] == false && ItemInStackArray[1] == Item) {
                transform.GetChild(1).gameObject.SetActive(false);
                ItemInStackArray.RemoveAt(1);
                ItemInStackBool.RemoveAt(1);
                // After the top is removed, the bottom is checked against the same Item, so two
                // equal raw items can be cleared in one call.
                if (ItemInStackBool[0] == false && ItemInStackArray[0] == Item) {
                    _playerAnimation.NoItemAnimationActive();
                    transform.GetChild(0).gameObject.SetActive(false);
                    ItemInStackArray.RemoveAt(0);
                    ItemInStackBool.RemoveAt(0);
                }
            }
            else if (ItemInStackBool[0] == false && ItemInStackArray[0] == Item) {
                // Only the bottom matches here, so the top item is shifted down into slot 0 before
                // removal.
                ReplaceTwoAndRemoveFirstItem();
            }
        }
        else if (ItemInStackArray.Count == 1) {
            if (ItemInStackBool[0] == false && ItemInStackArray[0] == Item) {
                _playerAnimation.NoItemAnimationActive();
                transform.GetChild(ItemInStackArray.Count - 1).gameObject.SetActive(false);
                ItemInStackArray.RemoveAt(ItemInStackArray.Count - 1);
                ItemInStackBool.RemoveAt(ItemInStackBool.Count - 1);

            }
        }

        _playerAnimation.IdleAnimationActive();
        _playerMove.ChangeItemsPositionIdle(ItemInStackArray.Count);
    }

}
