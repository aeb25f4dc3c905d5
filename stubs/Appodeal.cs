// Stand-in for the Appodeal ad service: no network and no ads. It keeps the ad types it was set
// up with and records what was shown, so the console example can print it. Not the SDK; see README.
using System.Collections.Generic;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int NON_SKIPPABLE_VIDEO = 2;
        public const int BANNER_BOTTOM = 4;
        public static List<string> shown = new List<string>();
        private static int initializedTypes;

        public static void disableLocationPermissionCheck()
        {
            // The stand-in asks for no location, so there is no check to turn off.
        }

        public static void initialize(string appKey, int adTypes)
        {
            initializedTypes |= adTypes;
        }

        public static bool isLoaded(int adTypes)
        {
            return (initializedTypes & adTypes) == adTypes;
        }

        public static bool show(int adTypes)
        {
            if (!isLoaded(adTypes))
            {
                return false;
            }
            shown.Add(adTypes == INTERSTITIAL ? "interstitial" : adTypes == NON_SKIPPABLE_VIDEO ? "video" : "banner");
            return true;
        }
    }
}
