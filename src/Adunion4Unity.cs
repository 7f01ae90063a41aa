/*
 * Wraps static calls on Android Java classes for ads, payments, page removal and toasts, behind a
 * lazily created singleton. The first read of Instance looks up the Unity activity and initializes
 * the ad and pay classes with it. It then creates the two callback GameObjects and hands their
 * names to the Java side, so AdVedioCallBack.Instance and AdPayCallback.Instance exist once
 * Instance has been read. Full-screen ads go through AdVedioCallBack's delay coroutine and are
 * suppressed by the IS_ADS_FREE preference. The video icon's shown state is kept here and polled
 * each frame from AdVedioCallBack.
 */
using UnityEngine;

public class Adunion4Unity
{
    private static Adunion4Unity mInstance;
    private readonly string AndroidAdClassName = "com.anoyacademic.AcadeAnkle";
    private readonly string AndroidGameApiClassName = "com.page.biz.GameApi";
    private AndroidJavaClass mAndroidAdClass;
    private AndroidJavaClass mAndroidPayClass;
    private AndroidJavaObject mActivity;
    private AndroidJavaObject mWindow;
    private readonly string UnityPlayerName;
    private readonly string AndroidPayClassName;
    internal bool isDebug;
    internal string debugPayStr;
    bool isShowVideoIcon;
    public string curIconName;
    AndroidJavaClass mAndroidGameApiClass;

    public static Adunion4Unity Instance
    {
        get
        {
            // Init runs right after construction, while isDebug still holds the constructor's
            // false, so the Android branch in Init runs on first access.
            if (mInstance == null)
            {
                mInstance = new Adunion4Unity();
                mInstance.Init();
            }
            return mInstance;
        }
    }
    public Adunion4Unity()
    {

        UnityPlayerName = "com.unity3d.player.UnityPlayer";
        AndroidPayClassName = "buycoms.anyacademic.BuyAnkleAcademic";

        isDebug = false;
        debugPayStr = "";
        curIconName = "";

    }
    private void Init()
    {
        if (!isDebug)
        {           
            if (mAndroidAdClass == null) mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
            if (mAndroidPayClass == null) mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
            if (mAndroidGameApiClass == null) mAndroidGameApiClass = new AndroidJavaClass(AndroidGameApiClassName);
            if (mActivity == null)
            {
                // Disposes only the UnityPlayer class handle; the activity object it returned is
                // kept for every later call.
                using (var unityPlayer = new AndroidJavaClass(UnityPlayerName))
                {
                    mActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                }
            }           
            // Both calls need the activity. Without it, neither class is initialized, but the
            // class references stay set.
            if (mAndroidAdClass != null && mActivity != null) mAndroidAdClass.CallStatic("init", mActivity);
            if (mAndroidPayClass != null && mActivity != null) mAndroidPayClass.CallStatic("onCreate", mActivity);
            if (mWindow == null && mActivity != null) mWindow = mActivity.Call<AndroidJavaObject>("getWindow");
        }

        // The name is sent through SetHandleName before the component is added. AddComponent
        // triggers Awake at once, so AdVedioCallBack.Instance is set when Init returns.
        GameObject go = new GameObject();
        go.name = "AdVedioCallBack";
        SetHandleName(go.name);
        go.AddComponent<AdVedioCallBack>();


        GameObject go1 = new GameObject();
        go1.name = "PayCallback";
        // The pay callback's name goes to the pay class rather than the ad class.
        if (mAndroidPayClass != null)
            mAndroidPayClass.CallStatic("setHandleName", go1.name);
        go1.AddComponent<AdPayCallback>();
    }

    private void SetHandleName(string name)
    {
        // No null check here: this relies on Init having created mAndroidAdClass first.
        if (!isDebug)        
            mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
    }

    public void ShowBanner(string position)
    {
        Debug.Log("+++ ShowBanner: " + position);
        if (mAndroidAdClass != null) mAndroidAdClass.CallStatic("showBannerAd", mActivity, position);
    }

    public void CloseBanner()
    {
        Debug.Log("+++ CloseBanner");
        if (mAndroidAdClass != null) mAndroidAdClass.CallStatic("closeBannerAd", mActivity);
    }

    public void FbShare()
    {
        Debug.Log("+++ Share To Fb");
        if (!isDebug)  mAndroidAdClass.CallStatic("shareFb", mActivity);

    }

    public void SetAdFree()
    {
        Debug.Log("+++ Ads is free now");
        // Within this class only AndroidFullAd reads this flag, so banners, videos and icons still
        // show.
        PlayerPrefs.SetInt("IS_ADS_FREE", 1);
    }
    public bool IsVideoReadyPlay()
    {
        // In debug mode, or without the ad class, the video always reports ready.
        if (!isDebug && mAndroidAdClass != null)
            return mAndroidAdClass.CallStatic<bool>("checkVideoIsReadyToPlay");
        return true;
    }

    public void CloseWindow()
    {
        Debug.Log("+++ CloseWindow");
        if (mAndroidGameApiClass != null) mAndroidGameApiClass.CallStatic("removePage");
    }

    public void AndroidFullAd(string type)
    {
        // The default of 0 means ads are not free until SetAdFree has stored 1.
        if (PlayerPrefs.GetInt("IS_ADS_FREE", 0) == 1)
        {
            Debug.Log("+++ FullAd: " + type + " is Free");
            return;
        }
        Debug.Log("+++ ShowFullScreenAd: " + type);
        if (mAndroidAdClass != null) mAndroidAdClass.CallStatic("showFullAd", mActivity, type);

    }

    public void ShowFullScreenAd(string type)
    {
       // Goes through the AdVedioCallBack coroutine, so the request reaches AndroidFullAd about
       // 0.2 s later. AdVedioCallBack.Instance is set during this class's Init.
       AdVedioCallBack.Instance.showDelayFull(type);
    }
    public void ShowVideoAd(string type)
    {
        Debug.Log("+++ ShowVideoAd: " + type);
        if (mAndroidAdClass != null) mAndroidAdClass.CallStatic("showVideo", mActivity, type);

    }

    public void ExitGame()
    {
        Debug.Log("+++ ExitGame: ");
        if (mAndroidAdClass != null) mAndroidAdClass.CallStatic("showExitDialog", mActivity, "Are you sure exit game?");
    }
    public void Pay(int payid)
    {

        Debug.Log("+++ pay id: " + payid);
        if (mAndroidPayClass != null) mAndroidPayClass.CallStatic("doCharge", payid);

    }
    public void Pay(int payid, string payStr)
    {

        Debug.Log("+++ pay id: " + payid + "   payStr: " + payStr);
        // Stored before the Java call, whether or not the pay class exists.
        debugPayStr = payStr;
        if (mAndroidPayClass != null) mAndroidPayClass.CallStatic("doCharge", payid, payStr);

    }
    public void ShowToast(string s)
    {
        Debug.Log("+++Show Tosat：" + s);
        if (mAndroidPayClass != null) mAndroidAdClass.CallStatic("toast", s);

    }

    public long getFakeServerTime()
    {
        // DateTime.Now is local time, so the result is the number of whole seconds since the
        // epoch, shifted by the device's UTC offset. Ticks are 100 ns, so the division truncates:
        // 25,000,000 ticks yields 2.
        System.DateTime startTime = new System.DateTime(1970, 1, 1);
        return (System.DateTime.Now - startTime).Ticks / System.TimeSpan.TicksPerSecond;
    }
    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        if (mAndroidPayClass != null) mAndroidAdClass.CallStatic("showAlertDialog", msg);
    }

    public void ShowVideoRewardDlg(int gold)
    {
        // Example: gold 50 produces a message ending "Gold: 50", shown through Toast's alert
        // dialog.
        string msg = string.Format("Congratulations! Get a double rewards, Gold: {0}", gold);
        Toast(msg);

    }


    public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
    {
        // isShowVideoIcon gates CheckInVideoIconArea, which AdVedioCallBack.Update calls every
        // frame.
        isShowVideoIcon = true;
        curIconName = imgName;
        if (mAndroidAdClass != null) mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
    }

    public void HiddenVideoIcon()
    {
        isShowVideoIcon = false;
        curIconName = "";
        if (mAndroidAdClass != null) mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }

    public void ShowVideoIcon()
    {
        ShowVideoIcon("doublereward_icon", "14", 70, 30, 226, 165, true);

    }

    public bool CheckInVideoIconArea()
    {
        if (!isShowVideoIcon) return false;
        // Only the first touch in its Began phase is checked, so a held finger queries the Java
        // side once rather than every frame. Coordinates are Unity screen pixels with the origin
        // at the bottom-left.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                float x = Input.GetTouch(0).position.x;
                float y = Input.GetTouch(0).position.y;
                bool isClick = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);

                Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + isClick);
                return isClick;
            }
        }
        return false;
    }
    public string dealText(string stringIn)
    {
        // Returns the input unchanged; both logged values are the same string.
        Debug.Log("+++ StringIn== " + stringIn + " ---StringOut== " + stringIn);
        return stringIn;
    }

    public void LogGOsChildsName(GameObject go)
    {
        // The returned array includes go's own Transform and, by default, only active descendants.
        Transform[] childs = go.GetComponentsInChildren<Transform>();

        string childString = "+++ GameObject " + go.name + " has childs as follow: ";

        foreach (Transform child in childs)
        {
            childString += "\n" + child.name;
        }

        Debug.Log(childString);
    }


    public void HideChildeByName(GameObject go, string[] names)
    {

        // The array is taken before any deactivation, so descendants of a hidden child are still
        // visited and logged. go itself is deactivated if its name matches.
        Transform[] childs = go.GetComponentsInChildren<Transform>();

        string childString = "+++ GameObject " + go.name + " has childs as follow: ";
        foreach (Transform child in childs)
        {
            for (int i = 0; i < names.Length; i++)
                if (names[i] == child.name)
                {
                    child.gameObject.SetActive(false);
                    Debug.Log("+++ child [" + child.name + "] has been deactivated");
                }
            childString += "\n" + child.name;
        }

        Debug.Log(childString);
    }

    public void LogComponetsName(GameObject go)
    {

        // Collects the components of go and its active descendants; each is logged by its type
        // name.
        Component[] comps = go.GetComponentsInChildren<Component>();

        string compString = "+++ GameObject " + go.name + " has components as follow: ";
        foreach (Component cmp in comps)
        {
            compString += "\n" + cmp.GetType();
        }

        Debug.Log(compString);
    }

}
