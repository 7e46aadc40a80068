/*
 * Submits a score to the Google Play leaderboard at the given index of leaderboardIds; an index
 * out of range throws.
 */
using UnityEngine;

/// <summary>
/// リーダーボードへのスコア送信
/// </summary>
public class LeaderboardManager : SingletonBehaviour<LeaderboardManager>
{
	// GooglePlayのリーダーボードId
	public string[] leaderboardIds = { "leaderboard_best_score" };

	public void SubmitScore(int score, int leaderboardIndex)
	{
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SubmitScoreById(leaderboardIds[leaderboardIndex], score);
	}
}
