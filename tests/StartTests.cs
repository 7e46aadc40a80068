/*
 * Plays the start as a player does: a first boot on an empty save shows the opening before the
 * title, and tapping the title starts the field, where enemies appear.
 */
using Xunit;

// The start, as a player runs it
public class StartTests : HostTest
{
	[Fact]
	public void FreshStartShowsOpeningThenTitleAndTapToStartPlays()
	{
		Start();
		Assert.Contains("UI_1100", Do("wait 3", "show"));
		string title = Do("wait 12", "show");
		Assert.Contains("TopUI", title);
		Assert.Contains("BestScoreLabel: 0", title);
		Assert.Contains("Main_2000", title);

		string start = Do("tap TapToStart");
		Assert.Contains("sound: bgm_main", start);
		string field = Do("wait 0.1", "show");
		Assert.DoesNotContain("TopUI", field);
		Assert.Contains("ScoreLabel: 0", field);
		Assert.Contains("LevelLabel: 1", field);
		Do("wait 5");
		Assert.True(Find("Enemies").transform.childCount > 0);
	}

	[Fact]
	public void SecondRunGoesFromTheLogoStraightToTheTitle()
	{
		Start();
		Do("wait 15");
		// A second boot on the same save folder, where the opening is expected to be skipped.
		Start();
		string shown = Do("wait 3", "show");
		Assert.DoesNotContain("UI_1100", shown);
		Assert.Contains("TopUI", shown);
	}
}
