using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void StartCreatesTheCallbackObjects()
    {
        Adunion4Unity ads = Adunion4Unity.Instance;

        Assert.Same(ads, Adunion4Unity.Instance);
        Assert.Same(GameObject.Find("AdVedioCallBack"), AdVedioCallBack.Instance.gameObject);
        Assert.Same(GameObject.Find("PayCallback"), AdPayCallback.Instance.gameObject);
    }
}
