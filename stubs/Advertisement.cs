// Stand-in for the Unity Ads service: no ad network is reached; showing an ad prints a line.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        // Ready once initialized.
        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show(string placementId)
        {
            Console.WriteLine("ad shown: " + placementId);
        }
    }
}
