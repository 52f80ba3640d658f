/*
 * Keeps the current player profile in a static SaveData and offers queries and updates over it.
 * SaveData holds profile-wide fields plus three TDifficultyData slots, one per difficulty. Most
 * helpers act on the slot chosen by saveData.difficulty, and a few take the difficulty as an
 * argument. New builds a fresh profile with starting money and mana. Matched-card and building
 * progress live in nested arrays that InitializeMatchedCardGroup or New must size before their
 * entries are read or written.
 */
using System.Collections.Generic;
using UnityEngine;

public struct TProfile
{
    public string file;
    public string name;

    public TProfile(string iFile, string iName)
    {
        file = iFile;
        name = iName;
    }
}

[System.Serializable]
public class SaveData
{
    public string playerName;
    public string fileName;
    public int difficulty;
    public bool difficultyWasChosen;
    public int maxCombo;
    public bool tutorial = true;
    public bool[] completedDifficulties = new bool[3];
    public int[] awards = new int[10];
    public TDifficultyData[] data = new TDifficultyData[3];

    /// <summary>
    /// Sizes each difficulty slot's arrays from the s_Player counts, but leaves each building's
    /// completed array unset; New allocates it.
    /// </summary>
    public SaveData()
    {
        playerName = string.Empty;
        fileName = string.Empty;
        tutorial = true;
        difficulty = 0;
        difficultyWasChosen = false;
        completedDifficulties = new bool[3];
        awards = new int[10];
        maxCombo = 0;
        for (int i = 0; i < 3; i++)
        {
            data[i].money = 0;
            data[i].mana = 0;
            // C# initializes s_Player's count fields first because they are declared above
            // saveData, whose initializer calls this constructor; moving saveData above them would
            // give zero-length arrays.
            data[i].levels = new int[s_Player.levelsCount];
            data[i].completed = new bool[s_Player.levelsCount];
            data[i].matchedCards = new TMatchedGroups[s_Player.levelsCount];
            data[i].buildings = new TCompletedBuildings[s_Player.locationsCount];
            data[i].bonuses = new float[s_Player.bonusesCount];
            data[i].upgrades = new int[s_Player.upgradesCount];
            data[i].wildCards = new List<int>();
            data[i].scroll = 0f;
            data[i].lastLevel = 0;
            data[i].cardsUnlocked = 0;
            data[i].cardsUnblocked = 0;
            data[i].coinsCollected = 0;
            data[i].cardsCollected = 0;
            data[i].combo5count = 0;
            data[i].locationsCompleted = new bool[s_Player.locationsCount];
        }
    }
}

public class s_Player : MonoBehaviour
{
    /// <summary>
    /// GetLastOpenedLevel falls back to levelsCount - 1, which equals maxLevel in s_Common.
    /// </summary>
    public static int levelsCount = 200;
    public static int locationsCount = 5;
    public static int bonusesCount = 4;
    public static int upgradesCount = 10;
    public static SaveData saveData = new SaveData();
    public static bool exitToCredits = false;
    public static int time = 0;

    /// <summary>
    /// Replaces the whole profile, so anything held from the old saveData is dropped; each
    /// difficulty starts with 100 money and 3 mana.
    /// </summary>
    public static void New(string iName, string iFile)
    {
        exitToCredits = false;
        saveData = new SaveData();
        saveData.playerName = iName;
        saveData.fileName = iFile;
        saveData.tutorial = true;
        for (int i = 0; i < 3; i++)
        {
            saveData.data[i].money = 100;
            saveData.data[i].mana = 3;
            for (int j = 0; j < levelsCount; j++)
            {
                saveData.data[i].levels[j] = 0;
                saveData.data[i].completed[j] = false;
                saveData.data[i].matchedCards[j].groups = null;
            }
            for (int j = 0; j < locationsCount; j++)
            {
                // Each location gets three groups, and each entry counts the completed items in
                // its group.
                saveData.data[i].buildings[j].completed = new int[3];
            }
            for (int j = 0; j < bonusesCount; j++)
            {
                saveData.data[i].bonuses[j] = 0f;
            }
            for (int j = 0; j < upgradesCount; j++)
            {
                saveData.data[i].upgrades[j] = 0;
            }
            saveData.data[i].wildCards.Clear();
            saveData.data[i].scroll = 0f;
            saveData.data[i].lastLevel = 0;
            saveData.data[i].cardsUnlocked = 0;
            saveData.data[i].cardsUnblocked = 0;
            saveData.data[i].coinsCollected = 0;
            saveData.data[i].cardsCollected = 0;
            saveData.data[i].combo5count = 0;
            saveData.data[i].locationsCompleted = new bool[locationsCount];
            for (int j = 0; j < locationsCount; j++)
            {
                saveData.data[i].locationsCompleted[j] = false;
            }
        }
        saveData.difficulty = 0;
        saveData.difficultyWasChosen = false;
        saveData.completedDifficulties = new bool[3];
        saveData.awards = new int[10];
        saveData.maxCombo = 0;
    }

    /// <summary>
    /// Makes sure groups has at least iGroupsCount entries and that group iGroup has at least
    /// iCardsCount flags. A shorter array is replaced, not grown, so its earlier flags are lost: a
    /// groups array of length 2 asked for 3 becomes three empty groups.
    /// </summary>
    public static void InitializeMatchedCardGroup(int iLevel, int iGroupsCount, int iGroup, int iCardsCount)
    {
        // Writes go through the arrays that curData refers to, which saveData shares, so they
        // persist.
        TDifficultyData curData = s_Player.saveData.data[s_Player.saveData.difficulty];
        if (curData.matchedCards[iLevel].groups == null)
        {
            curData.matchedCards[iLevel].groups = new TMatchedCards[iGroupsCount];
        }
        else
        {
            if (curData.matchedCards[iLevel].groups.Length < iGroupsCount)
            {
                curData.matchedCards[iLevel].groups = new TMatchedCards[iGroupsCount];
            }
        }
        if (curData.matchedCards[iLevel].groups[iGroup].cards == null)
        {
            curData.matchedCards[iLevel].groups[iGroup].cards = new bool[iCardsCount];
            for (int c = 0; c < iCardsCount; c++)
            {
                curData.matchedCards[iLevel].groups[iGroup].cards[c] = false;
            }
        }
        else
        {
            if (curData.matchedCards[iLevel].groups[iGroup].cards.Length < iCardsCount)
            {
                curData.matchedCards[iLevel].groups[iGroup].cards = new bool[iCardsCount];
            }
        }
    }

    public static void SaveMatchedCardGroupMaxCompleted(int iLevel, int iGroup, int iIndex)
    {
        TDifficultyData curData = s_Player.saveData.data[s_Player.saveData.difficulty];
        // The group must first be set up by InitializeMatchedCardGroup; otherwise this access
        // throws.
        curData.matchedCards[iLevel].groups[iGroup].cards[iIndex] = true;
    }

    public static bool ThisCardWasMatched(int iLevel, int iGroup, int iIndex)
    {
        TDifficultyData curData = s_Player.saveData.data[s_Player.saveData.difficulty];
        return curData.matchedCards[iLevel].groups[iGroup].cards[iIndex];
    }

    public static void SaveBuildingsGroupMaxCompleted(int iLocation, int iGroup, int iIndex)
    {
        TDifficultyData curData = s_Player.saveData.data[s_Player.saveData.difficulty];
        // Stores the highest index reached plus one and never lowers it: a count of 2 stays 2 for
        // index 0 and becomes 4 for index 3.
        if (curData.buildings[iLocation].completed[iGroup] < iIndex + 1)
        {
            curData.buildings[iLocation].completed[iGroup] = iIndex + 1;
        }
    }

    public static bool ThisBuildingWasCompleted(int iLocation, int iGroup, int iIndex)
    {
        TDifficultyData curData = s_Player.saveData.data[s_Player.saveData.difficulty];
        // Indexes below the stored count are completed: with a count of 2, indexes 0 and 1 give
        // true and index 2 gives false.
        return (curData.buildings[iLocation].completed[iGroup] >= iIndex + 1);
    }

    public static int LocationsCompleted(int iDifficulty)
    {
        int ret = 0;
        TDifficultyData curData = s_Player.saveData.data[iDifficulty];
        int count = curData.locationsCompleted.Length;
        for (int i = 0; i < count; i++)
        {
            if (curData.locationsCompleted[i])
            {
                ret++;
            }
        }
        return ret;
    }

    public static int ThisBuildingUpgradesWereMade(int iLocation)
    {
        int ret = 0;
        TDifficultyData curData = s_Player.saveData.data[s_Player.saveData.difficulty];
        int count = curData.buildings[iLocation].completed.Length;
        for (int i = 0; i < count; i++)
        {
            // Each entry is a count, so the sum is the total number of items completed across the
            // location's groups.
            ret += curData.buildings[iLocation].completed[i];
        }
        return ret;
    }

    public static int BuildingUpgradesWereMadeCommon(int iDifficulty)
    {
        int ret = 0;
        TDifficultyData curData = s_Player.saveData.data[iDifficulty];
        int count = curData.buildings.Length;
        for (int i = 0; i < count; i++)
        {
            int count2 = curData.buildings[i].completed.Length;
            for (int j = 0; j < count2; j++)
            {
                ret += curData.buildings[i].completed[j];
            }
        }
        return ret;
    }

    public static int GetLastOpenedLevel(int iDifficulty)
    {
        for (int i = 0; i < levelsCount; i++)
        {
            // Returns the first level whose stored value is 0 or less; if every level has a
            // positive value it returns the last index, 199.
            if (saveData.data[iDifficulty].levels[i] <= 0)
            {
                return i;
            }
        }
        return levelsCount - 1;
    }

    public static int GetStarsCollected(int iDifficulty)
    {
        int stars = 0;
        for (int i = 0; i < levelsCount; i++)
        {
            // A value v of 2 or more gives min(v - 1, 3) stars, so 1 gives none, 3 gives 2 and 6
            // gives 3.
            if (saveData.data[iDifficulty].levels[i] >= 2)
            {
                int tmp = saveData.data[iDifficulty].levels[i] - 1;
                if (tmp < 0)
                {
                    tmp = 0;
                }
                else
                {
                    if (tmp > 3)
                    {
                        tmp = 3;
                    }
                }
                stars += tmp;
            }
        }
        return stars;
    }

    public static int GetLastOpenedLocation(int iDifficulty)
    {
        int level = GetLastOpenedLevel(iDifficulty);
        // There are forty levels per location: level 85 maps to location 2, or to location 1 if
        // location 1 is not yet completed.
        int ret = level / 40;
        if (ret > 0 && !saveData.data[iDifficulty].locationsCompleted[ret - 1])
        {
            ret--;
        }
        if (ret > 4)
        {
            ret = 4;
        }
        return ret;
    }

    public static float GetUpgradeValue(int iKind)
    {
        // The stored level picks the column of s_Const.upgrades, so it must stay within 0 to 4.
        int curLvl = saveData.data[saveData.difficulty].upgrades[iKind];
        return s_Const.upgrades[iKind, curLvl];
    }

    public static int GetUpgradesCollected(int iDifficulty)
    {
        int cnt = 0;
        int count = saveData.data[iDifficulty].upgrades.Length;
        for (int i = 0; i < count; i++)
        {
            // Sums the upgrade levels across all kinds, rather than counting how many kinds were
            // upgraded.
            cnt += saveData.data[iDifficulty].upgrades[i];
        }
        return cnt;
    }
}
