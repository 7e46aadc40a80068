// Stand-in for the Android Native (Stans Assets) Google Play game services plug-in (plain: achievements and scores kept in memory and printed; not the real service).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
	// As in the plug-in: the one component of type T, made on its own object when there is none (so a fresh world starts a fresh one).
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null) instance = FindObjectOfType<T>();
				if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
				return instance;
			}
		}
	}
}

public class GooglePlayResult
{
	public GooglePlayResult(bool isSucceeded, string message) { IsSucceeded = isSucceeded; Message = message; }

	public bool IsSucceeded { get; private set; }
	public string Message { get; private set; }
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
	public static event Action<GooglePlayResult> ActionAchievementsLoaded;

	public readonly List<string> UnlockedAchievements = new List<string>();
	public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

	public void LoadAchievements()
	{
		Engine.Print("googleplay: achievements loaded (" + UnlockedAchievements.Count + " unlocked)");
		if (ActionAchievementsLoaded != null) ActionAchievementsLoaded(new GooglePlayResult(true, "OK"));
	}

	public void UnlockAchievementById(string achievementId)
	{
		if (UnlockedAchievements.Contains(achievementId)) return;
		UnlockedAchievements.Add(achievementId);
		Engine.Print("googleplay: achievement unlocked " + achievementId);
	}

	public void ResetAllAchievements()
	{
		UnlockedAchievements.Clear();
		Engine.Print("googleplay: achievements reset");
	}

	public void SubmitScoreById(string leaderboardId, long score)
	{
		long best;
		if (!Scores.TryGetValue(leaderboardId, out best) || score > best) Scores[leaderboardId] = score;
		Engine.Print("googleplay: score " + score + " submitted to " + leaderboardId);
	}
}
