/*
 * Checks rules of the game's own classes through the running host. Every save field written comes
 * back after the folder is read again, and a new version number makes InitSave start afresh. CSV
 * reading handles quoting and blank lines, and a page flow clears old children from the screen
 * parents its pattern names. The CSV test works without the host: it resets the engine and
 * registers its sheet as a resource.
 */
using System.Collections.Generic;
using Dortefen.Localize;
using Dortefen.PageFlow;
using UnityEngine;
using Xunit;

// The rules the game's own classes carry that the jobs rest on
public class OwnClassTests : HostTest
{
	[Fact]
	public void SaveDataComesBackFromTheFolderAndANewVersionStartsAfresh()
	{
		Start();
		SaveDataManager save = SaveDataManager.Instance;
		save.SaveLanguage("Korean"); save.SaveLastStartUpTime("t1"); save.SaveGiftGiveTime("t2"); save.SaveAdsTime("t3");
		save.SaveBgmIsMute(true); save.SaveSeIsMute(true); save.SaveReviewMeDisableFlg(true); save.SaveViewOpening(true);
		save.SaveGiftGiveRank(3); save.SaveLastSelectCharacter(4); save.SaveCoin(250); save.SaveBestScore(99); save.SaveGameOverCount(7);
		save.SaveGetCharacter("0,4"); save.SaveNewCharacter("4"); save.SaveReleaseAchievementList(new List<int> { 2, 5 });

		Engine.PersistentDataPath = saveDir; // read back from the file
		Assert.Equal(new object[] { "Korean", "t1", "t2", "t3", true, true, true, true, 3, 4, 250, 99, 7, "0,4", "4" }, new object[] {
			save.LoadLanguage(), save.LoadLastStartUpTime(), save.LoadGiftGiveTime(), save.LoadAdsTime(),
			save.LoadBgmIsMute(), save.LoadSeIsMute(), save.LoadReviewMeDisableFlg(), save.LoadViewOpening(),
			save.LoadGiftGiveRank(), save.LoadLastSelectCharacter(), save.LoadCoin(), save.LoadBestScore(), save.LoadGameOverCount(),
			save.LoadGetCharacter(), save.LoadNewCharacter() });
		Assert.Equal(new List<int> { 2, 5 }, save.LoadReleaseAchievementList());

		Assert.False(save.DifferentVersionNo("1.0.0"));
		Assert.True(save.DifferentVersionNo("1.1.0"));
		// Raising the version and then calling InitSave and Save writes a fresh file, so after
		// reloading the new version matches and the fields fall back to 0 and the empty language.
		CommonDataStorage.Instance.verNo = "1.1.0";
		save.InitSave();
		save.Save();
		Engine.PersistentDataPath = saveDir;
		Assert.True(save.HasSaveData());
		Assert.False(save.DifferentVersionNo("1.1.0"));
		Assert.Equal(0, save.LoadBestScore());
		Assert.Equal("", save.LoadLanguage());
	}

	[Fact]
	public void CsvKeepsQuotedCommasLineBreaksAndDoubledQuotesAndSkipsBlankLines()
	{
		Engine.Reset();
		// The leading byte order mark is dropped, rows end on CRLF or LF, and the blank line
		// between k1 and k2 gives no row, so five record lines give four rows.
		Engine.RegisterResource("Test/Sheet", new TextAsset("Sheet", "\uFEFFKEY,a,b\r\nk1,\"x, y\",\"line1\nline2\"\r\n\r\nk2,\"say \"\"hi\"\"\",\nk3,,last"));
		List<List<string>> rows = CSVReader.ReadCsv("Test/Sheet");
		Assert.Equal(4, rows.Count);
		Assert.Equal(new[] { "KEY", "a", "b" }, rows[0]);
		Assert.Equal(new[] { "k1", "x, y", "line1\nline2" }, rows[1]);
		// The trailing comma after the quoted field still makes an empty third field.
		Assert.Equal(new[] { "k2", "say \"hi\"", "" }, rows[2]);
		Assert.Equal(new[] { "k3", "", "last" }, rows[3]);
	}

	[Theory]
	[InlineData(PageFlowConst.PageFlowPattern.Normal, false, false)]
	[InlineData(PageFlowConst.PageFlowPattern.ScreenDontDestroy, true, true)]
	[InlineData(PageFlowConst.PageFlowPattern.BackScreenDontDestroy, false, true)]
	public void FlowRemovesTheOldScreensItsPatternNames(PageFlowConst.PageFlowPattern pattern, bool uiKept, bool mainKept)
	{
		Start();
		// Find skips inactive objects, so boot runs briefly before the parents are looked up.
		Do("wait 0.1");
		string[] parents = { "UIScreenParent", "BGScreenParent", "MainScreenParent" };
		foreach (string parent in parents) new GameObject("Old").transform.SetParent(Find(parent).transform);
		PageFlowManager.Instance.Flow(new FlowBaseLogic { NextScreenId = "9999" }, PageFlowConst.PageFlowFadePattern.None, pattern);
		Do("wait 0.1");
		// The background parent is cleared under every pattern; for example, BackScreenDontDestroy
		// keeps only the main parent's child.
		bool[] kept = { uiKept, false, mainKept };
		for (int i = 0; i < parents.Length; i++) Assert.Equal(kept[i], Find(parents[i]).transform.Find("Old") != null);
		Assert.Equal("1000", PageFlowDataStorage.Instance.previousScreenId);
		Assert.Equal("9999", PageFlowDataStorage.Instance.screenId);
	}
}
