// Stands in for the Appodeal ads SDK: ads are always available, a rewarded video plays through
// at once (shown, finished, closed) and a banner shown or hidden is printed.
using System;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        private static IRewardedVideoAdListener listener;

        /// <summary>
        /// This stub only prints, while the real SDK also starts loading ads of the given types.
        /// </summary>
        public static void initialize(string appKey, int adTypes) { Console.WriteLine("[Appodeal] initialized for ad types " + adTypes); }
        public static void disableNetwork(string network) { }
        public static void setTabletBanners(bool tabletBanners) { }
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener rewardedVideoListener) { listener = rewardedVideoListener; }
        public static bool canShow(int adTypes) { return true; }
        public static bool isLoaded(int adTypes) { return true; }
        public static void onResume() { }

        public static bool show(int adTypes)
        {
            if (adTypes != 128)
            {
                Console.WriteLine("[Appodeal] banner shown");
                return true;
            }
            Console.WriteLine("[Appodeal] rewarded video played");
            if (listener != null)
            {
                listener.onRewardedVideoShown();
                listener.onRewardedVideoFinished(1, "reward");
                listener.onRewardedVideoClosed(true);
            }
            return true;
        }

        public static void hide(int adTypes) { Console.WriteLine("[Appodeal] banner hidden"); }
    }
}

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed(bool finished);
    }
}
