// Stand-in for the pay SDK's Java class: it prints the charge and answers unpaid, unless a test sets answerPaid.
using System;
using com.unity3d.player;

namespace buycoms.anyacademic
{
    public static class BuyAnkleAcademic
    {
        public static bool answerPaid;
        private static string handleName;

        public static void onCreate(object activity)
        {
        }

        public static void setHandleName(string name)
        {
            handleName = name;
        }

        public static void doCharge(int payid)
        {
            doCharge(payid, "");
        }

        public static void doCharge(int payid, string payStr)
        {
            Console.WriteLine("[pay SDK] shows the charge " + payid + " " + payStr);
            UnityPlayer.UnitySendMessage(handleName, "handleResult", (answerPaid ? "1," : "0,") + payid + "," + payStr);
        }
    }
}
