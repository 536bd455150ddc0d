/*
 * Decides which machine unlock and machine upgrade popups to show at level start and lays them out
 * in a row. Start loads the saved unlock and upgrade arrays, or saves the defaults on first run.
 * MachineShowPopup then counts the leading run of unlocked levels. After a short delay, that count
 * picks the level's recipe list. LevelStartPopups maps each recipe to a machine, activates popups
 * for locked machines and pending upgrades, collects them in machineOn and spaces them 180 units
 * apart. The two disable methods hide a popup using the same index offsets that were used to show
 * it.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class MachineShow : MonoBehaviour
{
    /// <summary>
    /// Recipe ids for the current level, filled from ReturnLevelRecipeArray once the delay in
    /// MachinesUnlock has passed.
    /// </summary>
    public int[] LevelrecipesArray;
    public GameObject[] UnlockMachines;
    public GameObject[] UpgradeMachines;
    /// <summary>
    /// Shared by every instance and indexed by machine number minus 1; an entry of 1 means that
    /// machine is unlocked, and machine 1 starts unlocked. After the first run it is replaced by
    /// the saved array.
    /// </summary>
    public static int[] MachinesUnlockArray = { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
    /// <summary>
    /// Indexed by machine number minus 1; an entry of 0 means that machine's upgrade is still
    /// pending. Starts all zero.
    /// </summary>
    public static int[] MachinesUpgradeArray = new int[10];
    /// <summary>
    /// Machine numbers whose popups show this level, in layout order; Contains checks keep the
    /// entries unique.
    /// </summary>
    public List<int> machineOn;
    /// <summary>
    /// Number of consecutive unlocked levels starting from level 1, set by MachineShowPopup; it
    /// selects both the recipe list and the upgrade popup.
    /// </summary>
    int totalLevelsUnlock = 0;
    /// <summary>
    /// Recipe ids used on level N; ReturnLevelRecipeArray picks recipes_levelN when N levels are
    /// unlocked.
    /// </summary>
    public int[] recipes_level1 = { 1 };
    public int[] recipes_level2 = { 1, 2 };
    public int[] recipes_level3 = { 1, 2, 3 };
    public int[] recipes_level4 = { 2, 3, 4 };
    public int[] recipes_level5 = { 1, 2, 5 };
    public int[] recipes_level6 = { 1, 4, 6 };
    public int[] recipes_level7 = { 1, 2, 5, 6, 7 };
    public int[] recipes_level8 = { 1, 2, 3, 5 };
    public int[] recipes_level9 = { 1, 2, 3, 4, 6, 7, 8 };
    public int[] recipes_level10 = { 1, 3, 4, 5, 7, 8, 9 };
    public int[] recipes_level11 = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 12 };
    public int[] recipes_level12 = { 10 };

    public int[] recipes_level13 = { 4, 11, 2, 1, 8, 6, 3, 10, 9, 7, 5 };
    public int[] recipes_level14 = { 4, 11, 2, 1, 12, 8, 6, 3, 10, 9, 7, 5 };
    public int[] recipes_level15 = { 1, 13, 14 };
    public int[] recipes_level16 = { 16, 21, 22, 23, 13, 14 };
    public int[] recipes_level17 = { 16, 21, 22, 23, 13, 17, 18, 14 };
    public int[] recipes_level18 = { 16, 21, 22, 23, 13, 17, 18, 14, 19 };
    public int[] recipes_level19 = { 16, 21, 22, 23, 15, 13, 17, 18, 14, 19 };
    public int[] recipes_level20 = { 15, 21, 22, 23, 20, 1, 13, 17, 18, 14 };
    void Start()
    {
        print("Machine  -=====================  show       " + name);



        // The flag is 0 only before the arrays have ever been saved. So the first run stores the
        // defaults, and later runs load the saved values back into the static arrays.
        if (PlayerPrefs.GetInt("MachineArraySet") == 0)
        {
            PlayerPrefs.SetInt("MachineArraySet", 1);
            PlayerPrefsX.SetIntArray("Machines", MachinesUnlockArray);
            PlayerPrefsX.SetIntArray("MachinesUpgraded", MachinesUpgradeArray);

        }
        else
        {
            MachinesUnlockArray = PlayerPrefsX.GetIntArray("Machines");
            MachinesUpgradeArray = PlayerPrefsX.GetIntArray("MachinesUpgraded");

        }
        // Must run before the coroutine, because machinesUnlockShow reads totalLevelsUnlock to
        // pick the recipe list.
        MachineShowPopup();
        StartCoroutine(MachinesUnlock());
    }

    IEnumerator MachinesUnlock()
    {
        // Waits 0.3 s, and LevelStartPopups adds another 0.4 s, so the popups appear about 0.7 s
        // after Start.
        yield return new WaitForSeconds(0.3f);
        print("Total Levels Unlock  ==  " + totalLevelsUnlock);
        machinesUnlockShow();

    }
    void machinesUnlockShow()
    {
        LevelrecipesArray = ReturnLevelRecipeArray();

        StartCoroutine(LevelStartPopups());
    }
    /// <summary>
    /// Maps a recipe id to the machine that makes it, e.g. recipe 4 to machine 1 and recipe 13 to
    /// machine 4. Ids outside 1 to 20 come back unchanged, so recipes 21, 22 and 23 yield 21, 22
    /// and 23 and fail the &lt;= 20 check in LevelStartPopups.
    /// </summary>
    int recipeMachineNum(int recipe_num)
    {
        if (recipe_num == 1)
        {
            return 1;
        }
        if (recipe_num == 2)
        {
            return 2;
        }
        if (recipe_num == 3)
        {
            return 3;
        }
        if (recipe_num == 4)
        {
            return 1;
        }
        if (recipe_num == 5)
        {
            return 4;
        }
        if (recipe_num == 6)
        {
            return 3;
        }
        if (recipe_num == 7)
        {
            return 5;
        }
        if (recipe_num == 8)
        {
            return 6;
        }
        if (recipe_num == 9)
        {
            return 7;
        }
        if (recipe_num == 10)
        {
            return 7;
        }
        if (recipe_num == 11)
        {
            return 6;
        }
        if (recipe_num == 12)
        {
            return 6;
        }
        if (recipe_num == 13)
        {
            return 4;
        }
        if (recipe_num == 14)
        {
            return 8;
        }
        if (recipe_num == 15)
        {
            return 8;
        }
        if (recipe_num == 16)
        {
            return 3;
        }
        if (recipe_num == 17)
        {
            return 1;
        }
        if (recipe_num == 18)
        {
            return 9;
        }
        if (recipe_num == 19)
        {
            return 9;
        }
        if (recipe_num == 20)
        {
            return 5;
        }
        return recipe_num;
    }
    IEnumerator LevelStartPopups()
    {
        yield return new WaitForSeconds(0.4f);
        // Each recipe whose machine is still locked in MachinesUnlockArray shows that machine's
        // unlock popup. UnlockMachines has no slot for machine 1, so machine n uses index n-2,
        // e.g. machine 3 uses index 1.
        for (int i = 0; i < LevelrecipesArray.Length; i++)
        {
            int machineNum = recipeMachineNum(LevelrecipesArray[i]);
            if (machineNum <= 20)
            {
                if (MachinesUnlockArray[machineNum - 1] == 0)
                {
                    UnlockMachines[machineNum - 2].SetActive(true);
                    if (!machineOn.Contains(machineNum))
                    {
                        machineOn.Add(machineNum);

                    }

                }
                // Runs once per recipe, but its result depends only on totalLevelsUnlock, so
                // repeated calls show and place the same upgrade popup again.
                UpgradeMachinesActive();

            }

        }


        // Each block shows an upgrade popup when its PlayerPrefs flag is 1 and the matching
        // MachinesUpgradeArray entry is 0. If the machine is already in machineOn, for example
        // from an unlock popup, its upgrade popup is not activated.
        if (PlayerPrefs.GetInt("UpgradeFryPan") == 1 && MachinesUpgradeArray[0] == 0)
        {
            if (!machineOn.Contains(1))
            {
                machineOn.Add(1);

                UpgradeMachines[0].SetActive(true);
            }
        }
        if (PlayerPrefs.GetInt("UpgradeOven") == 1 && MachinesUpgradeArray[1] == 0)
        {
            if (!machineOn.Contains(2))
            {
                machineOn.Add(2);

                UpgradeMachines[1].SetActive(true);
            }
        }
        if (PlayerPrefs.GetInt("UpgradeChoppingBoard") == 1 && MachinesUpgradeArray[2] == 0)
        {
            if (!machineOn.Contains(3))
            {
                machineOn.Add(3);

                UpgradeMachines[2].SetActive(true);
            }
        }
        if (PlayerPrefs.GetInt("UpgradePot") == 1 && MachinesUpgradeArray[3] == 0)
        {
            if (!machineOn.Contains(4))
            {
                machineOn.Add(4);

                UpgradeMachines[3].SetActive(true);
            }
        }
        if (PlayerPrefs.GetInt("UpgradeMixer") == 1 && MachinesUpgradeArray[4] == 0)
        {
            if (!machineOn.Contains(5))
            {
                machineOn.Add(5);

                UpgradeMachines[4].SetActive(true);
            }
        }
        if (PlayerPrefs.GetInt("UpgradeWorkingBoard") == 1 && MachinesUpgradeArray[5] == 0)
        {
            if (!machineOn.Contains(6))
            {
                machineOn.Add(6);

                UpgradeMachines[5].SetActive(true);
            }


        }
        if (PlayerPrefs.GetInt("UpgradeBowl") == 1 && MachinesUpgradeArray[6] == 0)
        {
            if (!machineOn.Contains(7))
            {
                machineOn.Add(7);

                UpgradeMachines[6].SetActive(true);
            }
        }


        // Orders by the first character of each number's decimal text, so single-digit machine
        // numbers sort numerically, e.g. 5, 2, 7 becomes 2, 5, 7.
        machineOn.Sort((a, b) => a.ToString()[0].CompareTo(b.ToString()[0]));

        // Lays popups left to right at x = -230 + i*180, e.g. the third entry (i = 2) lands at
        // 130. A machine that is still locked places its unlock popup; otherwise its upgrade popup
        // at index machine-1 is placed.
        for (int i = 0; i < machineOn.Count; i++)
        {
            print("Result" + i);

            if (MachinesUnlockArray[machineOn[i] - 1] == 0)
            {
                UnlockMachines[machineOn[i] - 2].transform.localPosition = new Vector3(-230 + (i * 180), 4, 0);
            }
            else
            {
                UpgradeMachines[machineOn[i] - 1].transform.localPosition = new Vector3(-230 + (i * 180), 4, 0);

            }
        }
    }
    /// <summary>
    /// Shows one upgrade popup, at the leftmost slot x = -230, when the unlocked-level count is 4,
    /// 6, 8, 11, 13, 16 or 19, for machines 1 to 7 in that order, skipping any already upgraded.
    /// Other counts show nothing. These popups are not added to machineOn.
    /// </summary>
    void UpgradeMachinesActive()
    {
        if (totalLevelsUnlock == 4)
        {
            if (MachinesUpgradeArray[0] == 0)
            {
                UpgradeMachines[0].SetActive(true);
                UpgradeMachines[0].transform.localPosition = new Vector3(-230f, 4, 0);

            }
        }
        else if (totalLevelsUnlock == 6)
        {
            if (MachinesUpgradeArray[1] == 0)
            {
                UpgradeMachines[1].SetActive(true);
                UpgradeMachines[1].transform.localPosition = new Vector3(-230f, 4, 0);

            }
        }
        else if (totalLevelsUnlock == 8)
        {
            if (MachinesUpgradeArray[2] == 0)
            {
                UpgradeMachines[2].SetActive(true);
                UpgradeMachines[2].transform.localPosition = new Vector3(-230f, 4, 0);

            }
        }
        else if (totalLevelsUnlock == 11)
        {
            if (MachinesUpgradeArray[3] == 0)
            {
                UpgradeMachines[3].SetActive(true);
                UpgradeMachines[3].transform.localPosition = new Vector3(-230f, 4, 0);

            }
        }
        else if (totalLevelsUnlock == 13)
        {
            if (MachinesUpgradeArray[4] == 0)
            {
                UpgradeMachines[4].SetActive(true);
                UpgradeMachines[4].transform.localPosition = new Vector3(-230f, 4, 0);

            }
        }
        else if (totalLevelsUnlock == 16)
        {
            if (MachinesUpgradeArray[5] == 0)
            {
                UpgradeMachines[5].SetActive(true);
                UpgradeMachines[5].transform.localPosition = new Vector3(-230f, 4, 0);

            }
        }
        else if (totalLevelsUnlock == 19)
        {
            if (MachinesUpgradeArray[6] == 0)
            {
                UpgradeMachines[6].SetActive(true);
                UpgradeMachines[6].transform.localPosition = new Vector3(-230f, 4, 0);

            }
        }
    }
    /// <summary>
    /// Uses the same machine-2 offset the unlock popups were shown with, so callers pass the
    /// machine number, not an array index.
    /// </summary>
    public void unlockMachineDisable(int machine)
    {
        UnlockMachines[machine - 2].SetActive(false);
    }
    /// <summary>
    /// Upgrade popups use machine-1, e.g. machine 1 is UpgradeMachines[0].
    /// </summary>
    public void upgradeMachineDisable(int machine)
    {
        UpgradeMachines[machine - 1].SetActive(false);
    }
    /// <summary>
    /// Returns recipes_levelN for N = totalLevelsUnlock; any count outside 1 to 20, including 0,
    /// yields null.
    /// </summary>
    public int[] ReturnLevelRecipeArray()
    {
        if (totalLevelsUnlock == 1)
        {
            return recipes_level1;
        }
        if (totalLevelsUnlock == 2)
        {
            return recipes_level2;
        }
        if (totalLevelsUnlock == 3)
        {
            return recipes_level3;
        }
        if (totalLevelsUnlock == 4)
        {
            return recipes_level4;
        }
        if (totalLevelsUnlock == 5)
        {
            return recipes_level5;
        }
        if (totalLevelsUnlock == 6)
        {
            return recipes_level6;
        }
        if (totalLevelsUnlock == 7)
        {
            return recipes_level7;
        }
        if (totalLevelsUnlock == 8)
        {
            return recipes_level8;
        }
        if (totalLevelsUnlock == 9)
        {
            return recipes_level9;
        }
        if (totalLevelsUnlock == 10)
        {
            return recipes_level10;
        }
        if (totalLevelsUnlock == 11)
        {
            return recipes_level11;
        }
        if (totalLevelsUnlock == 12)
        {
            return recipes_level12;
        }
        if (totalLevelsUnlock == 13)
        {
            return recipes_level13;
        }
        if (totalLevelsUnlock == 14)
        {
            return recipes_level14;
        }

        if (totalLevelsUnlock == 15)
        {
            return recipes_level15;
        }
        if (totalLevelsUnlock == 16)
        {
            return recipes_level16;
        }
        if (totalLevelsUnlock == 17)
        {
            return recipes_level17;
        }
        if (totalLevelsUnlock == 18)
        {
            return recipes_level18;
        }
        if (totalLevelsUnlock == 19)
        {
            return recipes_level19;
        }
        if (totalLevelsUnlock == 20)
        {
            return recipes_level20;
        }
        return null;
    }
    /// <summary>
    /// Counts unlocked levels only up to the first locked one, reading at most 20 entries. With
    /// LevelsArrayUnlock starting 1, 1, 0, 1, the result is 2.
    /// </summary>
    void MachineShowPopup()
    {
        for (int i = 0; i < 20; i++)
        {
            if (selectionscript.LevelsArrayUnlock[i] == 1)
            {
                totalLevelsUnlock = i + 1;

            }
            else
            {
                break;
            }
        }
    }

    void Update()
    {

    }
}
