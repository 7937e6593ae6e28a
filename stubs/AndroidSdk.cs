// Stand-in for the Java side of the ad and billing SDK, not the SDK: it shows no ad and takes no
// payment. It prints what it was asked and answers through UnitySendMessage, on the next frame, as
// the SDK does. Settings: AD_TYPE and LANGUAGE_TYPE (environment variables, default 0).
using System;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static com.game.common.UnityMainActivity currentActivity = new com.game.common.UnityMainActivity();

        public static void UnitySendMessage(string gameObjectName, string methodName, string message) =>
            Engine.posted.Add(() => GameObject.Find(gameObjectName).SendMessage(methodName, message));
    }
}

namespace com.game.common
{
    public class UnityMainActivity
    {
        /// <summary>Billing answers unpaid; only a test's own call sets this.</summary>
        public static bool payAnswersSuccess;

        public int getGGtype() => Setting("AD_TYPE");
        public int getLanguageType() => Setting("LANGUAGE_TYPE");

        static int Setting(string name) => int.TryParse(Environment.GetEnvironmentVariable(name), out int value) ? value : 0;

        static void Asked(string what) => Console.WriteLine("[activity] " + what);

        public static void showBanner() => Asked("showBanner");
        public static void showInsert() => Asked("showInsert");
        public static void yszc() => Asked("yszc");
        public static void more() => Asked("more");
        public static void androidToast(string text) => Asked("androidToast " + text);

        public static void showVideo()
        {
            Asked("showVideo");
            com.unity3d.player.UnityPlayer.UnitySendMessage("ADManager", "onVideoShow", "");
            com.unity3d.player.UnityPlayer.UnitySendMessage("ADManager", "onVideoComplete", "");
        }

        public static void exitGame()
        {
            Asked("exitGame");
            com.unity3d.player.UnityPlayer.UnitySendMessage("ADManager", "unityExitGame", "");
        }

        public static void enterVivoGameCenter()
        {
            Asked("enterVivoGameCenter");
            com.unity3d.player.UnityPlayer.UnitySendMessage("ADManager", "enterVivoGameCenterSucccess", "");
        }

        public static void pay(int id, float price, string item)
        {
            Asked("pay " + id + " " + price + " " + item);
            com.unity3d.player.UnityPlayer.UnitySendMessage("PayManager", payAnswersSuccess ? "paySuccess" : "payFalse", id.ToString());
        }
    }
}
