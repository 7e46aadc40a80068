// Builds the boot scene that Unity would load first: the screen and popup parents, the transition, the Adfurikun utility and
// the object holding GameInitManager with every boot-time manager.
using Casual.Advertisements;
using Casual.GameCenter;
using Dortefen.PageFlow;
using UnityEngine;
using static Host.Build;

namespace Host
{
	static class BootScene
	{
		/// <summary>
		/// Parents and the transition come first, then one GameManagers object gets every manager.
		/// Each Add call sets the named serialized fields from name/value pairs by reflection, and
		/// throws MissingMemberException when a name matches no field or writable property.
		/// </summary>
		public static void Build()
		{
			Obj("UIScreenParent");
			Obj("BGScreenParent");
			Obj("MainScreenParent");
			Obj("UIPopupParent");
			Add<EMTransition>(Obj("TransitionObj"));
			Add<AdfurikunMovieRewardUtility>(Obj("AdfurikunMovieRewardUtility"));

			GameObject managers = Obj("GameManagers");
			// nextSceenId 1000 is the id of the logo screen that Screens registers as
			// Screen/UI/UI_1000. The flow logic asset names the class FlowLogic_Common.
			Add<GameInitManager>(managers, "verNo", "1.0.0", "nextSceenId", "1000", "flowLogic", Logic("FlowLogic_Common"));
			Add<PageFlowManager>(managers);
			Add<PageFlowDataStorage>(managers);
			Add<SoundManager>(managers);
			Add<SoundPlayManager>(managers);
			Add<SaveDataManager>(managers);
			Add<CommonDataStorage>(managers);
			Add<DebugManager>(managers);
			Add<ResourcesLoadManager>(managers);
			Sprite[] dumbbells = new Sprite[12];
			// Sprites are named Dumbbell/dumbbell0 through Dumbbell/dumbbell11, one per index.
			for (int i = 0; i < dumbbells.Length; i++) dumbbells[i] = Art("Dumbbell/dumbbell" + i);
			Add<CharacterResourceManager>(managers, "dumbbellSprits", dumbbells);
			Add<GyroManager>(managers);
			Add<NotificationManager>(managers);
			Add<OmotenashiManager>(managers);
			Add<ReviewMeManager>(managers, "googlePlayAppId", "com.dortefen.acid");
			Add<AchievementManager>(managers);
			Add<LeaderboardManager>(managers);
			Add<GameCenterServiceManager>(managers);
			// Each ad unit id goes through AdUnit, and the list of test device ids is left empty.
			Add<AdMobManager>(managers, "adMobBanner", AdUnit("ca-app-pub-3940256099942544/6300978111"),
				"adMobInterstitial", AdUnit("ca-app-pub-3940256099942544/1033173712"), "adMobTestDeviceIds", new string[0]);
			Add<UnityAdsManager>(managers, "unityAdsAndroidGameId", "1234567");
			Add<AdfurikunMovieManager>(managers);
			Add<AdManager>(managers, "interstitialIntervalCount", 3, "adVisibleMode", AdManager.AdMode.Normal);
		}

		/// <summary>
		/// Only androidAdUnitId is set, so the other AdMobAdInfo fields keep their defaults.
		/// </summary>
		static AdMobManager.AdMobAdInfo AdUnit(string androidId)
		{
			AdMobManager.AdMobAdInfo info = new AdMobManager.AdMobAdInfo();
			Set(info, "androidAdUnitId", androidId);
			return info;
		}
	}
}
