/*
 * Sizes the screen at startup, applies the saved fullscreen choice and records shader support. It
 * then opens the splash screen or, through the loading scene, the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class s_ChangeResolution : MonoBehaviour
{
    void Awake()
    {
        if (Display.displays.Length > 1)
        {
            int width = Display.displays[0].systemWidth;
            int height = Display.displays[0].systemHeight;
            Screen.SetResolution(width, height, true);
            Display.displays[0].SetParams(width, height, 0, 0);
        }
        int wid = Screen.width;
        int hei = Screen.height;
        // Caps the width at 1920 and keeps the aspect ratio: 3840x2160 gives a scale of 0.5 and so
        // 1920x1080, while narrower screens keep their size.
        float scale = 1920f / wid;
        if (scale < 1)
        {
            Screen.SetResolution((int)(wid * scale), (int)(hei * scale), true);
        }
        s_Common.ChangeFullScreen(s_SaveData.fullscreen);
        s_Common.shaderModel = SystemInfo.graphicsShaderLevel;
        if (s_Common.shaderModel <= 20)
        {
            s_Common.lowQuality = true;
        }
        if (s_Common.showSplashScreen)
        {
            SceneManager.LoadScene("SplashScreen");
        }
        else {
            s_Loading.ChangeScene("MainMenu");
        }
    }
}
