/*
 * Callbacks for a non-skippable video ad, from loading through display to finishing and closing.
 */
namespace AppodealAds.Unity.Common
{
    public interface INonSkippableVideoAdListener
    {
        void onNonSkippableVideoLoaded();
        void onNonSkippableVideoFailedToLoad();
        void onNonSkippableVideoShown();
        void onNonSkippableVideoFinished();
        /// <summary>
        /// The finished flag tells the listener whether playback completed before the close.
        /// </summary>
        void onNonSkippableVideoClosed(bool finished);
    }

}
