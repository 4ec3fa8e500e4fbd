// Stand-in for the Java side of the game's Android plug-ins: Unity's player activity (with the
// game's billing methods, which always answer "not paid"), Google Analytics' tracker and the
// AdMob banner plug-in. It records what the game asked for, for the start program and tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class AndroidBridge
    {
        private const string UnityPlayerClass = "com.unity3d.player.UnityPlayer";
        private const string TrackerClass = "com.google.android.apps.analytics.GoogleAnalyticsTracker";
        private const string BannerClass = "jp.co.pelnotro.plugin.AdBannerController";

        // The objects handed out by the classes above.
        private const string ActivityObject = "com.unity3d.player.UnityPlayerActivity";
        private const string TrackerObject = TrackerClass + " instance";

        private const string PurchaseNone = "NONE";
        private const string PurchaseDone = "PURCHASED";

        private static bool sPurchased = false;

        /// <summary>Pages sent with the tracker's trackPageView, in order.</summary>
        public static List<string> PageViews = new List<string>();

        /// <summary>How many times the tracker's startNewSession was called.</summary>
        public static int Sessions = 0;

        /// <summary>True after the banner plug-in's tryCreateBanner, false after tryHideBanner.</summary>
        public static bool BannerShown = false;

        /// <summary>Clears everything recorded, and the purchase.</summary>
        public static void Reset()
        {
            PageViews.Clear();
            Sessions = 0;
            BannerShown = false;
            sPurchased = false;
        }

        /// <summary>
        /// For tests only: makes the billing activity report "PURCHASED" until the game calls
        /// ResetAllPurchaseData (or Reset is called). Nothing else makes it answer paid.
        /// </summary>
        public static void SetPurchasedForTest(bool purchased)
        {
            sPurchased = purchased;
        }

        internal static void CheckClass(string className)
        {
            if (className != UnityPlayerClass && className != TrackerClass && className != BannerClass)
            {
                throw new InvalidOperationException("java.lang.ClassNotFoundException: " + className);
            }
        }

        internal static object GetStatic(string className, string fieldName)
        {
            if (className == UnityPlayerClass && fieldName == "currentActivity")
            {
                return new AndroidJavaObject(ActivityObject);
            }
            throw new InvalidOperationException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
        }

        internal static object Invoke(string className, string methodName, object[] args)
        {
            if (className == ActivityObject)
            {
                switch (methodName)
                {
                    case "GetPurchaseCondition":
                        return sPurchased ? PurchaseDone : PurchaseNone;
                    case "PurchaseExecute":
                        return false;
                    case "GetSingedData":
                        return "";
                    case "ResetAllPurchaseData":
                        sPurchased = false;
                        return null;
                }
            }
            else if (className == TrackerClass)
            {
                if (methodName == "getInstance")
                {
                    return new AndroidJavaObject(TrackerObject);
                }
            }
            else if (className == TrackerObject)
            {
                switch (methodName)
                {
                    case "startNewSession":
                        Sessions++;
                        return null;
                    case "trackPageView":
                        PageViews.Add(args.Length > 0 ? args[0] as string : null);
                        return null;
                    case "dispatch":
                        return true;
                    case "stopSession":
                        return null;
                }
            }
            else if (className == BannerClass)
            {
                switch (methodName)
                {
                    case "tryCreateBanner":
                        BannerShown = true;
                        return null;
                    case "tryHideBanner":
                        BannerShown = false;
                        return null;
                }
            }
            throw new InvalidOperationException("java.lang.NoSuchMethodError: " + className + "." + methodName);
        }
    }
}
