// Stand-in for the AppDriver SDK for Android (an ad network's install tracker): it only records
// the calls, for the start program and tests.
using System.Collections.Generic;

namespace AppDriver.Android
{
    public static class AppDriverTracker
    {
        /// <summary>Every call, in order, written like "setRefresh(0, youseiojisan:)".</summary>
        public static List<string> Calls = new List<string>();

        public static void setRefresh(int refreshTime, string url)
        {
            Calls.Add("setRefresh(" + refreshTime + ", " + url + ")");
        }

        public static void requestAppDriver(int siteId, string mediaKey)
        {
            Calls.Add("requestAppDriver(" + siteId + ", " + mediaKey + ")");
        }
    }
}
