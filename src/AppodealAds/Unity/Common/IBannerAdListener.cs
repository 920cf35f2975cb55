namespace AppodealAds.Unity.Common
{
    /// <summary>
    /// Callbacks a banner ad listener must implement.
    /// </summary>
    public interface IBannerAdListener
    {
        //Callback method called when an Ad was cached
        void onBannerLoaded();

        //Callback method called when no Ad was loaded fro show
        void onBannerFailedToLoad();

        //Callback method called when Ad is shown.
        void onBannerShown();

        //Callback method called when open an Inapp browser
        void onBannerClicked();
    }
}
