// Shared by the tests: starts the host scene on a fresh temporary save folder and drives it with the player's commands.
using System;
using System.IO;
using System.Text;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class HostTest : IDisposable
{
	/// <summary>
	/// A unique folder per test keeps saves from leaking between tests.
	/// </summary>
	protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "acid-test-" + Guid.NewGuid().ToString("N"));
	protected GameHost host;
	// everything printed since the last Start, boot included
	protected readonly StringBuilder printed = new StringBuilder();

	protected string Start(SystemLanguage language = SystemLanguage.English, int seed = 1, Action setup = null)
	{
		StringWriter boot = new StringWriter();
		Engine.Output = boot;
		host = GameHost.Start(saveDir, language, seed, setup);
		// Output after the boot is discarded; each command returns its own.
		Engine.Output = TextWriter.Null;
		printed.Append(boot);
		return boot.ToString();
	}

	// Runs the commands in order and returns what they printed.
	protected string Do(params string[] commands)
	{
		StringBuilder output = new StringBuilder();
		foreach (string command in commands) output.Append(host.Command(command));
		printed.Append(output);
		return output.ToString();
	}

	// A fresh save, the logo and the opening seen: the title over the game field.
	protected string StartAtTitle(int seed = 1, Action setup = null)
	{
		// 15 s covers the logo and the opening on a fresh save.
		Start(seed: seed, setup: setup);
		return Do("wait 15");
	}

	protected static SaveDataManager Save => SingletonBehaviour<SaveDataManager>.Instance;
	protected static string Label(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

	// A later boot on the same save, up to the title.
	protected void Restart(Action setup = null)
	{
		Start(setup: setup);
		// A later boot skips the opening, so 12 s is enough.
		Do("wait 12");
	}

	// From the title: start, optional commands, fall into the acid, the result shows.
	protected string PlayToResult(params string[] during)
	{
		Assert.Contains("sound: bgm_main", Do("tap TapToStart"));
		Do(during);
		return Do("touch HeroBottom Acid", "wait 1");
	}

	// Closes the achievement popups that cover the screen, one after another, as a player does.
	protected void CloseAchievements()
	{
		// Closing one popup may reveal another, so this loops until none remains.
		for (Do("wait 1"); Find("OmotenashiClose") != null; Do("wait 1")) Do("tap OmotenashiClose");
	}

	protected static GameObject Find(string name)
	{
		// Only active objects count, and the first match wins.
		foreach (GameObject obj in Engine.SceneObjects) if (obj.name == name && obj.activeInHierarchy) return obj;
		return null;
	}

	public void Dispose()
	{
		// Restores console output and removes this test's save folder.
		Engine.Output = Console.Out;
		if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
	}
}
