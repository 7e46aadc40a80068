// Builds the after-game popup prefabs that PopupManager loads by name: GameOverPanel, Gacha, Gift (and, through
// CollectionPopups, CharacterSelect, Achievement and the character art).
using AudienceNetwork;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using uTools;
using static Host.Build;

namespace Host
{
	static class ResultPopups
	{
		/// <summary>
		/// The three result popups are built first, then CollectionPopups registers the remaining
		/// popups and the character art.
		/// </summary>
		public static void Register()
		{
			GameOverPanel();
			Gacha();
			Gift();
			CollectionPopups.Register();
		}

		static void GameOverPanel()
		{
			GameObject result = Obj("GameOverPanel");
			// The view comes first so its methods can be button listeners. Its fields are filled
			// by Set once the objects they point to exist.
			ViewResult view = Add<ViewResult>(result);
			GameObject score = Obj("Score", result);
			GameObject newScore = Obj("NewScore", result, false);
			Text bestScore = Label("BestScoreLabel", result);
			Text coin = Label("CoinLabel", result);
			// RetryButton has no uGUI Button; only its PageFlowButton answers a tap. It goes to
			// screen id 2000 with the FlowLogic_3000 logic asset.
			Add<PageFlowButton>(Obj("RetryButton", result), "nextSceenId", "2000", "flowLogic", Logic("FlowLogic_3000"));
			Button gacha = PopupButton("GachaButton", result, "Gacha");
			Button gift = PopupButton("GiftButton", result, "Gift");
			// Under the gift button, Take starts shown and Timer starts hidden.
			GameObject take = Obj("Take", gift.gameObject);
			GameObject timer = Obj("Timer", gift.gameObject, false);
			// A uGUI button whose click calls the view's PlayAdMovie.
			GameObject adMovie = Btn("AdMovieButton", result, view.PlayAdMovie).gameObject;
			GameObject adMovieCoin = Obj("AdMovieCoin", result, false);
			Set(view, "scoreObj", score);
			Set(view, "scoreLabel", Label("ScoreLabel", score));
			Set(view, "newScoreObj", newScore);
			// newScoreText takes an array; here it holds one label.
			Set(view, "newScoreText", new[] { Label("NewScoreLabel", newScore) });
			Set(view, "bestScoreLabel", bestScore);
			Set(view, "nowCoinText", coin);
			Set(view, "gachaButton", gacha);
			// The gacha button's tweener starts disabled.
			Set(view, "gachaButtonAnimation", Add<uTweener>(gacha.gameObject, "enabled", false));
			Set(view, "giftButton", gift);
			Set(view, "takeGiftObj", take);
			Set(view, "timerGiftObj", timer);
			Set(view, "giftTimeText", Label("GiftTimeLabel", timer));
			Set(view, "adMovieButton", adMovie);
			Set(view, "adMovieGetCoinObj", adMovieCoin);
			Set(view, "adMovieGetCoinText", Label("AdMovieCoinLabel", adMovieCoin));
			// Anim gives the hidden coin object a one-second clip.
			Set(view, "adMovieCoinAnimation", Anim(adMovieCoin, 1f));
			NativeAd(result);
			Prefab("Popup/GameOverPanel", result);
		}

		// The Audience Network native ad panel under the result (FacebookAdNativeUIView's Start wires adChoicesButton itself).
		static void NativeAd(GameObject parent)
		{
			// DummyAd sits beside NativeAdPanel. Every label, image and button the view uses sits
			// under NativeAdPanel.
			GameObject ad = Obj("NativeAd", parent);
			GameObject shown = Obj("NativeAdPanel", ad);
			Button callToAction = Btn("CallToActionButton", shown);
			Button adChoices = Btn("AdChoicesButton", shown);
			Add<FacebookAdNativeUIView>(ad, "nativePlacementIdAndroid", "test_placement_android",
				"dummyAdObj", Obj("DummyAd", ad), "enableParentObj", shown,
				"title", Label("AdTitle", shown), "socialContext", Label("AdSocialContext", shown), "adLabel", Label("AdLabel", shown),
				"coverImage", Child<RawImage>("AdCoverImage", shown), "iconImage", Child<RawImage>("AdIconImage", shown),
				"callToAction", Label("CallToActionLabel", callToAction.gameObject), "callToActionButton", callToAction,
				"adChoicesImage", Child<RawImage>("AdChoicesImage", adChoices.gameObject), "adChoicesButton", adChoices);
		}

		static void Gacha()
		{
			GameObject gacha = Obj("Gacha");
			ViewGacha view = Add<ViewGacha>(gacha);
			Text possession = Label("PossessionLabel", gacha);
			// The possession and name labels each get a tweener that starts disabled.
			Add<uTweener>(possession.gameObject, "enabled", false);
			Text name = Label("CharacterNameLabel", gacha);
			Add<uTweener>(name.gameObject, "enabled", false);
			GameObject eggDrop = Obj("EggDrop", gacha);
			// The egg starts inactive, and its click calls view.EggTap.
			GameObject egg = Btn("Egg", gacha, view.EggTap, false).gameObject;
			Child<Image>("Egg_Normal", egg);
			GameObject eggOpen = Obj("EggOpen", gacha);
			Child<Image>("Egg_Top", eggOpen);
			Child<Image>("Egg_Bottom", eggOpen);
			GameObject jump = Obj("CharacterJump", gacha);
			GameObject sweat = Obj("CharacterSweat", gacha);
			GameObject uiDrop = Obj("GachaMenu", gacha);
			Button retry = Btn("GachaRetry", uiDrop, view.Retry);
			Btn("GachaClose", uiDrop, view.Close);
			Set(view, "parentObj", gacha);
			Set(view, "nowCoinText", Label("CoinLabel", gacha));
			Set(view, "posessionCharacter", possession);
			Set(view, "characterNameLabel", name);
			// GachaMachine is the only entry in firstActiveObjs.
			Set(view, "firstActiveObjs", new[] { Obj("GachaMachine", gacha) });
			Set(view, "eggDropAnime", Anim(eggDrop, 1f));
			// The tap animation plays on the egg button itself.
			Set(view, "tapEggAnime", Anim(egg, 0.5f));
			Set(view, "tapEggParent", Obj("TapEggParent", gacha));
			Set(view, "eggOpenAnime", Anim(eggOpen, 1f));
			Set(view, "characterJumpAnime", Anim(jump, 0.5f));
			Set(view, "jumpImage", Child<Image>("JumpImage", jump));
			// The sweat Animator gets a one-second clip with no timed events.
			Set(view, "characterSweatAnime", Add<Animator>(sweat, "clip", Clip("sweat", 1f)));
			// Three same-named Walk images sit under CharacterSweat; the host tells them apart as
			// Walk#1 to Walk#3.
			Set(view, "walkImages", new[] { Child<Image>("Walk", sweat), Child<Image>("Walk", sweat), Child<Image>("Walk", sweat) });
			Set(view, "uiDropObj", uiDrop);
			Set(view, "newCharacterObj", Obj("New", gacha));
			Set(view, "retryButton", retry.gameObject);
			Set(view, "gachaButtonAnimation", Add<uTweener>(retry.gameObject, "enabled", false));
			// Each sprite set holds five blank sprites, for example egg0 to egg4.
			Set(view, "eggColorSprites", Sprites("egg"));
			Set(view, "openTopEggColorSprites", Sprites("egg_top"));
			Set(view, "openBottomEggColorSprites", Sprites("egg_bottom"));
			Prefab("Popup/Gacha", gacha);
		}

		static void Gift()
		{
			GameObject gift = Obj("Gift");
			ViewGift view = Add<ViewGift>(gift);
			// The gift egg is a button whose click calls GiveGift. The same egg object also
			// carries the drop animation.
			GameObject egg = Btn("Egg", gift, view.GiveGift).gameObject;
			GameObject close = Btn("GiftClose", gift, view.Close).gameObject;
			GameObject getCoin = Obj("GetCoin", gift, false);
			GameObject timer = Obj("GiftTimer", gift, false);
			Set(view, "parentObj", gift);
			Set(view, "closeButtonObj", close);
			Set(view, "nowCoinText", Label("CoinLabel", gift));
			Set(view, "getCoinText", Label("GetCoinLabel", getCoin));
			Set(view, "timeText", Label("GiftTimeLabel", timer));
			// GetCoin starts inactive and GiftClose starts active; both are listed for the view.
			Set(view, "openAfterActiveObjs", new[] { getCoin, close });
			Set(view, "timerObj", timer);
			Set(view, "eggDropAnime", Anim(egg, 1f));
			// TapEgg and EggOpen are built inline; the view's fields are their only handles.
			Set(view, "tapEggAnime", Anim(Obj("TapEgg", gift), 0.5f));
			Set(view, "eggOpenAnime", Anim(Obj("EggOpen", gift), 1f));
			Prefab("Popup/Gift", gift);
		}

		// A button that opens a popup over the current ones (Button_Popup, driven by the touch messages).
		static Button PopupButton(string name, GameObject parent, string popup)
		{
			Button button = Btn(name, parent);
			// isPopupDestroy is set to false on the Button_Popup.
			Add<Button_Popup>(button.gameObject, "popupName", popup, "isPopupDestroy", false);
			return button;
		}

		// An Animation that plays a clip of that length when enabled.
		static Animation Anim(GameObject obj, float seconds)
		{
			// The clip takes the object's name and has no timed events.
			return Add<Animation>(obj, "clip", Clip(obj.name, seconds));
		}

		// One blank sprite per egg colour (White, Pink, Black, Red, Gold).
		static Sprite[] Sprites(string name)
		{
			// For example, Sprites("egg_top") gives egg_top0 to egg_top4.
			Sprite[] sprites = new Sprite[5];
			for (int i = 0; i < sprites.Length; i++) sprites[i] = Art(name + i);
			return sprites;
		}
	}
}
