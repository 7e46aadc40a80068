/*
 * Result screen. Init shows the score and, if the score beats the stored best, saves it and
 * submits it when Game Center is connected. Init also picks the new-score or plain-score panel and
 * the matching hospitality effect, then refreshes the coin display, gacha button and ad button.
 * Update polls the gift timer. PlayAdMovie leads to AdMovieReward. That adds 25 to 50 coins and
 * stores the current UTC time. The ad button is offered only while the ad is prepared and five
 * minutes have passed since that stored time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ViewResult : SingletonBehaviour < ViewResult >
{
	// ベストスコアのラベル
	[SerializeField]
	public Text bestScoreLabel ;

	// スコアオブジェクト
	[SerializeField]
	public GameObject scoreObj ;

	// スコアのラベル
	[SerializeField]
	public Text scoreLabel ;

	// ニュースコアオブジェクト
	[SerializeField]
	public GameObject newScoreObj ;

	// ニュースコアのラベル
	[SerializeField]
	public Text[] newScoreText ;

	// コインのラベル 
	[SerializeField]
	public Text nowCoinText ;

	// 動画広告
	[SerializeField]
	public GameObject adMovieButton ;

	// ガチャボタン
	[SerializeField]
	public Button gachaButton ;

	// ガチャボタンのアニメーション
	[SerializeField]
	public uTools.uTweener gachaButtonAnimation ;

	// 広告視聴後のコイン作成アニメーション
	[SerializeField]
	public Animation adMovieCoinAnimation ;

	// 広告視聴後のボタンアニメーション
	[SerializeField]
	public Animation adMovieAnimation ;

	// 広告視聴して獲得したコイン出現オブジェクト
	[SerializeField]
	public GameObject adMovieGetCoinObj ;

	// 広告視聴して獲得したコインのテキストラベル
	[SerializeField]
	public Text adMovieGetCoinText ;
	
	// ギフトボタン
	[SerializeField]
	public Button giftButton ;

	// ギフト受け取り可能状態
	[SerializeField]
	public GameObject takeGiftObj ;

	// タイマー表示状態
	[SerializeField]
	public GameObject timerGiftObj ;

	// ギフトフルタイマー
	[SerializeField]
	public Text giftTimeText ;

	private const float UPDATE_INTERVAL = 1.00f ;
	/// <summary>
	/// Starts at 0, so the first Update checks the gift at once.
	/// </summary>
	private float interval ;

	void Start()
	{
		Init() ;

		Dortefen.Analytics.SimpleGoogleAnalytics.Instance.TrackScreenview( "Result" ) ;
	}

	void Update()
	{
		interval -= Time.deltaTime ;
		// The gift state is refreshed only when the countdown reaches zero.
		if( interval <= 0.0f )
		{
			// While a gift is available, interval is not raised, so this check repeats every
			// frame.
			if( GiftManager.CheckInterval() )
			{
				takeGiftObj.SetActive( true ) ;
				timerGiftObj.SetActive( false ) ;
				
				giftButton.interactable = true ;
			}
			else
			{
				takeGiftObj.SetActive( false ) ;
				timerGiftObj.SetActive( true ) ;

				giftButton.interactable = false ;

				// Shows the time left until the next gift, formatted by GiftManager.
				string intervalString = GiftManager.ToIntervalToString( GiftManager.GetInterval() ) ;

				giftTimeText.text = intervalString ;

				// Adds one second, so the timer text is refreshed about once per second while the
				// gift is still locked.
				interval ++ ;
			}
		}
	}

	public void Init()
	{
		int score = SingletonBehaviour<ScoreManager>.Instance.score ;

		scoreLabel.text = score.ToString () ;

		// Compared against the stored best; an equal score is not a new best and takes the else
		// branch.
		int bestScore = SingletonBehaviour<SaveDataManager>.Instance.LoadBestScore() ;

		// スコアが大きくて更新したいなら
		if( score > bestScore )
		{
			// 最高スコアを更新する
			bestScore = score ;

			// 最高スコアを保存する
			SingletonBehaviour<SaveDataManager>.Instance.SaveBestScore( bestScore ) ;

			// GameCenterにスコアを送る
			if( Casual.GameCenter.GameCenterServiceManager.Instance.IsConnect() )
				LeaderboardManager.Instance.SubmitScore( bestScore , 0 ) ;

			// A new best shows its own panel in place of the plain score panel.
			newScoreObj.SetActive( true ) ;
			scoreObj.SetActive( false ) ;

			// Every new-score label shows the same value.
			foreach( Text _text in newScoreText )
			{
				_text.text = bestScore.ToString() ;
			}

			// A new best triggers the delayed new-score hospitality effect; otherwise the
			// achievement effect plays.
			SingletonBehaviour<OmotenashiManager>.Instance.OmotenashiDelayNewScore() ;	// おもてなし ニュースコア演出
		}
		else
		{

			newScoreObj.SetActive( false ) ;
			scoreObj.SetActive( true ) ;

			SingletonBehaviour<OmotenashiManager>.Instance.OmotenashiDelayAchievement() ;	// おもてなし アチーブメント演出
		}

		// bestScore now holds either the new best or the stored one.
		bestScoreLabel.text = bestScore.ToString () ;

		CoinInit() ;
		AdMovieInit() ;
	}

	public void CoinInit()
	{
		ViewNowCoin() ;

		bool isShortCoin = CoinManager.IsShortCoin( CoinManager.CoinGetType.Gacha ) ;
		// The gacha button is only clickable, and only animated, when there are enough coins for a
		// gacha draw.
		gachaButton.interactable = !isShortCoin ;
		gachaButtonAnimation.enabled = !isShortCoin ;

		// Hides the ad coin popup; AdMovieReward shows it again right after calling this method.
		adMovieGetCoinObj.SetActive( false ) ;
	}

	public void AdMovieReward()
	{
		// Random.Range with ints excludes the upper bound, so the +1 makes the reward 25 to 50
		// inclusive.
		int rewardCoin = Random.Range( 25 , 50 + 1 ) ;

		CoinManager.AddCoin( rewardCoin ) ;
		CoinInit() ;

		adMovieGetCoinText.text = rewardCoin.ToString() ;
		adMovieGetCoinObj.SetActive( true ) ;
		adMovieButton.SetActive( false ) ;
		// Stores the current UTC time as a string; GetMovieInterval reads it back to enforce the
		// five-minute wait.
		SingletonBehaviour<SaveDataManager>.Instance.SaveAdsTime( TimeUtil.ToDateTimeToString( TimeUtil.GetDateTimeNowUtc() ) ) ;

		adMovieCoinAnimation.Play() ;

		StartCoroutine( AdMovieRewardCoinSeColoutine() ) ;
	}

	// 広告動画を視聴してコインを手に入れた際の効果音
	private IEnumerator AdMovieRewardCoinSeColoutine()
	{
		// Three coin sounds, 0.1 seconds apart.
		Dortefen.PageFlow.SoundManager.Instance.PlaySE( "se_coin" ) ;

		yield return new WaitForSeconds( 0.10f ) ;

		Dortefen.PageFlow.SoundManager.Instance.PlaySE( "se_coin" ) ;

		yield return new WaitForSeconds( 0.10f ) ;

		Dortefen.PageFlow.SoundManager.Instance.PlaySE( "se_coin" ) ;
	}

	public void AdMovieInit()
	{
		// 広告を再生できないときは表示させない
		bool isInit = Casual.Advertisements.AdManager.Instance.IsPreparedMovieReward( Casual.Advertisements.AdManager.AdMoviePattern.AdfurikunMovie ) && CheckMovieInterval() ;
		// The button appears only when an ad is ready and the wait has passed.
		adMovieButton.SetActive( isInit ) ;
	}
	// 広告動画ボタン 視聴後に報酬、失敗したらボタンを消す
	public void PlayAdMovie()
	{
		// AdMovieReward runs on success; DisableAdMovieButton runs on failure.
		Casual.Advertisements.AdManager.Instance.ShowMovieAd( Casual.Advertisements.AdManager.AdMoviePattern.AdfurikunMovie , AdMovieReward , DisableAdMovieButton ) ;
	}
	// 広告動画ボタンを強制的に出来ないようにする
	public void DisableAdMovieButton()
	{
		adMovieButton.SetActive( false ) ;
	}

	private void ViewNowCoin()
	{
		int coin = CoinManager.LoadCoin() ;
		nowCoinText.text = coin.ToString() ;
	}

	// 次に広告が視聴できるまでの時間が0かマイナスだったら広告を視聴できる
	public bool CheckMovieInterval()
	{
		// Allowed when the remaining time is zero or negative.
		if( GetMovieInterval().CompareTo( System.TimeSpan.Zero ) <= 0 )
		{
			return true ;
		}
		return false ;
	}
	
	// 次に広告が視聴できるまでの時間を取得する
	private System.TimeSpan GetMovieInterval()
	{
		// If nothing has been stored yet, the method returns zero, so the first ad is always
		// allowed.
		string lastTimeString = SingletonBehaviour<SaveDataManager>.Instance.LoadAdsTime() ;

		// 初期値
		if( string.IsNullOrEmpty( lastTimeString )) return System.TimeSpan.Zero ;

		System.DateTime beforeTimeDate = TimeUtil.ToStringToDateTime( lastTimeString ) ;

		System.DateTime nowTime = TimeUtil.GetDateTimeNowUtc() ;

		// 5分
		System.TimeSpan limitInterval = new System.TimeSpan( 0 , 5 , 0 ) ;

		// Remaining time is last view plus five minutes minus now; a view 3 minutes ago leaves +2
		// minutes, and one 6 minutes ago gives -1 minute, so the ad is allowed.
		System.TimeSpan interval = beforeTimeDate + limitInterval - nowTime ;

		return interval ;
	}
}
