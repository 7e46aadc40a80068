/*
 * Shows a native ad in uGUI elements. Start picks the iOS or Android placement ID, wires the
 * ad-choices button and, if automaticLoad is set, calls Show. Show disposes any previous ad and
 * its textures. Then, by AdManager mode, it either activates a dummy object or creates a NativeAd
 * whose load delegate activates the real layout, fills the texts and starts image downloads. Each
 * image has a polling coroutine that copies the texture into its RawImage once the SDK has it, and
 * Hide and OnDestroy dispose the current ad.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Casual.Advertisements;

namespace AudienceNetwork
{
	public class FacebookAdNativeUIView : MonoBehaviour
	{
		[SerializeField]
		private bool automaticLoad = true;

		[SerializeField]
		private string nativePlacementIdAndroid = "YOUR_PLACEMENT_ID";
		[SerializeField]
		private string nativePlacementIdIOS = "YOUR_PLACEMENT_ID";
		[SerializeField]
		private GameObject dummyAdObj;

		[SerializeField]
		private GameObject enableParentObj;

		private string nativePlacementId;
		private NativeAd nativeAd;

		[Header("Text:")]
		public Text title;
		public Text socialContext;
		public Text adLabel;
		public string adLabelText = "PR";

		[Header("Images:")]
		public RawImage coverImage;
		public RawImage iconImage;

		[Header("Buttons:")]
		public Text callToAction;
		public Button callToActionButton;
		public RawImage adChoicesImage;
		public Button adChoicesButton;

		private void Start()
		{
			ClearnAdObjs ();
			// Any platform other than iPhone, the editor included, gets the Android placement ID.
			nativePlacementId = (Application.platform == RuntimePlatform.IPhonePlayer) ? nativePlacementIdIOS : nativePlacementIdAndroid;

			// Wire up the adChoicesButton
			adChoicesButton.onClick.AddListener(() =>
				{
					Application.OpenURL("https://m.facebook.com/ads/ad_choices");
				}
			);

			if (automaticLoad) {
				Show ();
			}
		}

		// Clean up native ad when scene is destroyed
		void OnDestroy()
		{
			Hide ();
			Debug.Log ("NativeAdTest was destroyed!");
		}


		// Clear text and set all the NativeUI objects to inactive
		void ClearnAdObjs()
		{
			dummyAdObj.SetActive (false);
			enableParentObj.SetActive (false);

			// Unity's implicit bool check skips fields left unassigned in the inspector.
			if (title)
				title.text = string.Empty;
			if (socialContext)
				socialContext.text = string.Empty;
			if (adLabel)
				adLabel.text = string.Empty;
			if (callToAction)
				callToAction.text = string.Empty;
			if (coverImage)
				coverImage.color = Color.white;
			if (iconImage)
				iconImage.color = Color.white;
			if (adChoicesImage)
				adChoicesImage.color = Color.white;
		}

		// Initialize the Native Ad
		public void Show()
		{
			// Nothing happens in official mode or while AdManager.CanRequest is false; any ad
			// already shown is left as it is.
			if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode ()) {
				return;
			}

			if (!AdManager.Instance.CanRequest) {
				return;
			}
			// Disposing the previous ad and destroying its textures first means repeated calls
			// don't leave earlier ads or downloaded images alive.
			Hide();
			if (iconImage) {
				Destroy(iconImage.texture);
			}
			if (coverImage)
				Destroy(coverImage.texture);
			if (adChoicesImage)
				Destroy(adChoicesImage.texture);
			GC.Collect ();
			
			// Dummy mode shows only the placeholder, Test and Normal hide both objects until the
			// real ad loads, and any other mode, None included, leaves both hidden.
			if (AdManager.Instance.adVisibleMode == AdManager.AdMode.Dummy) {
                dummyAdObj.SetActive (true);
                enableParentObj.SetActive (false);
            } else if (AdManager.Instance.adVisibleMode == AdManager.AdMode.Test || AdManager.Instance.adVisibleMode == AdManager.AdMode.Normal) {

                dummyAdObj.SetActive (false);
                enableParentObj.SetActive (false);

				nativeAd = new NativeAd(nativePlacementId);

				// Only the call-to-action button is registered as clickable, and the impression is
				// tied to this GameObject and Camera.main.
				nativeAd.RegisterGameObjectForImpression(gameObject, new Button[]{callToActionButton}, Camera.main);

				// Set the Facebook SDK delegates
				nativeAd.NativeAdDidLoad = delegate() {
					Debug.Log("Loading images...");

					enableParentObj.SetActive (true);

					if (iconImage)
					{
						// Each pair starts the SDK download and a coroutine that waits for its
						// result; both run on this MonoBehaviour.
						StartCoroutine(nativeAd.LoadIconImage(nativeAd.IconImageURL));
						StartCoroutine(SetIconImageCoroutine());
					}
					if (coverImage)
					{
						StartCoroutine(nativeAd.LoadCoverImage(nativeAd.CoverImageURL));
						StartCoroutine(SetCoverImageCoroutine());
					}
					if (adChoicesImage)
					{
						StartCoroutine(nativeAd.LoadAdChoicesImage(nativeAd.AdChoicesImageURL));
						StartCoroutine(SetAdChoicesImageCoroutine());
					}

					if (title)
						title.text = ReplaceTitleTextAbbreviate(nativeAd.Title);
					if (socialContext)
						socialContext.text = nativeAd.SocialContext;
					if (adLabel)
						adLabel.text = adLabelText;
					if (callToAction)
						callToAction.text = nativeAd.CallToAction;
				};
				nativeAd.NativeAdDidFailWithError = delegate(string error)
				{
					Debug.Log("Native ad failed to load with error: " + error);
				};
				nativeAd.NativeAdWillLogImpression = delegate() {
					Debug.Log("Native ad logged impression.");
				};
				nativeAd.NativeAdDidClick = delegate() {
					Debug.Log("Native ad clicked.");
				};

				nativeAd.LoadAd ();

			} else {
				dummyAdObj.SetActive (false);
                enableParentObj.SetActive (false);
			}

		}


		// Hide the Native Ad
		public void Hide()
		{
			dummyAdObj.SetActive (false);
			enableParentObj.SetActive (false);
			if (nativeAd != null) {
				nativeAd.Dispose();
			}
		}

		// Coroutine to show images on the UI when they are avialable
		IEnumerator SetCoverImageCoroutine()
		{
			// Polls once per frame until the SDK exposes the texture; if it never arrives, the
			// loop keeps running for as long as the coroutine does.
			while (true) {
				if (nativeAd != null && nativeAd.CoverImage != null) {
					coverImage.texture = nativeAd.CoverImage;
					break;
				}
				yield return null;
			}
		}
		IEnumerator SetIconImageCoroutine()
		{
			while (true) {
				if (nativeAd != null && nativeAd.IconImage != null) {
					iconImage.texture = nativeAd.IconImage;
					break;
				}
				yield return null;
			}
		}
		IEnumerator SetAdChoicesImageCoroutine()
		{
			while (true) {
				if (nativeAd != null && nativeAd.AdChoicesImage != null) {
					adChoicesImage.texture = nativeAd.AdChoicesImage;
					break;
				}
				yield return null;
			}
		}

		string ReplaceTitleTextAbbreviate (string text)
		{
			string replaceTitleText = text;
			const int capacityLimit = 20;
			// Titles longer than 20 characters are cut: a 25-character title becomes its first 20
			// characters plus "...", 23 in all; a title of exactly 20 characters, an empty one or
			// null passes through unchanged.
			if (!string.IsNullOrEmpty (text) && text.Length > capacityLimit) {
				replaceTitleText = text.Substring (0, capacityLimit) + "...";
			}
			return replaceTitleText;
		}
	}
}
