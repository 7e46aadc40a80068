// Builds the title's popup prefabs that PopupManager loads by name: TopUI, Settings, ReviewMe, Omotenashi.
using Dortefen.Localize;
using UnityEngine;
using UnityEngine.UI;
using uTools;
using static Host.Build;

namespace Host
{
	/// <summary>
	/// Only Register is called from outside; PopupButton is a private helper for the buttons that
	/// open another popup.
	/// </summary>
	static class TitlePopups
	{
		public static void Register()
		{
			// TopUI holds the title, the best score and the buttons to the other screens; the
			// score label and the character-select tween stay in locals because ViewTop receives
			// them at the end.
			GameObject top = Obj("TopUI");
			Add<UILocalize>(Label("Title", top).gameObject, "key", "title");
			Text best = Label("BestScoreLabel", top, "0");
			PopupButton("SettingsButton", top, "Settings");
			// The tween is added disabled, so it does not play until something enables it; ViewTop
			// gets it inside a one-element array.
			uTweener newCharacter = Add<uTweener>(PopupButton("CharacterSelectButton", top, "CharacterSelect").gameObject, "enabled", false);
			PopupButton("AchievementButton", top, "Achievement");
			// The ranking button does not open a popup: it gets RankingButtonInInteractable, which
			// is handed the button itself, and OfficialModeInActive.
			Button ranking = Btn("RankingButton", top);
			Add<RankingButtonInInteractable>(ranking.gameObject, "buttonObj", ranking);
			Add<OfficialModeInActive>(ranking.gameObject);
			GameObject share = Obj("ShareIcon", top);
			// ShareIcon holds two child images, one named for each platform, and both are handed
			// to ChangeShareIcon.
			Add<ChangeShareIcon>(share, "ShareIconIOS", Child<Image>("ShareIconIOS", share), "ShareIconAndroid", Child<Image>("ShareIconAndroid", share));
			Add<NotInJapaneseInActive>(Obj("JapaneseOnlyBanner", top));
			Add<ViewTop>(top, "bestScoreLabel", best, "characterSelectButtonAnimations", new[] { newCharacter });
			Prefab("Popup/TopUI", top);

			// The view component is added first because the toggle and button listeners below
			// close over it.
			GameObject settings = Obj("Settings");
			ViewSettings view = Add<ViewSettings>(settings);
			// Both toggles start on, and each change calls the view's volume method; the toggle's
			// new value is not passed on.
			Toggle bgm = Child<Toggle>("BgmToggle", settings, true, "isOn", true);
			bgm.onValueChanged.AddListener(on => view.SetBgmVolume());
			Toggle se = Child<Toggle>("SeToggle", settings, true, "isOn", true);
			se.onValueChanged.AddListener(on => view.SetSeVolume());
			// The left and right buttons step the language by -1 and +1.
			Btn("LanguageLeft", settings, () => view.ChangeLanguage(-1));
			Text language = Label("LanguageLabel", settings);
			Btn("LanguageRight", settings, () => view.ChangeLanguage(1));
			// The close button calls view.Close and, through Button_Popup, also opens TopUI again.
			Add<Button_Popup>(Btn("CloseButton", settings, view.Close).gameObject, "popupName", "TopUI");
			Set(view, "bgmButton", bgm);
			Set(view, "bgmButtonLabel", Label("BgmLabel", bgm.gameObject));
			Set(view, "seButton", se);
			Set(view, "seButtonLabel", Label("SeLabel", se.gameObject));
			Set(view, "launguageText", language);
			// There is one font per language, in the order ja, en, ko, zh_tw, zh_cn; FontLocalize
			// picks a font by the language index, so this order must match the language order.
			Font[] fonts = { new Font("font_ja"), new Font("font_en"), new Font("font_ko"), new Font("font_zh_tw"), new Font("font_zh_cn") };
			Set(view, "launguageFontLocalize", Add<FontLocalize>(language.gameObject, "fonts", fonts));
			Prefab("Popup/Settings", settings);

			// Each of the three buttons is a Button_ReviewMe with a different answer; this popup
			// has no view component.
			GameObject review = Obj("ReviewMe");
			Add<Button_ReviewMe>(Btn("ReviewButton", review).gameObject, "answer", Button_ReviewMe.Answer.Review);
			Add<Button_ReviewMe>(Btn("NeverButton", review).gameObject, "answer", Button_ReviewMe.Answer.Never);
			Add<Button_ReviewMe>(Btn("LaterButton", review).gameObject, "answer", Button_ReviewMe.Answer.Later);
			Prefab("Popup/ReviewMe", review);

			// NewScore starts inactive, and the dialog's open tween is added disabled and passed
			// to ViewOmotenashi as openAnimation.
			GameObject omotenashi = Obj("Omotenashi");
			GameObject dialog = Obj("Dialog", omotenashi);
			GameObject achievement = Obj("AchievementInfo", dialog);
			GameObject newScore = Obj("NewScore", dialog, false);
			Add<Button_Omotenashi>(Btn("OmotenashiClose", dialog).gameObject);
			Add<ViewOmotenashi>(omotenashi, "dialogObj", dialog, "openAnimation", Add<uTweener>(dialog, "enabled", false),
				"achievementObj", achievement, "trophySprite", Child<Image>("Trophy", achievement),
				"titleText", Label("AchievementTitle", achievement), "detailText", Label("AchievementDetail", achievement),
				"newScoreObj", newScore, "newScoreText", new[] { Label("NewScoreText", newScore) });
			Prefab("Popup/Omotenashi", omotenashi);
		}

		// A button that opens a popup in place of the current ones (Button_Popup, driven by the touch messages).
		static Button PopupButton(string name, GameObject parent, string popup)
		{
			Button button = Btn(name, parent);
			Add<Button_Popup>(button.gameObject, "popupName", popup);
			return button;
		}
	}
}
