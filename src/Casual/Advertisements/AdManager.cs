/*
 * Routes ad requests by adVisibleMode: no ads, placeholder GameObjects, or the AdMob, Unity Ads
 * and reward-movie managers in test or live form. Init, EnableAd, DisableAd and the movie methods
 * first check canRequest and the debug manager's official mode, and stop early if either blocks
 * ads. Interstitials share a counter: each show request raises interstitialIntervalNow, an ad
 * appears only when it reaches interstitialIntervalCount, and then the counter resets. Movie
 * requests report back through the caller's success and failure callbacks.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Casual.Advertisements
{
	public class AdManager : MonoBehaviour
	{
		public enum AdMode
		{
			None,
			Dummy,
			Test,
			Normal
		}

		public enum AdType
		{
			Footer = 0,
			Interstitial,
			Rectangle,
		}

		public enum AdInterstitialPattern
		{
			Interstitial,
		}

		public enum AdMoviePattern
		{
			AdfurikunMovie,
			UnityAdsMovie,
		}

		private static AdManager instance = null;

		public int interstitialIntervalCount;
		private int interstitialIntervalNow;

		[SerializeField, Header ("Dummy Ad Settings")]
		public GameObject dummyAdHeader;
		public GameObject dummyAdFooter;
		public GameObject dummyAdInterstitial;
		public GameObject dummyAdRectangle;

		[SerializeField]
		public GameObject dummyMovieAdObject;

		public bool automaticInit = true;
		public AdMode adVisibleMode = AdMode.Normal;
		private bool canRequest = true;
		
		/// <summary>
		/// Looks up the scene's AdManager on first use and caches it; the result is null while none
		/// exists, and the lookup repeats on each access until one does.
		/// </summary>
		public static AdManager Instance {
			get {
				if(AdManager.instance == null) {
					AdManager.instance = (AdManager)FindObjectOfType (typeof(AdManager));
				}
				return AdManager.instance;
			}
		}
		
		public int InterstitialIntervalNow {
			get { return interstitialIntervalNow; }
			set { interstitialIntervalNow = value; }
		}

		public bool CanRequest {
			get { return canRequest; }
			set { canRequest = value; }
		}

		private void Awake ()
		{
			if(automaticInit) {
				Init ();
			}
		}

		public void Init ()
		{
			if (!canRequest) {
				return;
			}

			if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode ()) {
				return;
			}

			// Placeholders are hidden in every mode; passing false for the interstitial skips the
			// counter and only deactivates it.
			SetActiveDummyAd(AdType.Footer, false);
			SetActiveDummyAd(AdType.Interstitial, false);
			SetActiveDummyAd(AdType.Rectangle, false);
			InterstitialIntervalInit();
			
			// The flag passed to the AdMob and Unity Ads managers is true only in Test mode; Dummy
			// and None start no SDK.
			if (adVisibleMode == AdMode.Normal)
			{
				SingletonBehaviour<AdMobManager>.Instance.Init(false);
				SingletonBehaviour<UnityAdsManager>.Instance.Init(false);
				SingletonBehaviour<AdfurikunMovieManager>.Instance.Init();
			}
			else if (adVisibleMode == AdMode.Test)
			{
				SingletonBehaviour<AdMobManager>.Instance.Init(true);
				SingletonBehaviour<UnityAdsManager>.Instance.Init (true);
				SingletonBehaviour<AdfurikunMovieManager>.Instance.Init();
			}
		}

		public void EnableAd (AdType adType)
		{
			if (!canRequest) {
				return;
			}

			if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode ()) {
				return;
			}

			if (adVisibleMode == AdMode.None)
			{
				return;
			}

			if (adVisibleMode == AdMode.Dummy)
			{
				SetActiveDummyAd(adType, true);
			}
			else
			{
				switch (adType)
				{
				case AdType.Footer:
					SingletonBehaviour<AdMobManager>.Instance.ShowBanner ();
					break;
				case AdType.Interstitial:
					// With interstitialIntervalCount 3 the counter goes 1, 2, 3 over three calls,
					// and only the third shows an ad and resets to 0; a count of 0 or 1 shows one
					// on every call.
					InterstitialIntervalCountUp();
					if(IsShowInterstitialInterval())
					{
						SingletonBehaviour<AdMobManager>.Instance.ShowInterstitial ();
						InterstitialIntervalInit();
					}
					break;
				case AdType.Rectangle:
					//Do nothing.
					break;
				default:
					//Do nothing.
					break;
				}

			}
		}

		public void DisableAd (AdType adType)
		{
			if (!canRequest) {
				return;
			}

			if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode ()) {
				return;
			}

			// None is not filtered here, so it takes the SDK branch like Test and Normal.
			if (adVisibleMode == AdMode.Dummy)
			{
				SetActiveDummyAd(adType, false);
			}
			else
			{
				switch (adType)
				{
				case AdType.Footer:
					SingletonBehaviour<AdMobManager>.Instance.HideBanner ();
					break;
				case AdType.Interstitial:
					//Do nothing.
					break;
				case AdType.Rectangle:
					//Do nothing.
					break;
				default:
					//Do nothing.
					break;
				}
			}
		}

		public void InterstitialIntervalInit ()
		{
			interstitialIntervalNow = 0;
		}

		public void InterstitialIntervalCountUp ()
		{
			Debug.Log("interstitialIntervalNow:" + interstitialIntervalNow);
			interstitialIntervalNow++;
		}

		public bool IsShowInterstitialInterval ()
		{
			// Uses >=, so a counter already past the target, for example after
			// interstitialIntervalCount is lowered, still shows on the next request.
			return interstitialIntervalNow >= interstitialIntervalCount;
		}

		private void SetActiveDummyAd (AdType adType, bool val)
		{
			switch (adType) {
			case AdType.Footer:
				if (dummyAdFooter != null) {
					dummyAdFooter.SetActive (val);
				}
				break;
			case AdType.Interstitial:
				if (dummyAdInterstitial != null) {
					if (val) {
						// Dummy interstitials follow the same interval as real ones and share the
						// counter.
						InterstitialIntervalCountUp();
						if(IsShowInterstitialInterval())
						{
							dummyAdInterstitial.SetActive(val);
							InterstitialIntervalInit();
						}
					} else {
						dummyAdInterstitial.SetActive(val);
					}
				}
				break;
			case AdType.Rectangle:
				if (dummyAdRectangle != null) {
					dummyAdRectangle.SetActive (val);
				}
				break;
			}
		}

		public void ShowMovieAd (AdMoviePattern pattern, UnityAction closeAfterSuccessCallback = null, UnityAction closeAfterFailedCallback = null)
		{
			// When requests are off, neither callback runs; in official mode the failure callback
			// does.
			if (!canRequest) {
				return;
			}

			if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode ()) {
				if (closeAfterFailedCallback != null) {
					closeAfterFailedCallback ();
				}
				return;
			}

			switch (adVisibleMode) {
			case AdMode.Test:
			case AdMode.Normal:
				
				if (pattern == AdMoviePattern.AdfurikunMovie) {
					SingletonBehaviour<AdfurikunMovieManager>.Instance.PlayAdMovie(closeAfterSuccessCallback, closeAfterFailedCallback);
				} else if (pattern == AdMoviePattern.UnityAdsMovie) {
					SingletonBehaviour<UnityAdsManager>.Instance.ShowAd(closeAfterSuccessCallback, closeAfterFailedCallback);
				}

				break;
			case AdMode.Dummy:

				// In Dummy mode the success callback fires right after the placeholder is shown,
				// not when it closes.
				dummyMovieAdObject.SetActive (true);

				if (closeAfterSuccessCallback != null) {
					closeAfterSuccessCallback ();
				}
					
				break;
			case AdMode.None:

				if (closeAfterSuccessCallback != null) {
					closeAfterSuccessCallback ();
				}

				break;
			}
		}

		public bool IsPreparedMovieReward (AdMoviePattern pattern) {

			if (!canRequest) {
				return false;
			}

			if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode ()) {
				return false;
			}

			switch (adVisibleMode) {
			case AdMode.Test:
			case AdMode.Normal:

				if (pattern == AdMoviePattern.AdfurikunMovie) {
					return SingletonBehaviour<AdfurikunMovieManager>.Instance.IsPreparedMovieReward ();
				} else if (pattern == AdMoviePattern.UnityAdsMovie) {
					return SingletonBehaviour<UnityAdsManager>.Instance.IsReady();
				}

				break;
			case AdMode.Dummy:
				return true;
			case AdMode.None:
				return true;
			}

			// Reached only for pattern values outside the two named ones, which then count as
			// ready.
			return true;
		}

	}
}
