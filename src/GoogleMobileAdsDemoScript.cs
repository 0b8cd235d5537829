using System;
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    private BannerView bannerView;

    private InterstitialAd interstitial;

    private RewardBasedVideoAd rewardBasedVideo;

    private float deltaTime = 0.0f;

    private static string outputMessage = string.Empty;

    public static string OutputMessage
    {
        set { outputMessage = value; }
    }

    private void Start()
    {

        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

    }

    private void Update()
    {
        // Calculate simple moving average for time to render screen. 0.1 factor used as smoothing
        // value.
        this.deltaTime += (Time.deltaTime - this.deltaTime) * 0.1f;
    }

    private void OnGUI()
    {
        GUIStyle s = new GUIStyle();
        Rect R = new Rect(0, 0, Screen.width, Screen.height);
        s.alignment = TextAnchor.LowerRight;
        s.fontSize = (int)(Screen.height * 0.06);
        s.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
        float myfps = 1.0f / this.deltaTime;
        string text = string.Format("{0:0.} fps", myfps);

        GUI.Label(R, text, s);

        GUI.skin.button.fontSize = (int)(0.03f * Screen.height);

        Rect r1 = new Rect(0.1f * Screen.width,
                           0.05f * Screen.height,
                           0.8f * Screen.width,
                           0.1f * Screen.height);
        if (GUI.Button(r1, "Request Banner"))
        {
            this.RequestBanner();
        }

        Rect r2 = new Rect(0.1f * Screen.width,
                           0.175f * Screen.height,
                           0.8f * Screen.width,
                           0.1f * Screen.height);
        if (GUI.Button(r2, "Show Banner"))
        {
            this.bannerView?.Show();
        }

        Rect r3 = new Rect(0.1f * Screen.width,
                           0.3f * Screen.height,
                           0.8f * Screen.width,
                           0.1f * Screen.height);
        if (GUI.Button(r3, "Destroy Banner"))
        {
            this.bannerView?.Destroy();
        }

        Rect r4 = new Rect(0.1f * Screen.width,
                           0.425f * Screen.height,
                           0.8f * Screen.width,
                           0.1f * Screen.height);
        if (GUI.Button(r4, "Request Interstitial"))
        {
            this.RequestInterstitial();
        }

        Rect r5 = new Rect(0.1f * Screen.width,
                           0.55f * Screen.height,
                           0.8f * Screen.width,
                           0.1f * Screen.height);
        if (GUI.Button(r5, "Show Interstitial"))
        {
					this.ShowInterstitial();
        }

        Rect r6 = new Rect(0.1f * Screen.width,
                           0.675f * Screen.height,
                           0.8f * Screen.width,
                           0.1f * Screen.height);
        if (GUI.Button(r6, "Request Rewarded Video"))
        {
            this.RequestRewardBasedVideo();
        }

        Rect r7 = new Rect(0.1f * Screen.width,
                           0.8f * Screen.height,
                           0.8f * Screen.width,
                           0.1f * Screen.height);
        if (GUI.Button(r7, "Show Rewarded Video"))
        {
            this.ShowRewardBasedVideo();
        }

        Rect r8 = new Rect(0.1f * Screen.width,
                           0.925f * Screen.height,
                           0.8f * Screen.width,
                           0.05f * Screen.height);
        GUI.Label(r8, outputMessage);
    }

    public void RequestBanner()
    {
        #if UNITY_EDITOR
                string adUnitId = "unused";
        #elif UNITY_ANDROID
                        string adUnitId = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";
        #elif UNITY_IPHONE
                        string adUnitId = "INSERT_IOS_BANNER_AD_UNIT_ID_HERE";
        #else
                        string adUnitId = "unexpected_platform";
        #endif

        // Create a smart banner at the top of the screen, in place of any earlier one.
        this.bannerView?.Destroy();
        this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        // Register for ad events.
        this.bannerView.OnAdLoaded += this.HandleAdLoaded;
        this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        this.bannerView.OnAdOpening += this.HandleAdOpened;
        this.bannerView.OnAdClosed += this.HandleAdClosed;
        this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
        // Load a banner ad.
        this.bannerView.LoadAd(this.createAdRequest());
    }

    public void RequestInterstitial()
    {
        #if UNITY_EDITOR
                string adUnitId = "unused";
        #elif UNITY_ANDROID
                        string adUnitId = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE";
        #elif UNITY_IPHONE
                        string adUnitId = "INSERT_IOS_INTERSTITIAL_AD_UNIT_ID_HERE";
        #else
                        string adUnitId = "unexpected_platform";
        #endif

        // Create an interstitial, in place of any earlier one.
        this.interstitial?.Destroy();
        this.interstitial = new InterstitialAd(adUnitId);
        // Register for ad events.
        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
        // Load an interstitial ad.
        this.interstitial.LoadAd(this.createAdRequest());
    }

    // Returns an ad request with custom ad targeting.
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }

    private void RequestRewardBasedVideo()
    {
        #if UNITY_EDITOR
                string adUnitId = "unused";
        #elif UNITY_ANDROID
                string adUnitId = "INSERT_ANDROID_REWARD_BASED_VIDEO_AD_UNIT_ID_HERE";
        #elif UNITY_IPHONE
                string adUnitId = "INSERT_IOS_REWARD_BASED_VIDEO_AD_UNIT_ID_HERE";
        #else
                string adUnitId = "unexpected_platform";
        #endif

        this.rewardBasedVideo.LoadAd(this.createAdRequest(), adUnitId);
    }


    public void ShowInterstitial()
    {
       if (this.interstitial != null && this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }
		public void ShowBanner() {
			bannerView?.Show ();
		}
    private void ShowRewardBasedVideo()
    {
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
        else
        {
            print("Reward based video ad is not ready yet.");
        }
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }

    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received.");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleRewardBasedVideoFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion
}
