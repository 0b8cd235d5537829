/*
 * Internal client contracts behind the ad API. A loader takes a request and reports either a
 * loaded custom native template ad or a failure. A banner client is created with unit id, size and
 * position, then loaded, shown, hidden and destroyed, raising events as it loads, fails, opens,
 * closes or leaves the app. A template client exposes its id and its text and image assets by key,
 * and records clicks and impressions.
 */
using System;

namespace GoogleMobileAds.Common
{
	internal interface IAdLoaderClient
	{
		event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

		event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

		void LoadAd(GoogleMobileAds.Api.AdRequest request);
	}

	internal interface IBannerClient
	{
		event EventHandler<EventArgs> OnAdLoaded;

		event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

		event EventHandler<EventArgs> OnAdOpening;

		event EventHandler<EventArgs> OnAdClosed;

		event EventHandler<EventArgs> OnAdLeavingApplication;

		void CreateBannerView(string adUnitId, 
                              GoogleMobileAds.Api.AdSize adSize, 
                              GoogleMobileAds.Api.AdPosition position);

		void LoadAd(GoogleMobileAds.Api.AdRequest request);

		void ShowBannerView();

		void HideBannerView();

		void DestroyBannerView();
	}

	internal interface ICustomNativeTemplateClient
	{
		string GetTemplateId();

		/// <summary>
		/// Image assets are returned as raw bytes for the caller to decode.
		/// </summary>
		byte[] GetImageByteArray(string key);

		System.Collections.Generic.List<string> GetAvailableAssetNames();

		string GetText(string key);

		void PerformClick(string assetName);

		void RecordImpression();
	}
}
