/*
 * Keeps one interstitial ad loaded through the Google Mobile Ads SDK. Start initializes the SDK
 * and requests the first ad. ShowInterstitial displays the ad only once it has finished loading.
 * Closing the ad triggers a request for a replacement.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdMobHelper : MonoBehaviour
{
    private InterstitialAd _interstitial;
    private static int s_PlaysCount = 0;
    public AdMobHelper()
    {
    }

    public void Start()
    {
        string appId = "ca-app-pub-0000000000000000~0000000000";

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);

        RequestInterstitial();
    }

    private void RequestInterstitial()
    {
        string adUnitId;

        adUnitId = "ca-app-pub-0000000000000000/0000000000";
        // The previous ad is destroyed before its field is replaced, so at most one interstitial
        // object is held at a time.
        if (_interstitial != null)
        {
            _interstitial.Destroy();
        }

        // Initialize an InterstitialAd.
        _interstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder().Build();
        _interstitial.LoadAd(request);

        _interstitial.OnAdClosed += HandleOnAdClosed;
    }

    public void ShowInterstitial()
    {
        if (_interstitial != null && _interstitial.IsLoaded())
        {
            _interstitial.Show();
        }
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        RequestInterstitial();
    }
}
