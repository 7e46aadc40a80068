/*
 * Defines ten achievements as a static table and decides unlocks by comparing each threshold with
 * a stored record. The overrides give the base manager the table, the unlock check, and storage of
 * unlocked numbers through SaveDataManager. GetRecord picks the record per condition: kill count
 * and max combo come from CommonDataStorage, best score and game-over count from saved data, and
 * the owned-character count from CharacterManager.
 */
using System.Collections.Generic;
using Casual.GameCenter;
using Dortefen.Localize;
using UnityEngine;

/// <summary>
/// アチーブメント(実績)の設定と解除条件
/// </summary>
public class AchievementManager : AbstractAchievementManager
{
	// 解除条件の種類(詳細文のキーは achievement_ + 小文字)
	public enum ConditionType { Kill, Combo, Score, Character, Play }

	public class AchievementData : AbstractAchievementData
	{
		public string title;
		public ConditionType conditionType;
		public int conditionValue;

		public AchievementData() { }

		public AchievementData(int no, string title, ConditionType conditionType, int conditionValue)
		{
			this.no = no;
			this.title = title;
			this.conditionType = conditionType;
			this.conditionValue = conditionValue;
			// The Google Play id is built from the number, so number 3 gets achievement_3.
			this.googlePlayAchievemenId = "achievement_" + no;
		}

		public Sprite GetTrophySprite()
		{
			// Loads by number, e.g. Achievement/trophy7 for no 7; Resources.Load gives null when
			// no such sprite exists.
			return Resources.Load<Sprite>("Achievement/trophy" + no);
		}

		public string GetLoclizeDetail()
		{
			// conditionValue fills the {0} slot of the localized text, e.g. 20 for Combo Master; a
			// text without {0} simply ignores it.
			return string.Format(Localization.Get("achievement_" + conditionType.ToString().ToLowerInvariant()), conditionValue);
		}
	}

	/// <summary>
	/// Numbers must be unique, because the unlock check takes the first entry with a matching
	/// number and the Google Play ids are built from them.
	/// </summary>
	public static AchievementData[] achievementData =
	{
		new AchievementData(1, "First Blood", ConditionType.Kill, 10),		// 1プレイで敵を10体
		new AchievementData(2, "Slayer", ConditionType.Kill, 100),
		new AchievementData(3, "Combo Starter", ConditionType.Combo, 5),	// 最大コンボ
		new AchievementData(4, "Combo Master", ConditionType.Combo, 20),
		new AchievementData(5, "Rising Star", ConditionType.Score, 50),		// ベストスコア
		new AchievementData(6, "Legend", ConditionType.Score, 300),
		new AchievementData(7, "Collector", ConditionType.Character, 5),	// 所持キャラクター数
		new AchievementData(8, "Complete!", ConditionType.Character, 42),
		new AchievementData(9, "Regular", ConditionType.Play, 10),			// ゲームオーバー回数
		new AchievementData(10, "Veteran", ConditionType.Play, 100)
	};

	private static AchievementManager instance;

	public static AchievementManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (AchievementManager)FindObjectOfType(typeof(AchievementManager));
			}
			return instance;
		}
	}

	/// <summary>
	/// Hides the base method and casts its result so callers get title and condition directly; a
	/// null result passes through the cast as null.
	/// </summary>
	public new AchievementData GetNewReleaseAchievement()
	{
		return (AchievementData)base.GetNewReleaseAchievement();
	}

	public override AbstractAchievementData[] GetAchievementDatas()
	{
		return achievementData;
	}

	protected override bool CheckReleaceAchivementCondition(int no)
	{
		// An unknown number gives false. Example: no 4 needs a combo record of 20 or more, so a
		// max combo of 19 keeps it locked.
		AchievementData data = System.Array.Find(achievementData, d => d.no == no);
		return data != null && GetRecord(data.conditionType) >= data.conditionValue;
	}

	// 条件に対応する記録
	private int GetRecord(ConditionType type)
	{
		// Play, and any value not listed, falls to the default branch and reads the game-over
		// count.
		switch (type)
		{
			case ConditionType.Kill:
				return SingletonBehaviour<CommonDataStorage>.Instance.enemyKillCnt;
			case ConditionType.Combo:
				return SingletonBehaviour<CommonDataStorage>.Instance.maxCombo;
			case ConditionType.Score:
				return SingletonBehaviour<SaveDataManager>.Instance.LoadBestScore();
			case ConditionType.Character:
				// This counts owned characters, so Complete! at 42 equals all 42 values of
				// CharacterData.Character.
				return CharacterManager.getCharacters.Count;
			default:
				return SingletonBehaviour<SaveDataManager>.Instance.LoadGameOverCount();
		}
	}

	protected override void SaveReleaseAchievementList(List<int> releaseAchievementList)
	{
		SingletonBehaviour<SaveDataManager>.Instance.SaveReleaseAchievementList(releaseAchievementList);
	}

	protected override List<int> LoadReleaseAchievementList()
	{
		return SingletonBehaviour<SaveDataManager>.Instance.LoadReleaseAchievementList();
	}

	protected override void DeleteReleaseAchievementList()
	{
		// The inherited list is cleared in memory before saving, so an empty list is written and
		// the stored string becomes empty.
		releaseAchievementList.Clear();
		SaveReleaseAchievementList(releaseAchievementList);
	}
}
