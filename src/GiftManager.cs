/*
 * Runs a time-gated coin gift with rank tiers. Init loads the last give time and the current rank.
 * GetInterval measures the time left until the last give plus the current rank's interval in
 * minutes. GiveGift, once that time is up, draws coins within the rank's min..max, adds them,
 * raises the rank by one and saves both values. A launch more than 30 days after the previous one
 * resets the rank to 0. The tier table depends on DebugManager's official mode, and
 * ToIntervalToString formats the remaining time.
 */
using UnityEngine;
using System;

public static class GiftManager
{
	/// <summary>
	/// 設定本番用/デバッグ用
	/// </summary>
	public static GiftRankData[] TargetRankData
	{
		// The table is chosen on every access, so a mode change applies to the next lookup.
		get{
			if(SingletonBehaviour<DebugManager>.Instance.IsOfficialMode()){
				return carrierOfficialRankData;
			}else{
				return defaultRankData;
			}
		}
	}

	/// <summary>
	/// 設定本番用
	/// </summary>
	private static GiftRankData[] defaultRankData =
	{
		new GiftRankData(0 , 0 , 100 , 150),
		new GiftRankData(1 , 3 , 95  , 150),
		new GiftRankData(2 , 6 , 75  , 120),
		new GiftRankData(3 , 15 , 60  , 120),
		new GiftRankData(4 , 60 , 50  , 130),
		new GiftRankData(5 , 180 , 50  , 150),
		new GiftRankData(6 , 360 , 50  , 150)
	};

	/// <summary>
	/// 事前申請済み通過用
	/// </summary>
	private static GiftRankData[] carrierOfficialRankData =
	{
		new GiftRankData(0 , 0 , 140  , 200),
		new GiftRankData(1 , 3 , 130  , 200),
		new GiftRankData(2 , 6 , 130  , 180),
		new GiftRankData(3 , 15 , 120  , 180),
		new GiftRankData(4 , 60 , 110  , 170),
		new GiftRankData(5 , 180 , 100  , 180),
		new GiftRankData(6 , 360 , 100  , 180)
	};
	/// <summary>
	/// GiftRankの初期化時間 一旦30日前にします
	/// </summary>
	private static TimeSpan initGiftRankInterval = new TimeSpan(30 ,0,0,0);

	/// <summary>
	/// These hold null and 0 until Init runs. With no give time, the gift counts as available at
	/// once.
	/// </summary>
	private static string giftGiveTime;
	private static int giftGiveRank;

	/// <summary>
	/// ギフトランクデータ
	/// </summary>
	public class GiftRankData
	{
		//ランク
		public int rank;
		//インターバル（分単位）;
		public int intervalMin;
		//最小報酬コイン値
		public int minRewardCoin;
		//最大報酬コイン値
		public int maxRewardCoin;

		public GiftRankData() { }
		public GiftRankData(int rank, int intervalMin, int minRewardCoin, int maxRewardCoin)
		{
			this.rank = rank;
			this.intervalMin = intervalMin;
			this.minRewardCoin = minRewardCoin;
			this.maxRewardCoin = maxRewardCoin;
		}
	}

	/// <summary>
	/// ギフト周りのデータロード
	/// </summary>
	public static void Init()
	{
		giftGiveTime = SingletonBehaviour<SaveDataManager>.Instance.LoadGiftGiveTime();
		giftGiveRank = SingletonBehaviour<SaveDataManager>.Instance.LoadGiftGiveRank();
	}

	/// <summary>
	/// 次のギフトが受け取れる時間まで経過していたらtrue
	/// </summary>
	/// <returns></returns>
	public static bool CheckInterval()
	{
		//インターバルを算出して経過していたら
		TimeSpan span = GetInterval();
		if(span.CompareTo(TimeSpan.Zero) <= 0){
			return true;
		}
		return false;
	}

	/// <summary>
	/// ギフトを受け取るまでインターバル時間
	/// </summary>
	public static TimeSpan GetInterval()
	{
		// With no recorded give time, the interval is zero whatever the rank.
		GiftRankData rankData = GetNowRankData();

		if(string.IsNullOrEmpty(giftGiveTime)){
			return TimeSpan.Zero;
		}
		
		DateTime giftGiveDateTime = TimeUtil.ToStringToDateTime(giftGiveTime);
		DateTime TimeNow = TimeUtil.GetDateTimeNowUtc();
		//intervalはTimeSpanに適応で分ベースで貰ってくる
		TimeSpan intervalTimeSpan = new TimeSpan(0,rankData.intervalMin,0);
		// For example, a gift given at 10:00 UTC at rank 2 (6 minutes) gives 2 minutes at 10:04,
		// and a negative span after 10:06.
		TimeSpan diffSpan = giftGiveDateTime + intervalTimeSpan - TimeNow;
		return diffSpan;
	}
	
	/// <summary>
	/// 現在のランクデータを取得
	/// </summary>
	public static GiftRankData GetNowRankData()
	{
		//今のランクデータ取得
		GiftRankData rankData = new GiftRankData();
		// If no row matches, such as rank 7 after the last tier 6, the loop ends on the last row,
		// so the top tier repeats. An empty table returns a zeroed GiftRankData.
		foreach (GiftRankData data in TargetRankData) {
			rankData = data;
			//該当ランクなら抜ける
			if(giftGiveRank == rankData.rank){
				break;
			}
		}
		return rankData;
	}

	/// <summary>
	/// 記録用
	/// </summary>
	public static string DateTimeString(DateTime dtime)
	{
		// Only UTC input is converted. The result is local time in sortable "s" form without an
		// offset.
		if (dtime.Kind == DateTimeKind.Utc) // UTC時刻として保存されている
			return dtime.ToLocalTime().ToString("s"); // ISO 8601
		else
			return string.Empty;
	}

	/// <summary>
	/// ギフト処理
	/// 報酬コイン値を返す
	/// </summary>
	public static int GiveGift()
	{
		// This returns 0 and changes nothing while the interval is still running.
		if(!CheckInterval()){
			return 0;
		}

		GiftRankData rankData = GetNowRankData();

		//報酬抽選とコイン加算 現Verはコインで送る 最小値から最大値の間でランダム
		int rewardCoin = UnityEngine.Random.Range(rankData.minRewardCoin,rankData.maxRewardCoin + 1);
		// The draw above adds 1 to the max because the int Range excludes it, so rank 0 in the
		// default table gives 100..150 inclusive. AddCoin caps the total at 9999.
		CoinManager.AddCoin(rewardCoin);

		//ランク更新してセーブ
		giftGiveRank = rankData.rank + 1;
		// The rank advances from the row actually used. At the last tier this gives 7, which maps
		// back to the last row.
		SingletonBehaviour<SaveDataManager>.Instance.SaveGiftGiveRank(giftGiveRank);
		//時間更新して記録
		giftGiveTime = TimeUtil.ToDateTimeToString(TimeUtil.GetDateTimeNowUtc());
		// The interval restarts from this moment.
		SingletonBehaviour<SaveDataManager>.Instance.SaveGiftGiveTime(giftGiveTime);

		return rewardCoin;
	}

	/// <summary>
	/// 前回起動時から３０日経過していたら経過日数カウンターを０にする処理
	/// </summary>
	public static void InitGiftRankProcess(DateTime lastStartUpTime, DateTime now)
	{
		// The reset happens only when more than 30 days have passed.
		if(now.CompareTo(lastStartUpTime + GiftManager.initGiftRankInterval) > 0){
			GiftManager.InitGiftRank();
		}
	}

	/// <summary>
	/// GiftRankの初期化
	/// </summary>
	private static void InitGiftRank()
	{
		giftGiveRank = 0;
		SingletonBehaviour<SaveDataManager>.Instance.SaveGiftGiveRank(giftGiveRank);
		Debug.Log("reset Gift Rank");
	}

	/// <summary>
	/// TimeSpan型を文字列型に変換
	/// </summary>
	public static string ToIntervalToString(this TimeSpan diff)
	{
		TimeSpan intervalSpan = diff;
		string text;
		
		//負数
		if(intervalSpan.Ticks <= 0){
			// Zero or negative spans show as "00:00".
			text = string.Format("{0:00}:{1:00}",0,0);
		}
		//1分以上の場合
		else if (intervalSpan.TotalSeconds >= 60){
			// Spans of a minute or more show hours:minutes. A minute is added only when the
			// millisecond part is nonzero, so 5:30.250 shows "00:06" but 5:30.000 shows "00:05".
			if (intervalSpan.Milliseconds > 0) {
				intervalSpan = intervalSpan.Add(new TimeSpan(0,1,0));
			}
			text = string.Format("{0:00}:{1:00}",intervalSpan.Hours, intervalSpan.Minutes);
		}
		//1分以下の場合 
		else{
			// Spans under a minute show minutes:seconds. 42.3s rounds up to "00:43", and 59.5s
			// becomes "01:00".
			if (intervalSpan.Milliseconds > 0) {
				intervalSpan = intervalSpan.Add(new TimeSpan(0,0,1));
			}
			text = string.Format("{0:00}:{1:00}",intervalSpan.Minutes, intervalSpan.Seconds);
		}

		return text;
	}
}
