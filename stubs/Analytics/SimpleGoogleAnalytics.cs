// Stand-in for the SimpleGoogleAnalytics service client (plain: prints each hit when CanRequest; nothing is sent; not the real service).
using UnityEngine;

namespace Dortefen.Analytics
{
	public class SimpleGoogleAnalytics
	{
		public static readonly SimpleGoogleAnalytics Instance = new SimpleGoogleAnalytics();

		public bool CanRequest { get; set; }

		public void TrackScreenview(string screenName)
		{
			if (CanRequest) Engine.Print("analytics: screenview " + screenName);
		}

		public void TrackEvent(string category, string action, string label, int value)
		{
			if (CanRequest) Engine.Print("analytics: event " + category + " / " + action + " / " + label + " / " + value);
		}
	}
}
