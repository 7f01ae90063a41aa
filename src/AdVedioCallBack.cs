/*
 * Receives video-ad results and runs the action stored by SetCallback when the result is 1. It
 * also delays full-screen ad requests by a coroutine, and runs a real-time pause timer that
 * requests a full ad after idle time. Each frame it has the Adunion4Unity bridge check touches
 * against the video icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AdVedioCallBack : MonoBehaviour
{
    private static AdVedioCallBack mInstance;
    private bool isPause;
    private float timeAtPauseStart;

    private System.Action callback;

    public static AdVedioCallBack Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        // The string is parsed as an integer, so only a value equal to 1 fires the action.
        // Clearing it afterwards keeps a later result from running it again.
        if (!string.IsNullOrEmpty(result) && int.Parse(result) == 1)
        {
            Debug.Log("+++AdVedioCallBack");

            if (callback != null)
            {
                callback();
                callback = null;
            }
        }
    }

    float normalDelay = 0.2f;
    IEnumerator delayNomal(string index)
    {
        Debug.Log("+++ Ready To Show Nomal Delay");
        yield return new WaitForSeconds(normalDelay);
        Adunion4Unity.Instance.AndroidFullAd(index);
    }

    float overDelay = 0.2f;
    IEnumerator delayOver()
    {
        Debug.Log("+++ Ready To Show Over Delay");
        yield return new WaitForSeconds(overDelay);
        Adunion4Unity.Instance.AndroidFullAd("12");
    }

    public void showDelayFull(string index)
    {
        // Started by name with one argument. The coroutine waits normalDelay (0.2 s) of scaled
        // game time before it forwards the type to AndroidFullAd.
        StartCoroutine("delayNomal", index);
    }

    public void showDelayOver()
    {
        StartCoroutine("delayOver");
    }


    public void stratPauseTimer()
    {
        Debug.Log("+++ PauseAd Timer Started!");
        // realtimeSinceStartup ignores Time.timeScale, so the timer keeps counting while the game
        // is slowed or frozen.
        timeAtPauseStart = Time.realtimeSinceStartup;
        isPause = true;
    }

    public void stopPauseTimer()
    {
        Debug.Log("+++ PauseAd Timer Stoped!");
        isPause = false;
    }



    void Update()
    {

        if (isPause)
        {
            // Fires once after more than 5 s since the start or the last touch. Clearing isPause
            // here also skips the touch check below in the same frame.
            if ((Time.realtimeSinceStartup - timeAtPauseStart) > 5.0f)
            {
                isPause = false;
                Adunion4Unity.Instance.AndroidFullAd("11");
            }
        }
        if (isPause && Input.touchCount > 0)
        {
            Debug.Log("+++ PauseAd Timer Restarted!");
            timeAtPauseStart = Time.realtimeSinceStartup;
        }
        Adunion4Unity.Instance.CheckInVideoIconArea();
    }

    public void extraVideoCallback()
    {
    }

    public void SetCallback(System.Action action)
    {
        callback = action;

        if (Adunion4Unity.Instance.isDebug)
        {
            Debug.Log("+++ [Debug]VideoAd callback");
            callback();
        }
    }

}
