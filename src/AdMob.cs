/*
 * Unless the saved AdBlock flag is 1, Start builds a Google Mobile Ads banner at the bottom of the
 * screen and an interstitial, and sends a plain ad request for each.
 */
using UnityEngine;

using GoogleMobileAds.Api;

public class AdMob : MonoBehaviour {
    // Use this for initialization
    void Start() {
        // The flag is read once, at Start, so setting it later in the session leaves ads that were
        // already requested in place.
        if (PlayerPrefs.GetInt ("AdBlock") == 1) {
            return;
        }

        RequestBanner ();
        RequestInterstitial ();
    }

    private void RequestBanner() {
        string adUnitId = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";

        BannerView bannerView = new BannerView (adUnitId, AdSize.Banner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd (request);
    }

    private void RequestInterstitial() {
        string adUnitId = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE";

        InterstitialAd interstitial = new InterstitialAd (adUnitId);

        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd (request);
    }
}
