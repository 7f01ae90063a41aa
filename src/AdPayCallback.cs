/*
 * Runs one stored action when a comma-separated payment result reports success. Instance points at
 * the last awakened copy, which persists across scene loads.
 */
using UnityEngine;

public class AdPayCallback : MonoBehaviour
{
    private static AdPayCallback mInstance;

    private System.Action callback;

    public static AdPayCallback Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: " + result);
        // Example: "1,7,gold" logs payid 7 and payStr gold, then runs the action once and clears
        // it. Any first field other than "1" leaves the action pending.
        if (!string.IsNullOrEmpty(result))
        {
            string[] sArray = result.Split(',');
            if (sArray[0].Equals("1"))
            {
                Debug.Log("+++AdPayCallback payid : " + sArray[1]);
                Debug.Log("+++AdPayCallback payStr : " + sArray[2]);

                if (callback != null)
                {
                    callback();
                    callback = null;
                }
            }
        }
    }
    public void SetCallback(System.Action action)
    {
        // In debug mode the action runs at once and also stays stored.
        callback = action;
        if (Adunion4Unity.Instance.isDebug)
            callback();
    }
}
