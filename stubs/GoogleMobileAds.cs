// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): an ad service is not rebuilt.
// LoadAd prints what was asked for; nothing is shown and nothing is paid.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public override string ToString() => "Banner";
    }

    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => Console.WriteLine($"ad: banner {adUnitId} {size} {position}");
    }

    public class InterstitialAd
    {
        readonly string adUnitId;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => Console.WriteLine("ad: interstitial " + adUnitId);
    }
}
