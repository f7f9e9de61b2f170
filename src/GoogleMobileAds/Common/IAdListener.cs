namespace GoogleMobileAds.Common
{
    // This is an ad event listener. It is used internally to forward events.
    interface IAdListener
    {
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
