/*
 * Holds global game state shared across scenes: static flags and settings that other scripts read,
 * a volume mapping from the saved sliders, and window and cursor switching. The component itself
 * is kept alive across scene loads. The first instance to wake becomes instance and, in the
 * editor, loads the common and profile data itself; later copies destroy their game object. s_Fade
 * reaches the fade overlay through instance.sFade, so that instance must exist before any scene
 * change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class s_Common : MonoBehaviour
{
    public static s_Common instance;
    public static string version = "1.1";
    public static string debugLanguage = "ru"; //"" - none; "ru"; "en"
    public static int maxLevel = 199;
    public static bool forceOneInstance = true;
    public static bool editorMode = false;
    public static bool cheats = false;
    public static bool cheatKeys = false;
    public static bool fixedCardsAlways = false;
    public static bool loadSoundDataFromExternalFiles = false;
    public static bool allRangeInputSymbols = false;
    public static bool forceDisplaceShaderOff = false;
    public static bool lowQuality = false;
    public static bool loadLocalizationFromExternalFile = true;
    public static bool showSplashScreen = true;
    public static int shaderModel = 50;
    public static int screen_width = 0; //last desktop screen width
    public static int screen_height = 0; //last desktop screen height
    public static bool inputIsBlocked = false; //use it if you don't want user can do anything
    public static bool isTutorialNow = false;
    public static bool isNewAwardNow = false;
    public s_Fade sFade;
    public AnimationCurve[] curves;

    /// <summary>
    /// s_Loading.ChangeScene calls this on every scene change, so an input block set by a fade
    /// lasts until the next scene change.
    /// </summary>
    public static void ClearFlags()
    {
        inputIsBlocked = false;
        isTutorialNow = false;
    }

    public static float GetMusicVolume()
    {
        // Takes the cube root of the saved level and maps it onto -80..0: 1 gives 0, 0.125 gives
        // 0.5 and so -40, and 0 gives -80.
        float db = (Mathf.Pow(s_SaveData.music, 1f / 3f));
        return -80f + db * 80f;
    }

    public static float GetSfxVolume()
    {
        float db = (Mathf.Pow(s_SaveData.sfx, 1f / 3f));
        return -80f + db * 80f;
    }

    public static void SaveDesktopResolution()
    {
        screen_width = Screen.width;
        screen_height = Screen.height;
    }

    public static void ChangeFullScreen(bool fullscreen)
    {
        int width = Screen.currentResolution.width;
        int height = Screen.currentResolution.height;
        int wid = width;
        int hei = height;
        if (!fullscreen)
        {
            // The windowed size is 80% of the current resolution width at a 16:9 ratio, for
            // example 1920 gives 1536x864.
            wid = (int)(width * 0.8f);
            hei = (int)(wid / 1.7777f);
        }
        Screen.SetResolution(wid, hei, fullscreen);
        if (fullscreen)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        } else {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public static void ChangeCursor(bool value) {
        // Passing true swaps the system cursor for the s_Cursor object and snaps that object to
        // the mouse in world space; false does the reverse.
        Cursor.visible = !value;
        if (s_Cursor.instance != null) {
            s_Cursor.instance.SetVisible(value);
            if (value) { 
                s_Cursor.instance.UpdatePosition(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }
    }

    public static void HideCursor() {
        Cursor.visible = false;
        if (s_Cursor.instance != null) {
            s_Cursor.instance.SetVisible(false);
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            if (Application.isEditor)
            {
                s_SaveData.LoadCommonData();
                s_Player.saveData = s_SaveData.LoadProfileData(s_SaveData.lastProfile, true);
            }
        }
        else
        {
            if (instance != this)
            {
                Destroy(gameObject);
            }
        }
        DontDestroyOnLoad(gameObject);
    }

    [RuntimeInitializeOnLoadMethod]
    static void OnRuntimeMethodLoad()
    {
        // Runs once at startup, so shaderModel and lowQuality are set even in scenes without
        // s_ChangeResolution; a level of 20 or lower counts as low quality.
        shaderModel = SystemInfo.graphicsShaderLevel;
        lowQuality = shaderModel <= 20;
        Debug.Log("Shader model = " + shaderModel);
        editorMode = false;
    }
}
