/*
 * Manages saved player profiles as binary ".sav" files in a "Saves" folder under the user's
 * application data path, and keeps global settings (window mode, cursor, volumes, last profile
 * path) in PlayerPrefs. On startup the settings are read and applied and the profile list is built
 * by deserializing every save file, keeping only its path and player name. A profile's full data
 * is loaded on demand by path or by list index, and older two-entry saves are upgraded in memory
 * to three entries. Creating or saving a profile serializes the player's current save data and
 * records its path as the last profile.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;

public class s_SaveData : MonoBehaviour
{
    //количество максимальное типов сохранений
    public static int max = 15;
    //информация об игроке
    public static List<TProfile> profiles = new List<TProfile>();
    //последняя загруженная версия игры
    public static string loadedVersion = string.Empty;
    public static bool fullscreen = true, cursor = false;
    public static float music = 1f, sfx = 1f;
    public static string lastProfile = string.Empty;

    /// <summary>
    /// Rebuilds the in-memory list from scratch, so profiles deleted on disk disappear from it;
    /// files that fail to deserialize are skipped silently because messages are turned off for this
    /// scan.
    /// </summary>
    public static void LoadProfilesList()
    {
        profiles.Clear();

        string dir = GetCrossPlatformAppDataPath() + "/Saves";
        if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);

        DirectoryInfo info = new DirectoryInfo(dir);
        FileInfo[] files = info.GetFiles("*.sav");

        foreach (FileInfo f in files)
        {
            SaveData data = LoadProfileData(f.FullName, false);
            if (data != null)
            {
                profiles.Add(new TProfile(f.FullName, data.playerName));
            }
        }
    }

    /// <summary>
    /// The defaults apply on a first run: fullscreen on, cursor off, music 0.65 and effects 0.9,
    /// replacing the field initializers.
    /// </summary>
    public static void LoadCommonData()
    {
        loadedVersion = PlayerPrefs.GetString("version", string.Empty);
        fullscreen = Convert.ToBoolean(PlayerPrefs.GetInt("fullscreen", 1));
        cursor = Convert.ToBoolean(PlayerPrefs.GetInt("cursor", 0));
        music = PlayerPrefs.GetFloat("music", 0.65f);
        sfx = PlayerPrefs.GetFloat("sfx", 0.9f);
        lastProfile = PlayerPrefs.GetString("lastProfile", string.Empty);
    }

    /// <summary>
    /// The last profile path is left out here because the save and create methods write it to
    /// PlayerPrefs as soon as they run.
    /// </summary>
    public static void SaveCommonData()
    {
        PlayerPrefs.SetString("version", s_Common.version);
        PlayerPrefs.SetInt("fullscreen", Convert.ToInt32(fullscreen));
        PlayerPrefs.SetInt("cursor", Convert.ToInt32(cursor));
        PlayerPrefs.SetFloat("music", music);
        PlayerPrefs.SetFloat("sfx", sfx);
    }

    /// <summary>
    /// Returns null when the file is missing or unreadable; with doCheck set, a message is shown
    /// only if no message is already open.
    /// </summary>
    public static SaveData LoadProfileData(string iFile, bool doCheck)
    {
        SaveData t = null;

        bool doError = false;

        if (File.Exists(iFile))
        {
            BinaryFormatter b = new BinaryFormatter();
            b.Binder = new SaveDataBinder();
            FileStream fs = File.Open(iFile, FileMode.Open);

            try
            {
                t = (SaveData)b.Deserialize(fs);
                // The file name is not trusted from the stored data; it is reset to the path
                // actually read, so later saves overwrite this same file.
                t.fileName = iFile;
            }
            catch (Exception)
            {
                t = null;
                Debug.Log("error loading ''" + iFile + "''");

                doError = true;

                if (s_Message.instance == null && doCheck) s_Message.Show(TMessageName.BadProfile);
            }

            fs.Close();
        }
        else
        {
            if (s_Message.instance == null && doCheck) s_Message.Show(TMessageName.ProfileNotFound);
        }

        //update to last save format (v2.0)
        if (t != null)
        {
            // Saves written before location tracking existed carry null here, so the first two
            // entries get an all-false array of the current location count.
            if (t.data[0].locationsCompleted == null) t.data[0].locationsCompleted = new bool[s_Player.locationsCount];
            if (t.data[1].locationsCompleted == null) t.data[1].locationsCompleted = new bool[s_Player.locationsCount];

            if (t.data.Length == 2)
            {
                //ситуация: у игрока сохранение в более старой версии, когда нормальный/хардкор был в двух версиях, а не в трёх
                //нам нужно увеличить дату сохранений до трёх элементов (до настоящей версии игры), иначе в игрок будет загружена матрица три на два - ошибка

                Array.Resize(ref t.data, 3);
                // The added third entry starts like a fresh game: 100 money, 3 mana, and zeroed
                // arrays sized to the current level, location, bonus and upgrade counts.
                t.data[2].money = 100;
                t.data[2].mana = 3;
                t.data[2].levels = new int[s_Player.levelsCount];
                t.data[2].completed = new bool[s_Player.levelsCount];
                //о матрице "группы" сразу же заботимся
                t.data[2].matchedCards = new TMatchedGroups[s_Player.levelsCount];
                t.data[2].buildings = new TCompletedBuildings[s_Player.locationsCount];
                t.data[2].bonuses = new float[s_Player.bonusesCount];
                t.data[2].upgrades = new int[s_Player.upgradesCount];
                t.data[2].wildCards = new List<int>();

                for (int i = 0; i < s_Player.levelsCount; i++)
                {
                    t.data[2].levels[i] = 0;
                    t.data[2].completed[i] = false;
                    t.data[2].matchedCards[i].groups = null;
                }

                for (int i = 0; i < s_Player.locationsCount; i++)
                {
                    t.data[2].buildings[i].completed = new int[3];
                }

                for (int i = 0; i < s_Player.bonusesCount; i++)
                {
                    t.data[2].bonuses[i] = 0f;
                }

                for (int i = 0; i < s_Player.upgradesCount; i++)
                {
                    t.data[2].upgrades[i] = 0;
                }

                t.data[2].wildCards.Clear();

                t.data[2].scroll = 0f;
                t.data[2].lastLevel = 0;
                t.data[2].cardsUnlocked = 0;
                t.data[2].cardsUnblocked = 0;
                t.data[2].coinsCollected = 0;
                t.data[2].cardsCollected = 0;
                t.data[2].combo5count = 0;
                t.data[2].locationsCompleted = new bool[s_Player.locationsCount];
                for (int i = 0; i < s_Player.locationsCount; i++)
                {
                    t.data[2].locationsCompleted[i] = false;
                }
            }
        }

        //each save data keep not wildCards
        if (t != null && t.data[0].wildCards == null)
        {
            t.data[0].wildCards = new List<int>();
        }

        return t;
    }

    /// <summary>
    /// Index form for menu selections: it uses the cached list's path and turns messages on; a
    /// negative index such as -1 returns null without touching the disk.
    /// </summary>
    public static SaveData LoadProfileData(int iIndex)
    {
        if (iIndex >= 0)
        {
            return LoadProfileData(profiles[iIndex].file, true);
        }

        return null;
    }

    public static void SaveCurrentProfile()
    {
        string dir = GetCrossPlatformAppDataPath() + "/Saves";
        if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);

        // An empty file name marks a profile that has not been written yet, so a new unique path
        // is generated for it.
        string path = s_Player.saveData.fileName;

        //если профиля не был загружен (далее: в настройках был выбран кнопкой "новый профиль"), то путь получаем с этим же именем, только с приставкой из даты текущей в игре (путь = директория + имя)
        if (path == string.Empty)
        {
            // "h" is a 12-hour value with no AM/PM marker, so two stamps can match; UpdatePath's
            // numeric suffix keeps the file names apart.
            string name = System.DateTime.Now.ToString("yyyy_MM_dd_h_mm_ss");
            string format = dir + "/{0}_{1}.sav"; //{0} = имя
            path = UpdatePath(format, name);
        }

        BinaryFormatter bf = new BinaryFormatter();
        FileStream fs = File.Open(path, FileMode.Create);

        lastProfile = path;
        PlayerPrefs.SetString("lastProfile", lastProfile);

        bf.Serialize(fs, s_Player.saveData);
        fs.Close();
    }

    /// <summary>
    /// Trace with "&lt;stamp&gt;_0" and "&lt;stamp&gt;_1" already taken: _0 exists, the loop
    /// rebuilds _0 and k becomes 1; _0 still exists, so it builds _1 and k becomes 2; _1 exists, so
    /// it builds _2; _2 is free and is returned.
    /// </summary>
    private static string UpdatePath(string iPath, string iName) //номер = значение инкрементируемое, пока файл не будет свободен
    {
        int k = 0;
        string t_newPath = string.Format(iPath, iName, k);

        while (File.Exists(t_newPath))
        {
            t_newPath = string.Format(iPath, iName, k);
            k++;
        }

        return t_newPath;
    }

    public static void CreateNewProfile(string iName)
    {
        string dir = GetCrossPlatformAppDataPath() + "/Saves";
        if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);

        string name = System.DateTime.Now.ToString("yyyy_MM_dd_h_mm_ss");
        string format = dir + "/{0}_{1}.sav"; //name + номер
        string path = UpdatePath(format, name);

        BinaryFormatter bf = new BinaryFormatter();
        FileStream fs = File.Open(path, FileMode.Create);

        // The path is generated first so the new player's save data can carry it as its file name
        // before being serialized.
        s_Player.New(iName, path);

        lastProfile = path;
        PlayerPrefs.SetString("lastProfile", lastProfile);

        bf.Serialize(fs, s_Player.saveData);
        fs.Close();
    }

    public static void DeleteFile(string iPath)
    {
        if (File.Exists(iPath))
        {
            File.Delete(iPath);
        }
    }

    /// <summary>
    /// With max at 15, a list of 15 profiles refuses a new one.
    /// </summary>
    public static bool CanCreateOneMoreProfile()
    {
        if (profiles.Count >= max) return false;

        return true;
    }

    /// <summary>
    /// Appends the first free number to the base name: if the base name and base + " 1" are taken,
    /// the result is base + " 2".
    /// </summary>
    public static string GetDefaultPlayerName()
    {
        int i = 0;
        string t_name = s_TextData.player;
        string r = t_name;

        while (SearchInProfileList(r))
        {
            i++;
            r = t_name + ' ' + i;
        }

        return r;
    }

    /// <summary>
    /// Matching is exact and case-sensitive against the cached list, not against the files on disk.
    /// </summary>
    public static bool SearchInProfileList(string value)
    {
        int k = profiles.Count;
        for (int i = 0; i < k; i++)
        {
            if (profiles[i].name == value)
            {
                return true;
            }
        }

        return false;
    }

    public static string GetCrossPlatformAppDataPath()
    {
        return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + s_Const.appDataDir;
    }

    /// <summary>
    /// Runs once when the game starts, so settings are applied before any menu reads them;
    /// preferences load first so the fullscreen and cursor calls use the stored values.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void OnRuntimeMethodLoad()
    {
        LoadCommonData();
        s_Common.SaveDesktopResolution();
        s_Common.ChangeFullScreen(fullscreen);
        s_Common.ChangeCursor(cursor);
        LoadProfilesList();
    }
}
