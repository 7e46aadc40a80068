// Builds the title's collection popups (CharacterSelect, Achievement) and the blank character art
// Character/<prefab name>/walk1..3, attack1..3 that the scripts read sprites from.
using UnityEngine;
using UnityEngine.UI;
using uTools;
using static Host.Build;

namespace Host
{
	static class CollectionPopups
	{
		/// <summary>
		/// Registers the two popup prefabs, then six sprite objects for each character setting. For
		/// a prefab name X these are Character/X/walk1 through Character/X/attack3, so the number
		/// of registrations is six times the number of entries.
		/// </summary>
		public static void Register()
		{
			CharacterSelect();
			Achievement();
			foreach (CharacterData data in CharacterManager.characterSettingData)
				foreach (string part in new[] { "walk1", "walk2", "walk3", "attack1", "attack2", "attack3" })
				{
					string path = "Character/" + data.GetCharacterPrefabName() + "/" + part;
					// With a null parent, Child builds a root object. Its blank sprite is named by
					// the same path it is registered under.
					Prefab(path, Child<SpriteRenderer>(part, null, true, "sprite", Art(path)).gameObject);
				}
		}

		static void CharacterSelect()
		{
			GameObject select = Obj("CharacterSelect");
			// The close animation is a uTweener that starts disabled. The view is added before the
			// close button because Btn needs view.Close as its listener.
			CharacterSelectView view = Add<CharacterSelectView>(select, "posessionCharacter", Label("PossessionLabel", select),
				"closeAnimation", Add<uTweener>(select, "enabled", false));
			Btn("CharacterSelectClose", select, view.Close);
			// The item template begins as its own root; List moves it under the scroll content.
			GameObject item = Obj("CharacterItem");
			Button_CharacterSelect button = Child<Button_CharacterSelect>("CharacterButton", item);
			Add<CharacterSelectContentsView>(item, "buttonObj", button, "characterNameLabel", Label("CharacterName", item),
				"newAnimator", Child<Animator>("New", item),
				"walkImages", new[] { Child<Image>("Walk", item), Child<Image>("Walk", item), Child<Image>("Walk", item) });
			// The controller sits on the content object that List returns, with one item per
			// character setting.
			Add<CharacterSelectControllerLimited>(List(select, item, CharacterManager.characterSettingData.Length));
			Prefab("Popup/CharacterSelect", select);
		}

		static void Achievement()
		{
			GameObject achievement = Obj("Achievement");
			// The close button has no listener of its own. Its Button_Popup component is named for
			// the TopUI popup.
			Add<Button_Popup>(Btn("AchievementClose", achievement).gameObject, "popupName", "TopUI");
			GameObject item = Obj("AchievementItem");
			GameObject trophyBg = Obj("TrophyBg", item);
			GameObject titleBg = Obj("TitleBg", item);
			// Each background object holds its own Image and also parents the trophy image or
			// title label drawn over it.
			Add<AchievementContentsView>(item, "trophySprite", Child<Image>("Trophy", trophyBg), "trophyBgImage", Add<Image>(trophyBg),
				"titleText", Label("AchievementTitle", titleBg), "titleBgImage", Add<Image>(titleBg),
				"detailText", Label("AchievementDetail", item));
			// One item is made per achievement entry.
			Add<AchievementControllerLimited>(List(achievement, item, AchievementManager.achievementData.Length));
			Prefab("Popup/Achievement", achievement);
		}

		// A scroll view whose content copies the item template once per entry (InfiniteScroll); returns the content.
		static GameObject List(GameObject parent, GameObject item, int count)
		{
			GameObject scroll = Obj("ScrollView", parent);
			Add<ScrollRect>(scroll);
			GameObject content = Obj("Content", scroll);
			// Passing false keeps the template's local position, rotation and scale instead of its
			// world ones.
			item.transform.SetParent(content.transform, false);
			Add<InfiniteScroll>(content, "itemBase", item, "instantiateItemCount", count);
			return content;
		}
	}
}
