// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements; plain test ad: ready after Initialize, Show finishes at once; not the real SDK).
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Engine.Print("unityads: initialized " + gameId + (testMode ? " (test mode)" : ""));
		}

		public static bool IsReady() { return isInitialized; }

		public static void Show(ShowOptions showOptions)
		{
			ShowResult result = IsReady() ? ShowResult.Finished : ShowResult.Failed;
			Engine.Print("unityads: show " + result);
			showOptions.resultCallback(result);
		}
	}
}
