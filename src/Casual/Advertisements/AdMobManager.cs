/*
 * Holds one AdMob banner and one interstitial. Init builds both from the platform's ad unit ID;
 * the banner is loaded at the bottom and hidden until ShowBanner. Each closed interstitial is
 * destroyed and replaced by a freshly requested one. An empty ad unit ID leaves that ad null,
 * which the show and hide methods skip.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

namespace Casual.Advertisements
{
	public class AdMobManager : SingletonBehaviour<AdMobManager> {

		[Serializable]
		public class AdMobAdInfo {
			[SerializeField] internal string androidAdUnitId;
			[SerializeField] internal string iOSAdUnitId;
		}

		[SerializeField, Header ("AdMob Settings")]
		public AdMobAdInfo adMobBanner;
		public AdMobAdInfo adMobInterstitial;

		public string[] adMobTestDeviceIds;

		private bool isTest;
		private BannerView adMobBannerBannerView;
		private InterstitialAd adMobInterstitialAd;

		public void Init(bool isTest)
		{
			if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode ()) {
				return;
			}

			// Kept so the replacement interstitial in HandleAdClosed uses the same test setting.
			this.isTest = isTest;
			adMobBannerBannerView = CreateAdMobRequestBanner (adMobBanner, AdPosition.Bottom, isTest);
			adMobInterstitialAd = RequestInterstitial (adMobInterstitial, isTest);
		}

		public void ShowBanner ()
		{
			if (adMobBannerBannerView != null) {
				adMobBannerBannerView.Show ();
			}
		}

		public void HideBanner ()
		{
			if (adMobBannerBannerView != null) {
				adMobBannerBannerView.Hide ();
			}
		}

		private BannerView CreateAdMobRequestBanner(AdMobAdInfo adInfo, AdPosition adPosition, bool isTest)
		{
			var id = (Application.platform == RuntimePlatform.IPhonePlayer) ? adInfo.iOSAdUnitId : adInfo.androidAdUnitId;
			if (string.IsNullOrEmpty (id)) {
				return null;
			}
			var createAdMobRequestBanner = new BannerView (id, AdSize.SmartBanner, adPosition);

			AdRequest request;
			if (isTest)
			{
				AdRequest.Builder builder = new AdRequest.Builder ();
				// Test requests add the simulator plus every ID in adMobTestDeviceIds, so that
				// array must be set when isTest is true.
				builder.AddTestDevice ("SIMULATOR");      // Simulator.
				foreach (var testDeviceId in adMobTestDeviceIds)
				{
					builder.AddTestDevice (testDeviceId);
				}
				request = builder.Build ();
			}
			else
			{
				request = new AdRequest.Builder ().Build ();
			}

			createAdMobRequestBanner.LoadAd(request);
			// Hidden right after the load request, so the banner appears only when ShowBanner is
			// called.
			createAdMobRequestBanner.Hide ();
			return createAdMobRequestBanner;
		}

		private InterstitialAd RequestInterstitial(AdMobAdInfo adInfo, bool isTest)
		{
			var id = (Application.platform == RuntimePlatform.IPhonePlayer) ? adInfo.iOSAdUnitId : adInfo.androidAdUnitId;
			if (string.IsNullOrEmpty (id)) {
				return null;
			}
			var requestInterstitial = new InterstitialAd (id);

			AdRequest request;
			if (isTest)
			{
				AdRequest.Builder builder = new AdRequest.Builder ();
				builder.AddTestDevice ("SIMULATOR");      // Simulator.
				foreach (var testDeviceId in adMobTestDeviceIds)
				{
					builder.AddTestDevice (testDeviceId);
				}
				request = builder.Build ();
			}
			else
			{
				request = new AdRequest.Builder ().Build ();
			}

			requestInterstitial.LoadAd (request);

			// The handler is attached to each new instance and removed in HandleAdClosed, so only
			// one subscription is live per interstitial.
			requestInterstitial.OnAdClosed += HandleAdClosed;

			return requestInterstitial;
		}

		private void HandleAdClosed (object sender, EventArgs e)
		{
			// Works on the field, which still refers to the ad that just closed, before it is
			// replaced.
			adMobInterstitialAd.OnAdClosed -= HandleAdClosed;
			adMobInterstitialAd.Destroy ();

			adMobInterstitialAd = RequestInterstitial (adMobInterstitial, isTest);
		}

		public void ShowInterstitial ()
		{
			if (adMobInterstitialAd != null) {		
				adMobInterstitialAd.Show ();
			}
		}

		public bool IsLoadedInterstitial()
		{
			if (adMobInterstitialAd != null) {		
				return adMobInterstitialAd.IsLoaded();
			}
			return false;
		}

	}
}
