/*
 * Runs xUnit tests that drive the game's ad and pay wrapper against AcadeAnkle, BuyAnkleAcademic
 * and GameApi, checking what they print. Tests capture printed text with Output and advance the
 * player loop with Engine.Step, which delivers queued UnitySendMessage answers, calls Update and
 * resumes waiting coroutines. The singletons, PlayerPrefs and answerPaid are static and outlive a
 * test, so a test that changes a flag sets it back in a finally block.
 */
using System;
using System.IO;
using buycoms.anyacademic;
using UnityEngine;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Swaps in a StringWriter while the action runs and returns everything it printed. The finally
    /// restores the old writer even if the action throws, so later output is not swallowed.
    /// </summary>
    private static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void StartCreatesTheCallbackObjects()
    {
        Assert.NotNull(Adunion4Unity.Instance);
        // Queued SDK answers reach their target through GameObject.Find on a name, so these checks
        // make sure the callback objects can be found by name.
        Assert.Same(GameObject.Find("AdVedioCallBack"), AdVedioCallBack.Instance.gameObject);
        Assert.Same(GameObject.Find("PayCallback"), AdPayCallback.Instance.gameObject);
    }

    [Fact]
    public void BannerShowsAndCloses()
    {
        string output = Output(() =>
        {
            Adunion4Unity.Instance.ShowBanner("bottom");
            Adunion4Unity.Instance.CloseBanner();
        });

        Assert.Contains("shows banner at bottom", output);
        Assert.Contains("shows no banner: closed", output);
    }

    [Fact]
    public void ExitShareAndCloseReachTheSdks()
    {
        string output = Output(() =>
        {
            Adunion4Unity.Instance.ExitGame();
            Adunion4Unity.Instance.FbShare();
            Adunion4Unity.Instance.CloseWindow();
        });

        Assert.Contains("shows exit dialog: Are you sure exit game?", output);
        Assert.Contains("shows the share", output);
        Assert.Contains("page removed", output);
    }

    [Fact]
    public void FullScreenAdsShowAtOnceOrAfterTheDelay()
    {
        Adunion4Unity ads = Adunion4Unity.Instance;

        Assert.Contains("shows full-screen ad 3", Output(() => ads.AndroidFullAd("3")));
        // A delayed request prints nothing in the first 0.1 s. After 0.15 s more, 0.25 s in all,
        // both ad 4 and ad 12 are expected, so the delay ends between those times.
        string early = Output(() =>
        {
            ads.ShowFullScreenAd("4");
            AdVedioCallBack.Instance.showDelayOver();
            Engine.Step(0.1f);
        });
        string late = Output(() => Engine.Step(0.15f));

        Assert.DoesNotContain("shows full-screen ad", early);
        Assert.Contains("shows full-screen ad 4", late);
        Assert.Contains("shows full-screen ad 12", late);
    }

    [Fact]
    public void AdFreeSkipsFullScreenAds()
    {
        Adunion4Unity.Instance.SetAdFree();
        try
        {
            string output = Output(() =>
            {
                Adunion4Unity.Instance.ShowFullScreenAd("5");
                Engine.Step(0.3f);
            });

            Assert.Contains("+++ FullAd: 5 is Free", output);
            Assert.DoesNotContain("shows full-screen ad", output);
        }
        finally
        {
            // PlayerPrefs is a static dictionary that outlives this test, so without this reset
            // later tests would stay ad-free.
            PlayerPrefs.SetInt("IS_ADS_FREE", 0);
        }
    }

    [Fact]
    public void PauseAdShowsAfterFiveSecondsWithoutTouch()
    {
        AdVedioCallBack callBack = AdVedioCallBack.Instance;

        callBack.stratPauseTimer();
        string touched = Output(() =>
        {
            // The touch during the first 4 s step restarts the idle count, so after the second
            // step only about 4 s have passed untouched. The 1.5 s step then passes 5 s, and ad 11
            // shows.
            Engine.Step(4f, new Touch());
            Engine.Step(4f);
        });
        string untouched = Output(() => Engine.Step(1.5f));
        callBack.stratPauseTimer();
        // Stopping straight after starting must keep ad 11 away even after 6 s.
        callBack.stopPauseTimer();
        string stopped = Output(() => Engine.Step(6f));

        Assert.DoesNotContain("full-screen ad 11", touched);
        Assert.Contains("shows full-screen ad 11", untouched);
        Assert.DoesNotContain("full-screen ad 11", stopped);
    }

    [Fact]
    public void RewardedVideoRewardsOnceOnAnswerOne()
    {
        int rewards = 0;
        AdVedioCallBack.Instance.SetCallback(() => rewards++);
        AdVedioCallBack.Instance.handleResult("0");
        AdVedioCallBack.Instance.handleResult("");
        Assert.Equal(0, rewards);

        Assert.True(Adunion4Unity.Instance.IsVideoReadyPlay());
        string output = Output(() =>
        {
            Adunion4Unity.Instance.ShowVideoAd("7");
            // Step(0) delivers the answer 1 that showVideo queued, which gives the first reward.
            Engine.Step(0f);
        });
        // A further answer of 1 still leaves one reward, so the callback fires at most once after
        // SetCallback.
        AdVedioCallBack.Instance.handleResult("1");

        Assert.Contains("shows video 7", output);
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void PurchaseGivesGoodsOnlyWhenPaid()
    {
        int goods = 0;
        AdPayCallback.Instance.SetCallback(() => goods++);
        string output = Output(() =>
        {
            Adunion4Unity.Instance.Pay(8);
            Engine.Step(0f);
        });
        AdPayCallback.Instance.handleResult("");
        // The unpaid answer is "0,8,", made of the paid flag, the id and an empty pay string, and
        // no goods follow.
        Assert.Contains("handleResult: 0,8,", output);
        Assert.Equal(0, goods);

        BuyAnkleAcademic.answerPaid = true;
        try
        {
            Adunion4Unity.Instance.Pay(9, "gems");
            Adunion4Unity.Instance.Pay(9, "gems");
            // Both charges queue the paid answer "1,9,gems", and this one step delivers both, yet
            // goods are expected only once.
            Engine.Step(0f);
        }
        finally
        {
            BuyAnkleAcademic.answerPaid = false;
        }
        Assert.Equal(1, goods);
    }

    [Fact]
    public void VideoIconTouchCountsOnlyWhenItBeginsOnTheShownIcon()
    {
        Adunion4Unity ads = Adunion4Unity.Instance;
        Touch inside = new Touch { position = new Vector2(100, 100) };

        string output = Output(() =>
        {
            ads.ShowVideoIcon();
            // checkVideoIconClick tests the rectangle from x, y to x plus width, y plus height.
            // The point (100, 100) is expected to fall inside it.
            Engine.Step(0f, inside);
        });
        Assert.Contains("shows video icon doublereward_icon", output);
        Assert.Contains("flag: True", output);
        Assert.True(ads.CheckInVideoIconArea());
        Engine.Step(0f, new Touch { position = new Vector2(10, 10) });
        Assert.False(ads.CheckInVideoIconArea());
        // A touch in the right place but in phase Moved does not count; only a touch that begins
        // on the icon does.
        Engine.Step(0f, new Touch { position = new Vector2(100, 100), phase = TouchPhase.Moved });
        Assert.False(ads.CheckInVideoIconArea());
        ads.HiddenVideoIcon();
        // hiddenVideoIcon has cleared the rectangle, so even a touch inside its old bounds fails.
        Engine.Step(0f, inside);
        Assert.False(ads.CheckInVideoIconArea());
    }

    [Fact]
    public void MessagesShowToastAndAlerts()
    {
        string output = Output(() =>
        {
            Adunion4Unity.Instance.ShowToast("hi");
            Adunion4Unity.Instance.Toast("note");
            Adunion4Unity.Instance.ShowVideoRewardDlg(50);
        });

        Assert.Contains("shows toast: hi", output);
        Assert.Contains("shows alert: note", output);
        Assert.Contains("shows alert: Congratulations! Get a double rewards, Gold: 50", output);
    }

    [Fact]
    public void ServerTimeIsLocalSecondsAndTextComesBack()
    {
        DateTimeOffset now = DateTimeOffset.Now;
        // The expected value is Unix seconds plus the local UTC offset, so a +02:00 offset adds
        // 7200. The range of 2 s either way allows for the clock ticking between the two reads.
        long expected = now.ToUnixTimeSeconds() + (long)now.Offset.TotalSeconds;

        Assert.InRange(Adunion4Unity.Instance.getFakeServerTime(), expected - 2, expected + 2);
        Assert.Equal("text", Adunion4Unity.Instance.dealText("text"));
    }

    [Fact]
    public void SceneHelpersHideOnlyTheNamedChild()
    {
        GameObject root = new GameObject { name = "root" };
        GameObject keep = new GameObject { name = "keep" };
        GameObject hide = new GameObject { name = "hide" };
        keep.transform.SetParent(root.transform);
        hide.transform.SetParent(root.transform);

        string names = Output(() => Adunion4Unity.Instance.LogGOsChildsName(root));
        Adunion4Unity.Instance.HideChildeByName(root, new[] { "hide" });
        // The hide call runs before this log, so hide is inactive and GetComponentsInChildren
        // skips it. That leaves only the Transforms of root and keep in the expected output.
        string components = Output(() => Adunion4Unity.Instance.LogComponetsName(root));

        Assert.EndsWith("follow: \nroot\nkeep\nhide\n", names);
        Assert.True(root.activeSelf && keep.activeSelf);
        Assert.False(hide.activeSelf);
        Assert.EndsWith("follow: \nUnityEngine.Transform\nUnityEngine.Transform\n", components);
    }
}
