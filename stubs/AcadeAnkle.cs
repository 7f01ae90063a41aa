// Stand-in for the ad SDK's Java class: it prints what a device would show and answers through UnitySendMessage.
using System;
using com.unity3d.player;

namespace com.anoyacademic
{
    public static class AcadeAnkle
    {
        private static string handleName;
        private static int[] icon;

        private static void Show(string what)
        {
            Console.WriteLine("[ad SDK] shows " + what);
        }

        public static void init(object activity)
        {
        }

        public static void setHandleName(object activity, string name)
        {
            handleName = name;
        }

        public static void showBannerAd(object activity, string position)
        {
            Show("banner at " + position);
        }

        public static void closeBannerAd(object activity)
        {
            Show("no banner: closed");
        }

        public static void shareFb(object activity)
        {
            Show("the share");
        }

        public static void showFullAd(object activity, string type)
        {
            Show("full-screen ad " + type);
        }

        public static void showExitDialog(object activity, string text)
        {
            Show("exit dialog: " + text);
        }

        public static void toast(string text)
        {
            Show("toast: " + text);
        }

        public static void showAlertDialog(string text)
        {
            Show("alert: " + text);
        }

        public static bool checkVideoIsReadyToPlay()
        {
            return true;
        }

        public static void showVideo(object activity, string type)
        {
            Show("video " + type);
            UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
        }

        public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
        {
            icon = new[] { x, y, x + w, y + h };
            Show("video icon " + imgName + " at " + position + " (" + x + ", " + y + ", " + w + ", " + h + "), animation " + animation);
        }

        public static void hiddenVideoIcon()
        {
            icon = null;
            Show("no video icon: hidden");
        }

        public static bool checkVideoIconClick(float x, float y)
        {
            return icon != null && x >= icon[0] && x <= icon[2] && y >= icon[1] && y <= icon[3];
        }
    }
}
