/*
 * Drives a full-screen sprite overlay: FadeOut raises its alpha to opaque and FadeIn lowers it to
 * clear, both on unscaled time so they still run while the game is paused. ChangeScene stores a
 * target scene and fades out through the shared s_Common instance. When the fade ends, OnHide
 * hands off to s_Loading and hides the overlay one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class s_Fade : MonoBehaviour
{
    public static s_Fade instance;
    static string newScene = string.Empty;
    public SpriteRenderer fadeRend;
    private float speed;

    public delegate void CallBack();

    public static void ChangeScene(string iNewScene, float iSpeed, bool blockingInput = true)
    {
        newScene = iNewScene;
        s_Common.instance.sFade.FadeOut(iSpeed, blockingInput);
    }

    public void FadeIn(float iSpeed)
    {
        StartCoroutine(FadeIn(iSpeed, new CallBack(OnShow)));
    }

    public void FadeOut(float iSpeed, bool blockingInput)
    {
        if (blockingInput)
        {
            // Nothing here clears the block; only s_Common.ClearFlags, run by
            // s_Loading.ChangeScene, releases it, so a plain fade-out leaves input blocked.
            s_Common.inputIsBlocked = true;
        }
        StartCoroutine(FadeOut(iSpeed, new CallBack(OnHide)));
    }

    IEnumerator FadeIn(float iSpeed, CallBack callBack)
    {
        speed = iSpeed;
        fadeRend.gameObject.SetActive(true);
        float t = 1f;
        while (t > 0f)
        {
            fadeRend.color = new Color(1f, 1f, 1f, t);
            yield return new WaitForEndOfFrame();
            // Alpha falls by speed per second, so a speed of 2 clears the overlay in about half a
            // second.
            t -= Time.unscaledDeltaTime * speed;
        }
        if (callBack != null)
        {
            callBack();
        }
    }

    IEnumerator FadeOut(float iSpeed, CallBack callBack)
    {
        speed = iSpeed;
        fadeRend.gameObject.SetActive(true);
        float t = 0f;
        while (t < 1f)
        {
            fadeRend.color = new Color(1f, 1f, 1f, t);
            yield return new WaitForEndOfFrame();
            t += Time.unscaledDeltaTime * speed;
        }
        if (callBack != null)
        {
            callBack();
        }
    }

    void OnShow()
    {
        fadeRend.gameObject.SetActive(false);
    }

    /// <summary>
    /// An empty newScene means a plain fade with no scene change: the overlay stays opaque until a
    /// FadeIn. With a scene change it hides once the new scene has started.
    /// </summary>
    void OnHide()
    {
        // The loop exits with the last drawn alpha still below 1, so the colour is forced fully
        // opaque here.
        fadeRend.color = new Color(1f, 1f, 1f, 1f);
        if (newScene != string.Empty)
        {
            s_Loading.ChangeScene(newScene);
            StartCoroutine(HideNextFrame());
        }
        Time.timeScale = 1f;
        newScene = string.Empty;
    }

    IEnumerator HideNextFrame()
    {
        yield return null;
        fadeRend.gameObject.SetActive(false);
    }
}
