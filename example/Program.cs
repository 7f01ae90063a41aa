/*
 * Shows a rewarded video if one is ready, pays for coins, shows a full-screen ad and the video
 * icon, then steps the engine so queued answers arrive.
 */
using UnityEngine;

Adunion4Unity ads = Adunion4Unity.Instance;
bool paid = false;

if (ads.IsVideoReadyPlay())
{
    AdVedioCallBack.Instance.SetCallback(() => Debug.Log("+++ Example: reward given"));
    ads.ShowVideoAd("1");
}
AdPayCallback.Instance.SetCallback(() => paid = true);
ads.Pay(1, "coins");
ads.ShowFullScreenAd("2");
ads.ShowVideoIcon();

Engine.Step(0.1f);
Engine.Step(0.1f, new Touch { position = new Vector2(100, 100), phase = TouchPhase.Began });
Engine.Step(0.1f);
Debug.Log("+++ Example: goods given: " + paid);
