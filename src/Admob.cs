using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The race's ads: a banner at the top during the race, and an interstitial after the results.
/// </summary>
public class Admob : MonoBehaviour
{
    private BannerView bannerView;

    private InterstitialAd interstitial;

    private void Start()
    {
        // Create a smart banner at the top of the screen and load it.
        this.bannerView = new BannerView("unused", AdSize.SmartBanner, AdPosition.Top);
        this.bannerView.LoadAd(new AdRequest.Builder().Build());
        // Create an interstitial and load it, to be shown when the results are saved.
        this.interstitial = new InterstitialAd("unused");
        this.interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void DestroyBannerAds()
    {
        this.bannerView.Destroy();
    }

    public void ShowInterstitialAd()
    {
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
    }
}
