using System;
using System.IO;
using UnityEngine;
using Xunit;

public class JobTests
{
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
        Adunion4Unity ads = Adunion4Unity.Instance;

        Assert.Same(ads, Adunion4Unity.Instance);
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
}
