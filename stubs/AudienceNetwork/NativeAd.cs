// Stand-in for the Facebook Audience Network SDK's NativeAd (plain test ad: loads at once with a placeholder ad and blank images; not the real SDK).
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork
{
	public class NativeAd : IDisposable
	{
		readonly string placementId;

		public NativeAd(string placementId) { this.placementId = placementId; }

		public string Title { get { return "Test Ad"; } }
		public string SocialContext { get { return "Audience Network"; } }
		public string CallToAction { get { return "Install"; } }
		public string IconImageURL { get { return "icon"; } }
		public string CoverImageURL { get { return "cover"; } }
		public string AdChoicesImageURL { get { return "adchoices"; } }
		public Texture IconImage { get; private set; }
		public Texture CoverImage { get; private set; }
		public Texture AdChoicesImage { get; private set; }

		public Action NativeAdDidLoad { get; set; }
		public Action<string> NativeAdDidFailWithError { get; set; }
		public Action NativeAdWillLogImpression { get; set; }
		public Action NativeAdDidClick { get; set; }

		public void RegisterGameObjectForImpression(GameObject gameObject, Button[] clickableButtons, Camera camera) { }

		public void LoadAd()
		{
			Engine.Print("audiencenetwork: native ad loaded " + placementId);
			// Calls NativeAdDidLoad at once inside LoadAd in this stub, while the Audience Network
			// SDK loads the ad over the network and reports later.
			NativeAdDidLoad();
		}

		public IEnumerator LoadIconImage(string url) { IconImage = Blank(url); yield break; }
		public IEnumerator LoadCoverImage(string url) { CoverImage = Blank(url); yield break; }
		public IEnumerator LoadAdChoicesImage(string url) { AdChoicesImage = Blank(url); yield break; }

		public void Dispose() { }

		static Texture Blank(string name) { return new Texture { name = name }; }
	}
}
