/*
 * Runs the loading scene. ChangeScene fades the music, clears the input flags, records the target
 * and opens the Loading scene. There this component shows a language-specific logo and the
 * version, then loads the target asynchronously once FinishFadeIn is called. While the load runs,
 * Update first waits out a short delay, then fades in a percentage label whose opacity also grows
 * with progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class s_Loading : MonoBehaviour
{
    public static string newScene = string.Empty;
    public GameObject enLogo;
    public GameObject ruLogo;
    public s_Caption loadingTxt;
    public s_Caption progressTxt;
    public s_Caption versionTxt;
    public GameObject fadeRect;
    /// <summary>
    /// Stays 0 until Start sets it; stage 1 is the delay and stage 2 shows progress.
    /// </summary>
    private int alphaStage = 0;
    private float progressAlpha = 0f;
    private AsyncOperation loadStatus;

    public static void ChangeScene(string iNewScene)
    {
        s_MusicAndAmbience sound = s_MusicAndAmbience.instance;
        if (sound != null)
        {
            sound.FadeOut();
        }
        s_Common.ClearFlags();
        newScene = iNewScene;
        SceneManager.LoadScene("Loading");
    }

    void Start()
    {
        fadeRect.SetActive(true);
        ChooseLogotipLanguage();
        progressAlpha = 0f;
        loadingTxt.text = s_TextData.loading;
        versionTxt.text = s_Common.version;
        alphaStage = 1;
    }

    void Update()
    {
        // This is null until FinishFadeIn starts the load, so nothing animates before then.
        if (loadStatus != null)
        {
            switch (alphaStage)
            {
                case 1:
                    if (progressAlpha < 1f)
                    {
                        // At 0.7 per second this stage lasts about 1.4 s, then resets to 0 for
                        // stage 2; the label is not updated during this stage.
                        progressAlpha += Time.deltaTime * 0.7f;
                        if (progressAlpha > 1f)
                        {
                            progressAlpha = 0f;
                            alphaStage = 2;
                        }
                    }
                    break;
                case 2:
                    if (progressAlpha < 1f)
                    {
                        progressAlpha += Time.deltaTime * 0.5f;
                        if (progressAlpha > 1f)
                        {
                            progressAlpha = 1f;
                        }
                    }
                    // The value is shifted up by 11 and clamped, so a progress of 0.5 shows 61%
                    // and 0.9 or more shows 100%.
                    int progress = (int)(loadStatus.progress * 100f + 11f);
                    if (progress < 0)
                    {
                        progress = 0;
                    }
                    if (progress > 100)
                    {
                        progress = 100;
                    }
                    Color c = progressTxt.color;
                    // Once fully faded in, the alpha runs from 55/255 at 0% to 205/255 at 100%.
                    float alpha = progressAlpha * (55f + progress * 1.5f) / 255f;
                    progressTxt.text = string.Format("{0}%", progress);
                    progressTxt.color = new Color(c.r, c.g, c.b, alpha);
                    progressTxt.ForceMeshUpdate();
                    break;
            }
        }
    }

    public void FinishFadeIn()
    {
        StartCoroutine(Load(newScene));
    }

    void ChooseLogotipLanguage()
    {
        // An empty debugLanguage follows the system language; otherwise only "ru" picks the
        // Russian logo and any other value picks the English one.
        if (s_Common.debugLanguage == string.Empty)
        {
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                enLogo.SetActive(false);
                ruLogo.SetActive(true);
            }
            else {
                enLogo.SetActive(true);
                ruLogo.SetActive(false);
            }
        }
        else {
            if (s_Common.debugLanguage == "ru") {
                enLogo.SetActive(false);
                ruLogo.SetActive(true);
            } else {
                enLogo.SetActive(true);
                ruLogo.SetActive(false);
            }
        }
    }

    IEnumerator Load(string scene)
    {
        loadStatus = SceneManager.LoadSceneAsync(scene);
        yield return loadStatus;
    }
}
