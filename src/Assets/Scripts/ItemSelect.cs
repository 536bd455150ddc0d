/*
 * Handles clicks on a kitchen object, which acts as an ingredient source, cooking machine,
 * customer or recycle bin depending on its flags. A click either acts at once or, when PlayerMove
 * reports that the target tile needs walking, starts a path, and Update runs the action once the
 * walk completes. On a machine, dropping items from the gameplay manager's hand stack fills
 * DroppingItemsList; a matching recipe starts the animation and the timed progress bar, then shows
 * the cooked item and, if burnable, a burn countdown. Picking returns raw, cooked or burned items
 * through shared GameplayManageScript fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemSelect : MonoBehaviour
{
    GameplayManageScript _gameManage;
    LevelManagerScript _levelManage;
    PlayerMove player_move;
    /// <summary>
    /// Tile the player must reach before this object's action runs; passed to
    /// PlayerMove.ChecktargetTile and FindPath.
    /// </summary>
    public GameObject TargetObject;
    public Sprite SimpleTool;
    public Sprite filledSprite;
    public bool ItemPickAble;
    public bool ItemDropAble;
    public bool CanPickNow;
    public bool CanDropNow;
    /// <summary>
    /// Item id pushed onto the hand stack when this object is an ingredient source with
    /// ItemSelectedIcon set.
    /// </summary>
    public int selectItemNo;
    public bool CookingMachines;
    public bool ItemSelectedIcon;
    public bool cookingStart;
    public bool ItemCookedReady;
    public bool ItemBurned;
    /// <summary>
    /// Recipe currently cooking or cooked in this machine. It is 0 when empty, and the drop phase
    /// only accepts items while it is 0.
    /// </summary>
    public int RecipeItemID;
    public int MachineID;
    bool tomatoItem;
    bool SpinachItem;
    /// <summary>
    /// Item ids placed in this machine, in drop order. Entry k is shown by child k of child 3.
    /// </summary>
    public List<int> DroppingItemsList;
    public List<int> MixtureItems;
    public int CustomerNeedItem;
    /// <summary>
    /// True only while a walk started by this object is in progress. This stops Update from
    /// reacting to walks started by other objects.
    /// </summary>
    bool pathTraverseStart;
    public bool CustomerSelect, RecycleSelect;
    UIButtonsTap _uiButtonScript;
    TutorialSceneScript _tutorialScript;
    MachineControllerSound _machineSound_controller;
    public bool TutorialOn;
    bool PickItemRecent;
    /// <summary>
    /// Handle of the running burn-bar coroutine, kept so CookedItemADD can stop it on pickup.
    /// </summary>
    IEnumerator coroutine;

    /// <summary>
    /// Set when a pick in ItemPickAndDropCheck takes an item back, so the drop phase in the same
    /// call skips once and clears it instead of dropping the item straight back.
    /// </summary>
    bool pickRecent;

    /// <summary>
    /// Set in the one-item-in-hand pick branch to limit the following drop to a single item. It is
    /// reset at the end of every ItemPickAndDropCheck call.
    /// </summary>
    public bool itemAddInOne;
    public bool itemCanBurn;
    /// <summary>
    /// Progress-bar growth per 0.1 s tick. From scale 0, 0.0092 needs 109 ticks, about 10.9 s of
    /// cooking.
    /// </summary>
    public float BarFloatValue = 0.0092f;
    /// <summary>
    /// Burn-bar shrink per 0.5 s tick. From scale 1, 0.02 needs 50 ticks, about 25 s before the
    /// item burns.
    /// </summary>
    public float burnBarIncrease = 0.02f; 
    public Sprite burnItem;



    void Start()
    {
        _gameManage = FindObjectOfType<GameplayManageScript>();
        player_move = FindObjectOfType<PlayerMove>();
        _levelManage = FindObjectOfType<LevelManagerScript>();
        _uiButtonScript = FindObjectOfType<UIButtonsTap>();
        _tutorialScript = FindObjectOfType<TutorialSceneScript>();
        _machineSound_controller = FindObjectOfType<MachineControllerSound>();
    }

    // Update is called once per frame
    void Update()
    {
        // Both flags are cleared first, so the deferred action runs once per completed walk.
        if (player_move.pathTraverseComplete && pathTraverseStart)
        {
            print("Jordannnnnnnnnn bhai");
            player_move.pathTraverseComplete = false;
            pathTraverseStart = false;
            if (CustomerSelect)
            {
                print("Morgannnnnnnnnnn bhai");
                // Serving succeeds only if the manager accepts the needed item. The object then
                // fades over 0.5 s and is destroyed after 1 s. Removing this component stops
                // further clicks, and since Unity defers Destroy, the lines after it still run
                // this frame.
                if (_gameManage.ItemDropToCustomer(CustomerNeedItem))
                {
                    print("Caseyyyyyyyyyy bhai");
                    Destroy(gameObject.GetComponent<ItemSelect>());
                    iTween.FadeTo(gameObject, iTween.Hash("alpha", 0.0f, "time", 0.5, "easeType", "easeInSine"));
                    Destroy(gameObject, 1f);

                    gameObject.GetComponent<CustomerManageScript>().CoinsAndStarsEarned(CustomerNeedItem);
                    _levelManage.CustomerServedCount();
                }
            }
            else if (RecycleSelect)
            {
                _gameManage.recyleItem();
            }
            else
                ItemPickAndDropCheck();
        }
    }

    private void OnMouseDown()
    {
        // Clicks are ignored while the player is walking, though the tutorial part below still
        // runs.
        if (!player_move.isMoving)
        {
            // True means a walk is needed, and the action is deferred to Update; otherwise it runs
            // now with the same branches as Update.
            if (player_move.ChecktargetTile(TargetObject))
            {
                player_move.isMoving = true;
                player_move.FindPath(TargetObject, gameObject);
                pathTraverseStart = player_move.isMoving;
            }
            else
            {
                if (RecycleSelect)
                {
                    _gameManage.recyleItem();
                }
                else if (CustomerSelect)
                {
                    if (_gameManage.ItemDropToCustomer(CustomerNeedItem))
                    {
                        Destroy(gameObject.GetComponent<ItemSelect>());
                        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0.0f, "time", 0.5, "easeType", "easeInSine"));
                        Destroy(gameObject, 1f);

                        gameObject.GetComponent<CustomerManageScript>().CoinsAndStarsEarned(CustomerNeedItem);
                        _levelManage.CustomerServedCount();
                    }
                }
                else
                    ItemPickAndDropCheck();
            }
        }
        // Outside the recycle bin, the tutorial disables this collider and advances the tutorial
        // after 0.5 s, so the same object can't be tapped again during the step.
        if (TutorialOn)
        {
            if (!RecycleSelect)
            { StartCoroutine(TutorialPopupManage()); }
            else
            {
                _tutorialScript.dustbinClick();
            }
        }
    }
    IEnumerator TutorialPopupManage()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        yield return new WaitForSeconds(0.5f);
        _tutorialScript.TutorialTap();

    }
    void PickingCheck()
    {

        _gameManage.pickAndDropItems(RecipeItemID, DroppingItemsList, MixtureItems);


    }

    /// <summary>
    /// Clears the machine after its result is taken. cookedReserved true means the manager already
    /// took the cooked item in pickAndDropItems, so it is not added again. A burned result goes
    /// through burnedItemAdd instead.
    /// </summary>
    void CookedItemADD(bool cookedReserved)
    {
        if (!ItemBurned)
        {
            if (!cookedReserved)
                _gameManage.CookedItemAddInStack(RecipeItemID, MachineID);

            // Machine 9 shows filledSprite while holding a finished item (set in BarAnimation), so
            // it is restored to SimpleTool here.
            if (MachineID == 9)
                gameObject.GetComponent<SpriteRenderer>().sprite = SimpleTool;

            RecipeItemID = 0;
            DroppingItemsList.Clear();
            ItemCookedReady = false;
            transform.GetChild(2).gameObject.SetActive(false);
            // coroutine exists only for burnable machines, so it is stopped only in that case. The
            // burned branch below stops it unconditionally, because ItemBurned is set only by the
            // burn coroutine.
            if (itemCanBurn)
            {
                StopCoroutine(coroutine);
                transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(1).GetChild(0).localScale = new Vector2(1f, 1f);
            }
            // After pickup the machine is empty: picking is off until something is dropped, and
            // dropping is on again.
            CanPickNow = false;
            CanDropNow = true;
        }
        else
        {
            ItemBurned = false;
            RecipeItemID = 0;
            DroppingItemsList.Clear();
            ItemCookedReady = false;
            transform.GetChild(2).gameObject.SetActive(false);
            StopCoroutine(coroutine);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(1).GetChild(0).localScale = new Vector2(1f, 1f);
            CanPickNow = false;
            CanDropNow = true;
            _gameManage.burnedItemAdd();
        }
    }


    /// <summary>
    /// The pick phase runs first and the drop phase second, within one call. pickRecent and
    /// itemAddInOne carry the pick's outcome into the drop.
    /// </summary>
    void ItemPickAndDropCheck()
    {


        if (ItemPickAble && CanPickNow)
        {
            if (CookingMachines)
            {

                if (!cookingStart)
                {
                    // With a cooked result waiting, two items in hand go through the manager's
                    // pickAndDropItems first. Any other hand size adds the result directly.
                    if (ItemCookedReady)
                    {
                        if (_gameManage.ItemsStackSizeCount() == 2)
                        {
                            _gameManage.pickAndDropItems(RecipeItemID, DroppingItemsList, MixtureItems);
                            if (_gameManage.cookedItemInMachine != 0)
                            { CookedItemADD(true); }

                        }
                        else
                            CookedItemADD(false);


                    }
                    else
                    {

                        // Empty hand: take back one raw item. The last slot icon is hidden, slot 0
                        // shows the last entry's sprite, and entry 0 is removed. For example, with
                        // [A, B] the list becomes [B], with B shown in slot 0.
                        if (_gameManage.ItemsStackSizeCount() == 0 && DroppingItemsList.Count > 0)
                        {

                            
                            _gameManage.pickingDroppedItem(DroppingItemsList);
                            transform.GetChild(3).GetChild(DroppingItemsList.Count - 1).gameObject.SetActive(false);
                            print("DroppedList One" + DroppingItemsList[DroppingItemsList.Count - 1]);
                            // ToolItemSprites returns a 1-based sprite number, hence the -1 when
                            // indexing ToolItems.
                            transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = _gameManage.ToolItems[_gameManage.ToolItemSprites(DroppingItemsList[DroppingItemsList.Count - 1]) - 1];
                            DroppingItemsList.RemoveAt(0);
                            pickRecent = true;
                            if (DroppingItemsList.Count == 0)
                            {
                                // Once the machine is emptied, the manager's mixture tracking is
                                // cleared as well.
                                _gameManage.currentMixture.Clear();
                            }
                        }
                        else if (_gameManage.ItemsStackSizeCount() == 1 && DroppingItemsList.Count > 0)
                        {

                            // One item in hand: the manager may set checking_Start_for_drop, which
                            // blocks the pick. pickRecent is not set here, so the drop phase can
                            // still run in this call.
                            _gameManage.CheckBeforePicking(RecipeItemID, DroppingItemsList, MixtureItems);
                            if (!_gameManage.checking_Start_for_drop)
                            {

                                _gameManage.pickingDroppedItem(DroppingItemsList);
                                transform.GetChild(3).GetChild(DroppingItemsList.Count - 1).gameObject.SetActive(false);
                                print("DroppedList One" + DroppingItemsList[DroppingItemsList.Count - 1]);
                                transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = _gameManage.ToolItems[_gameManage.ToolItemSprites(DroppingItemsList[DroppingItemsList.Count - 1]) - 1];
                                DroppingItemsList.RemoveAt(0);

                                // Limits the drop to one item unless few items remain. With a
                                // mixture of 3 and 1 item left, 1 < 1 fails, so itemAddInOne is
                                // true.
                                if (DroppingItemsList.Count < _gameManage.currentMixture.Count - 2)
                                {
                                    Debug.Log("haaaaaan");
                                    itemAddInOne = false;
                                }
                                else
                                {
                                    Debug.Log("naaahiiiiiii");
                                    itemAddInOne = true;
                                }

                                if (DroppingItemsList.Count == 0)
                                {
                                    _gameManage.currentMixture.Clear();
                                }
                            }
                        }
                        else if (_gameManage.ItemsStackSizeCount() == 2 && DroppingItemsList.Count > 0)
                        {
                            // Two items in hand: the manager decides first, and the item is taken
                            // back only if it reports a cooked item in the machine.
                            _gameManage.pickAndDropItems(RecipeItemID, DroppingItemsList, MixtureItems);
                            if (_gameManage.cookedItemInMachine != 0)
                            {
                                _gameManage.pickingDroppedItem(DroppingItemsList);
                                transform.GetChild(3).GetChild(DroppingItemsList.Count - 1).gameObject.SetActive(false);
                                transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = _gameManage.ToolItems[_gameManage.ToolItemSprites(DroppingItemsList[DroppingItemsList.Count - 1]) - 1];
                                DroppingItemsList.RemoveAt(0);
                                pickRecent = true;
                            }
                        }

                    }
                }
            }
            else
            {
                // Non-machine objects act as ingredient sources: selecting one pushes selectItemNo
                // onto the hand stack.
                if (ItemSelectedIcon)
                    _gameManage.ItemsAddInStack(selectItemNo);
            }
        }

        if (ItemDropAble && CanDropNow)
        {

            if (!pickRecent)
            {
                if (!cookingStart)
                {
                    // Drops are accepted only into an idle machine with no recipe. After cooking,
                    // RecipeItemID stays set until pickup, so a ready machine rejects drops even
                    // though CanDropNow is true.
                    if (RecipeItemID == 0)
                    {
                        if (_gameManage.isDropItem())
                        {
                            print("Dropping and size == " + _gameManage.ItemsStackSizeCount());

                            // looper is 1 when itemAddInOne is set, otherwise the hand stack size.
                            // Items are taken from index looper-1 down to 0.
                            int looper;
                            if (itemAddInOne)
                            {
                                looper = 1;
                            }
                            else
                            {
                                looper = _gameManage.ItemsStackSizeCount();
                            }

                            Debug.Log("mmmmmmmm " + looper);
                            for (int i = looper; i > 0; i--)
                            {
                                // The manager moves the item at index i-1 into itemInHand1, which
                                // is 0 when nothing moved. Each moved item is appended, its icon
                                // is shown in the next slot, and itemInHand1 is cleared for the
                                // next pass.
                                _gameManage.DroppingItems(i - 1, DroppingItemsList, MixtureItems);
                                if (_gameManage.itemInHand1 != 0)
                                {
                                    DroppingItemsList.Add(_gameManage.itemInHand1);
                                    CanPickNow = true;
                                    _gameManage.itemInHand1 = 0;
                                    transform.GetChild(3).GetChild(DroppingItemsList.Count - 1).gameObject.GetComponent<SpriteRenderer>().sprite = _gameManage.ToolItems[_gameManage.ToolItemSprites(DroppingItemsList[DroppingItemsList.Count - 1]) - 1];
                                    transform.GetChild(3).GetChild(DroppingItemsList.Count - 1).gameObject.SetActive(true);
                                }
                            }

                            // A non-zero id means the dropped items form a recipe for this
                            // machine, so cooking begins and further drops are blocked until it
                            // ends.
                            RecipeItemID = _gameManage.ReturnRecipeID(MachineID, DroppingItemsList);
                            if (RecipeItemID != 0)
                            {
                                cookingStart = true;
                                CanDropNow = false;
                                ChoppingAnimation();
                                _gameManage.currentMixture.Clear();
                            }

                            // If the manager left a cooked item in the machine from an earlier
                            // swap, it goes to the hand stack, or to the burned path if it had
                            // burned. The manager's swap flags are then reset.
                            if (_gameManage.cookedItemInMachine != 0)
                            {

                                if (!ItemBurned)
                                {
                                    _gameManage.CookedItemAddInStack(_gameManage.cookedItemInMachine, MachineID);
                                }
                                else
                                {
                                    ItemBurned = false;
                                    _gameManage.burnedItemAdd();
                                }

                                _gameManage.cookedItemInMachine = 0;
                                _gameManage.itemCanDropable = false;
                                _gameManage.checking_Start_for_drop = false;
                            }
                        }
                    }
                }
            }
            else
            {
                pickRecent = false;
            }


        }


        itemAddInOne = false;
    }

    IEnumerator ResetPickRecipe()
    {
        yield return new WaitForSeconds(0.1f);
        RecipeItemID = 0;
    }

    void CookingAnimation()
    {
        GetComponent<Animator>().enabled = true;
        transform.GetChild(0).gameObject.SetActive(true);
        StartCoroutine(BarAnimation(transform.GetChild(0).GetChild(0).gameObject));
    }

    /// <summary>
    /// Starts the per-machine visuals for RecipeItemID and the shared progress bar. Unlisted
    /// machine ids get only the sound, the bar and hidden ingredient icons.
    /// </summary>
    void ChoppingAnimation()
    {
        _machineSound_controller.PlayMachineSound(MachineID);

        if (MachineID == 1)
        {
            _gameManage.FireActive(1);
            // On machine 1, recipe 46 and recipes 54, 59 and 75 use animator triggers. Other
            // recipes show children 5 and 6, and recipes 49, 52, 55 and 71 pick panRawItems 0 to 3
            // for child 6.
            if (RecipeItemID == 46)
            {
                GetComponent<Animator>().enabled = true;
                GetComponent<Animator>().SetTrigger("EggFry");

                
            }
            else if (RecipeItemID == 54 || RecipeItemID == 59 || RecipeItemID == 75)
            {
                GetComponent<Animator>().enabled = true;
                GetComponent<Animator>().SetTrigger("MixFry");
            }
            else
            {
                transform.GetChild(5).gameObject.SetActive(true);
                transform.GetChild(6).gameObject.SetActive(true);
                if (RecipeItemID == 49)
                {
                    transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = _gameManage.panRawItems[0];
                }
                else if (RecipeItemID == 52)
                {
                    transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = _gameManage.panRawItems[1];
                }
                else if (RecipeItemID == 55)
                {
                    transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = _gameManage.panRawItems[2];
                }
                else if (RecipeItemID == 71)
                {
                    transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = _gameManage.panRawItems[3];
                }
            }
        }
        else if (MachineID == 2)
        {
            GetComponent<Animator>().enabled = true;
        }
        else if (MachineID == 3)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = filledSprite;
            transform.GetChild(5).GetComponent<Animator>().enabled = true;
            transform.GetChild(6).gameObject.SetActive(true);
        }
        else if (MachineID == 4)
        {
            transform.GetChild(5).gameObject.SetActive(true);
            _gameManage.FireActive(2);
            GetComponent<Animator>().enabled = true;
        }
        else if (MachineID == 5)
        {
            GetComponent<Animator>().enabled = true;
        }
        else if (MachineID == 8)
        {
            GetComponent<Animator>().enabled = true;
        }
        else if (MachineID == 7)
        {
            GetComponent<Animator>().enabled = true;
        }

        else if (MachineID == 9)
        {
            GetComponent<Animator>().enabled = true;
        }

        transform.GetChild(0).gameObject.SetActive(true);

        // Hides one ingredient icon per dropped item while cooking.
        for (int i = 0; i < DroppingItemsList.Count; i++)
        {
            transform.GetChild(3).GetChild(i).gameObject.SetActive(false);
        }
        StartCoroutine(BarAnimation(transform.GetChild(0).GetChild(0).gameObject));
    }

    /// <summary>
    /// Grows the bar every 0.1 s until its x scale reaches 1, then resets it to 0 for the next use.
    /// It shows the cooked sprite and starts the burn bar if allowed, undoes the machine visuals,
    /// and marks the item ready.
    /// </summary>
    IEnumerator BarAnimation(GameObject InnerBar)
    {
        while (InnerBar.transform.localScale.x < 1)
        {
            yield return new WaitForSeconds(0.1f);

            InnerBar.transform.localScale = new Vector2(InnerBar.transform.localScale.x + BarFloatValue, InnerBar.transform.localScale.y);
        }
        transform.GetChild(0).gameObject.SetActive(false);
        InnerBar.transform.localScale = new Vector2(0f, 1f);
        // Cooked_Item_Sprite is 1-based, hence the -1.
        transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = _gameManage.CookedItemSprites[_gameManage.Cooked_Item_Sprite(RecipeItemID) - 1];
        transform.GetChild(2).gameObject.SetActive(true);
        if (itemCanBurn)
        {
            transform.GetChild(1).gameObject.SetActive(true);
            StartCoroutine(BurningAnimation());
        }
        _machineSound_controller.StopMachineSound(MachineID);
        if (MachineID == 1)
        {
            GetComponent<Animator>().enabled = false;
            gameObject.GetComponent<SpriteRenderer>().sprite = SimpleTool;
            transform.GetChild(5).gameObject.SetActive(false);
            transform.GetChild(6).gameObject.SetActive(false);
            _gameManage.FireDeActive(1);
        }
        else if (MachineID == 2)
        {
            GetComponent<Animator>().enabled = false;
            gameObject.GetComponent<SpriteRenderer>().sprite = SimpleTool;
        }
        else if (MachineID == 3)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = SimpleTool;
            transform.GetChild(5).GetComponent<Animator>().enabled = false;
            transform.GetChild(6).gameObject.SetActive(false);
        }
        else if (MachineID == 4)
        {
            _gameManage.FireDeActive(2);
            transform.GetChild(5).gameObject.SetActive(false);
            GetComponent<Animator>().enabled = false;
        }
        else if (MachineID == 5)
        {
            GetComponent<Animator>().enabled = false;
            gameObject.GetComponent<SpriteRenderer>().sprite = SimpleTool;
        }
        else if (MachineID == 7)
        {
            GetComponent<Animator>().enabled = false;
            gameObject.GetComponent<SpriteRenderer>().sprite = SimpleTool;
        }
        else if (MachineID == 8)
        {
            GetComponent<Animator>().enabled = false;
            gameObject.GetComponent<SpriteRenderer>().sprite = SimpleTool;
        }

        else if (MachineID == 9)
        {
            GetComponent<Animator>().enabled = false;
            // Machine 9 switches to filledSprite when done, unlike the others; CookedItemADD
            // restores SimpleTool.
            gameObject.GetComponent<SpriteRenderer>().sprite = filledSprite;
        }

        // Picking is allowed only from this point, and ItemCookedReady sends the next pick to
        // CookedItemADD.
        cookingStart = false;
        CanPickNow = true;
        CanDropNow = true;
        ItemCookedReady = true;
        yield return null;
    }

    IEnumerator BurningAnimation()
    {
        yield return new WaitForSeconds(0f);
        // The coroutine is stored in the field before starting, so CookedItemADD can stop this
        // exact instance.
        coroutine = BurningBarAnimation(transform.GetChild(1).GetChild(0).gameObject);
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// Shrinks the burn bar every 0.5 s until its x scale drops to 0 or below. It then resets it to
    /// 1, swaps the shown result to burnItem, and sets ItemBurned so pickup goes to burnedItemAdd.
    /// </summary>
    IEnumerator BurningBarAnimation(GameObject InnerBar)
    {
        while (InnerBar.transform.localScale.x > 0)
        {
            yield return new WaitForSeconds(0.5f);
            InnerBar.transform.localScale = new Vector2(InnerBar.transform.localScale.x - burnBarIncrease, InnerBar.transform.localScale.y);
        }
        transform.GetChild(1).gameObject.SetActive(false);
        InnerBar.transform.localScale = new Vector2(1f, 1f);
        transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = burnItem;
        transform.GetChild(2).gameObject.SetActive(true);
        ItemBurned = true;
        yield return null;
    }
}
