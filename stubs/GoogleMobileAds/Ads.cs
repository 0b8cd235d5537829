// Stand-in for the mobile ads plugin's ad classes: not the plugin, and there is no ad network. Every
// request loads at once, and each ad shown or destroyed writes a line to standard output instead.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";
        public readonly List<string> testDevices = new List<string>(), keywords = new List<string>();
        public readonly Dictionary<string, string> extras = new Dictionary<string, string>();
        public Gender gender;
        public DateTime? birthday;
        public bool? childDirected;

        public class Builder
        {
            private readonly AdRequest request = new AdRequest();

            public Builder AddTestDevice(string deviceId) { request.testDevices.Add(deviceId); return this; }

            public Builder AddKeyword(string keyword) { request.keywords.Add(keyword); return this; }

            public Builder SetGender(Gender gender) { request.gender = gender; return this; }

            public Builder SetBirthday(DateTime birthday) { request.birthday = birthday; return this; }

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { request.childDirected = tagForChildDirectedTreatment; return this; }

            public Builder AddExtra(string key, string value) { request.extras[key] = value; return this; }

            public AdRequest Build() { return request; }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    // Not a plugin type: what the three kinds of ad share here.
    public abstract class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        /// <summary>
        /// This is never raised here, since every load succeeds; the plugin raises it when a
        /// request fails.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected string adUnitId;
        protected bool loaded;

        protected void Load()
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // A loaded ad is shown once; it reports whether it was.
        protected bool Open(string kind)
        {
            if (!loaded) return false;
            loaded = false;
            Console.WriteLine("Ad: " + kind + " " + adUnitId + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            return true;
        }

        // A loaded ad is taken down once.
        protected void Remove(string kind)
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("Ad: " + kind + " " + adUnitId + " destroyed");
        }

        protected void Close()
        {
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        private readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        /// <summary>
        /// The request is ignored here; the plugin sends it with the load.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Load();
            Show();
        }

        // A banner stays up until it is destroyed.
        public void Show()
        {
            if (loaded) Console.WriteLine("Ad: banner " + adUnitId + " shown at " + position);
        }

        public void Destroy()
        {
            Remove("banner");
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
            // No OnAdClosed follows here, while the plugin raises it when the user dismisses the
            // interstitial.
            Open("interstitial");
        }

        public void Destroy()
        {
            Remove("interstitial");
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        public void Show()
        {
            if (!Open("rewarded video")) return;
            // Start, a reward of fixed type and amount, and closing all happen in one call here,
            // while the plugin rewards only after the video is watched and closes when the user
            // dismisses it.
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            Close();
        }
    }
}
