// Stand-in for the ad services: no ad network here. An interstitial never loads and shows nothing;
// the popup dialog only writes a log line.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { }
        public bool IsLoaded() => false;
        public void Show() { }
    }
}

public static class Aid
{
    public static void showDialog() => Debug.Log("Aid.showDialog");
}
