/*
 * Base for per-game achievement managers. Subclasses supply the achievement table, the unlock
 * condition and storage for the list of unlocked numbers, which is kept in a static list shared by
 * all instances. Add records a number once, saves the list and, when connected, unlocks it on
 * Google Play; the query methods skip numbers already recorded. GameServiceLoad and
 * SynchronizedUnlockAchievement resend an unlock for each recorded number whose data is in the
 * table.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Casual.GameCenter
{
	public abstract class AbstractAchievementManager : MonoBehaviour
	{

		public static List<int> releaseAchievementList = new List<int>();

		public abstract class AbstractAchievementData
		{
			public int no;
			public string googlePlayAchievemenId;
			public string gameCenterAchievemenId;
			/// <summary>
			/// Always returns the Google Play ID, so every unlock sent from this class uses it.
			/// </summary>
			public string GetAchievementId() { return googlePlayAchievemenId; }
		}
		public abstract AbstractAchievementData[] GetAchievementDatas();

		protected abstract bool CheckReleaceAchivementCondition (int no);

		protected abstract void SaveReleaseAchievementList (List<int> releaseAchievementList);
		protected abstract List<int> LoadReleaseAchievementList ();
		protected abstract void DeleteReleaseAchievementList ();

		protected virtual void Awake ()
		{
			DontDestroyOnLoad(gameObject);
		}

		public void LoadAchievementsData ()
		{
			// Replaces the shared list with the stored one; call it before the query methods so
			// they see saved progress.
			releaseAchievementList = LoadReleaseAchievementList ();
		}

		public void Init ()
		{
			if (!GameCenterServiceManager.Instance.CanRequest) {
				return;
			}
		}

		public void GameServiceLoad ()
		{
			if (!GameCenterServiceManager.Instance.CanRequest) {
				return;
			}

			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.LoadAchievements ();
			// The sync runs straight after the load request, without waiting for its result.
			SynchronizedUnlockAchievement ();
		}

		public void Add (AbstractAchievementData data)
		{
			if (!IsReleaseAchievement(data.no) ) {
				releaseAchievementList.Add (data.no);
				Debug.Log ("Add no:" + data.no);

				// The number is recorded and saved even when the unlock cannot be sent;
				// SynchronizedUnlockAchievement resends it later.
				if (!string.IsNullOrEmpty (data.GetAchievementId()) && GameCenterServiceManager.Instance.IsConnect ()) {
					UnlockAchievement (data.GetAchievementId());
				}
				
				// プレイヤー情報を保存.
				SaveReleaseAchievementList (releaseAchievementList);
			}
		}

		public AbstractAchievementData GetNewReleaseAchievement ()
		{
			// Returns the first match in the array order of GetAchievementDatas, or null when
			// nothing new qualifies.
			foreach (var achievementData in GetAchievementDatas()) {
				// 解除できるかチェック
				var isReleaseAchievement = CheckNewReleaceAchivement (achievementData.no);
				if (isReleaseAchievement) {
					return achievementData;
				}
			}
			return null;
		}

		public List<AbstractAchievementData> GetNewReleaseAchievementList() {

			var newReleaseList = new List<AbstractAchievementData> ();

			foreach (var achievementData in GetAchievementDatas()) {
				// 解除できるかチェック
				var isReleaseAchievement = CheckNewReleaceAchivement (achievementData.no);
				if (isReleaseAchievement) {
					newReleaseList.Add (achievementData);
				}
			}

			return newReleaseList;
		}

		public bool CheckNewReleaceAchivement (int no)
		{
			if(IsReleaseAchievement(no))
			{
				return false;
			}
			
			return CheckReleaceAchivementCondition (no);
		}
		
		public virtual bool IsReleaseAchievement(int no)
		{
			return releaseAchievementList.Contains (no);
		}

		private void OnAchievementsLoadedGooglePlay (GooglePlayResult result) {
			// Unsubscribes itself, so it handles only one load result per subscription.
			GooglePlayManager.ActionAchievementsLoaded -= OnAchievementsLoadedGooglePlay;
			if (result.IsSucceeded) {
				SynchronizedUnlockAchievement();
			} else {
				Debug.Log (string.Format ("Achievments Loaded error: {0}", result.Message));
			}
		}

		private void SynchronizedUnlockAchievement ()
		{
			if (!GameCenterServiceManager.Instance.CanRequest) {
				return;
			}

			foreach (var achievementData in GetAchievementDatas()) {
				if (releaseAchievementList.Contains (achievementData.no)) {
					UnlockAchievement (achievementData.GetAchievementId());
				}
			}
		}

		private void UnlockAchievement (string achievementId)
		{
			if (!GameCenterServiceManager.Instance.CanRequest) {
				return;
			}

			Debug.Log ("Unlock Achievement! :" + achievementId);
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (achievementId);
		}
		public void ResetAchievements()
		{
			// Local storage is deleted before the CanRequest check, so it is cleared even when the
			// online reset is skipped.
			DeleteReleaseAchievementList ();

			if (!GameCenterServiceManager.Instance.CanRequest) {
				return;
			}

			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ResetAllAchievements();
		}

	}
}
