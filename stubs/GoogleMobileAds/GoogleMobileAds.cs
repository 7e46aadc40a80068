// Stand-in for the Google Mobile Ads (AdMob) SDK (plain test ads: banner show/hide and interstitial show print; not the real SDK).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		bool shown;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { }

		public void Show()
		{
			if (!shown) Engine.Print("admob: banner shown " + adUnitId);
			shown = true;
		}

		public void Hide()
		{
			if (shown) Engine.Print("admob: banner hidden " + adUnitId);
			shown = false;
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		/// <summary>
		/// Marked loaded at once in this stub; the SDK loads the ad over the network.
		/// </summary>
		public void LoadAd(AdRequest request) { loaded = true; }

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Engine.Print("admob: interstitial shown " + adUnitId);
			// Raises OnAdClosed at once here, while the SDK raises it when the user closes the ad.
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}

		public void Destroy() { loaded = false; }
	}
}
