/*
 * Interstitial client contract: create for an ad unit, load a request, report IsLoaded, show and
 * destroy.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    interface IGoogleMobileAdsInterstitialClient
    {
        #region Interstitial utility methods

        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();

        #endregion
    }
}
