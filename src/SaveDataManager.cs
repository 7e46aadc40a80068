/*
 * Wraps PlayerPrefs with a getter and a setter for each saved value, each with a fixed key and a
 * default of zero, false or empty when the key is missing. The single-value setters write through
 * SetString or SetInt, which call PlayerPrefs.Save right away. Booleans are stored as 1 or 0, id
 * lists as comma-joined strings, and times as strings supplied by the caller. The VerNo key marks
 * that save data exists and for which version.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// セーブデータ(PlayerPrefs)。Save系は呼ばれた時点で保存する
/// </summary>
public class SaveDataManager : SingletonBehaviour<SaveDataManager>
{
	private const string KeyVerNo = "VerNo";
	private const string KeyLanguage = "Language";	// Localizationと同じキー

	public bool HasSaveData() { return PlayerPrefs.HasKey(KeyVerNo); }

	/// <summary>
	/// A missing VerNo reads as empty, so when there is no save data any nonempty version counts as
	/// different.
	/// </summary>
	public bool DifferentVersionNo(string verNo) { return PlayerPrefs.GetString(KeyVerNo, "") != verNo; }

	// 値はPlayerPrefsから都度読む
	public void Load() { }

	// 新しいセーブデータにしてバージョンNoを記録する
	public void InitSave()
	{
		// DeleteAll also erases the language and every other key. The version is then taken from
		// CommonDataStorage as it is at this moment. Unlike the setters, this does not call
		// PlayerPrefs.Save, so the change is written on the next Save or when Unity saves on quit.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString(KeyVerNo, SingletonBehaviour<CommonDataStorage>.Instance.verNo);
	}

	public void Save() { PlayerPrefs.Save(); }

	public string LoadLanguage() { return PlayerPrefs.GetString(KeyLanguage, ""); }
	public void SaveLanguage(string language) { SetString(KeyLanguage, language); }

	public string LoadLastStartUpTime() { return PlayerPrefs.GetString("LastStartUpTime", ""); }
	public void SaveLastStartUpTime(string time) { SetString("LastStartUpTime", time); }

	/// <summary>
	/// 1 means muted; any other stored number reads as false.
	/// </summary>
	public bool LoadBgmIsMute() { return PlayerPrefs.GetInt("BgmIsMute", 0) == 1; }
	public void SaveBgmIsMute(bool isMute) { SetInt("BgmIsMute", isMute ? 1 : 0); }

	public bool LoadSeIsMute() { return PlayerPrefs.GetInt("SeIsMute", 0) == 1; }
	public void SaveSeIsMute(bool isMute) { SetInt("SeIsMute", isMute ? 1 : 0); }

	public string LoadGiftGiveTime() { return PlayerPrefs.GetString("GiftGiveTime", ""); }
	public void SaveGiftGiveTime(string time) { SetString("GiftGiveTime", time); }

	public int LoadGiftGiveRank() { return PlayerPrefs.GetInt("GiftGiveRank", 0); }
	public void SaveGiftGiveRank(int rank) { SetInt("GiftGiveRank", rank); }

	// 入手済みキャラクターId(カンマ区切り)
	public string LoadGetCharacter() { return PlayerPrefs.GetString("GetCharacter", ""); }
	public void SaveGetCharacter(string ids) { SetString("GetCharacter", ids); }

	// 新規入手キャラクターId(カンマ区切り)
	public string LoadNewCharacter() { return PlayerPrefs.GetString("NewCharacter", ""); }
	public void SaveNewCharacter(string ids) { SetString("NewCharacter", ids); }

	public int LoadLastSelectCharacter() { return PlayerPrefs.GetInt("LastSelectCharacter", 0); }
	public void SaveLastSelectCharacter(int characterId) { SetInt("LastSelectCharacter", characterId); }

	public int LoadCoin() { return PlayerPrefs.GetInt("Coin", 0); }
	public void SaveCoin(int coin) { SetInt("Coin", coin); }

	public int LoadBestScore() { return PlayerPrefs.GetInt("BestScore", 0); }
	public void SaveBestScore(int score) { SetInt("BestScore", score); }

	// 最後に動画広告を見た時間
	public string LoadAdsTime() { return PlayerPrefs.GetString("AdsTime", ""); }
	public void SaveAdsTime(string time) { SetString("AdsTime", time); }

	public int LoadGameOverCount() { return PlayerPrefs.GetInt("GameOverCount", 0); }
	public void SaveGameOverCount(int count) { SetInt("GameOverCount", count); }

	public bool LoadReviewMeDisableFlg() { return PlayerPrefs.GetInt("ReviewMeDisableFlg", 0) == 1; }
	public void SaveReviewMeDisableFlg(bool flg) { SetInt("ReviewMeDisableFlg", flg ? 1 : 0); }

	public bool LoadViewOpening() { return PlayerPrefs.GetInt("ViewOpening", 0) == 1; }
	public void SaveViewOpening(bool flg) { SetInt("ViewOpening", flg ? 1 : 0); }

	// 解除済みアチーブメントNo
	public List<int> LoadReleaseAchievementList()
	{
		List<int> list = new List<int>();
		// An empty string splits into one empty item, which is skipped, so a missing key gives an
		// empty list; "2,5" gives [2, 5]. An item that is not a number makes int.Parse throw.
		foreach (string no in PlayerPrefs.GetString("ReleaseAchievement", "").Split(','))
		{
			if (no != "") list.Add(int.Parse(no));
		}
		return list;
	}
	/// <summary>
	/// string.Join turns [2, 5] into "2,5" and an empty list into an empty string.
	/// </summary>
	public void SaveReleaseAchievementList(List<int> list) { SetString("ReleaseAchievement", string.Join(",", list)); }

	private void SetString(string key, string value)
	{
		// Each write is saved to disk at once, so a value survives even if the app stops right
		// after.
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}

	private void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}
