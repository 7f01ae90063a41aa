// Stand-in for Unity's Java player class: the current activity, and UnitySendMessage queued for Engine.Step.
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static readonly UnityPlayerActivity currentActivity = new UnityPlayerActivity();

        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            Engine.messages.Enqueue(new[] { gameObjectName, methodName, message });
        }
    }

    public class UnityPlayerActivity
    {
        private readonly object window = new object();

        public object getWindow()
        {
            return window;
        }
    }
}
