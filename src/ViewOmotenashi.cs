/*
 * Shows the hospitality dialog in one of two forms. InitAchievement fills the trophy image, title
 * and localized detail, and keeps the achievement as achievementDataNow. InitNewScore shows the
 * best score loaded from save data in every new-score label. Each form hides the other panel. Both
 * first call OpenAnimation. It either starts the open tween at once or hides the dialog, waits
 * half a second, then shows it and starts the tween.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// おもてなし画面
/// </summary>
public class ViewOmotenashi : SingletonBehaviour<ViewOmotenashi>
{
	[SerializeField]
	public GameObject achievementObj ;
	
	[SerializeField]
	public Image trophySprite ;
	
	[SerializeField]
	public Text titleText ;
	
	[SerializeField]
	public Text detailText ;

	[SerializeField]
	public GameObject newScoreObj ;

	[SerializeField]
	public Text[] newScoreText ;

	[SerializeField]
	public AchievementManager.AchievementData achievementDataNow = new AchievementManager.AchievementData() ;

	[SerializeField]
	public GameObject dialogObj ;
	
	[SerializeField]
	public uTools.uTweener openAnimation ;

	void Start ()
	{
		
	}

	// アチーブメントを初期化する
	public void InitAchievement( bool isDelayActive , AchievementManager.AchievementData achievementData )
	{
		// Content is set after this call, but the delayed branch only shows the dialog a frame
		// later, so the content is already in place when it appears.
		OpenAnimation( isDelayActive ) ;
		
		achievementObj.SetActive( true ) ;
		// The achievement and new-score panels are exclusive; each Init turns one on and the other
		// off.
		newScoreObj.SetActive( false ) ;
		trophySprite.sprite = achievementData.GetTrophySprite() ;
		titleText.text = achievementData.title ;
		detailText.text = achievementData.GetLoclizeDetail() ;
		achievementDataNow = achievementData ;
	}

	// ニュースコアを初期化する
	public void InitNewScore( bool isDelayActive )
	{
		OpenAnimation( isDelayActive ) ;

		achievementObj.SetActive( false ) ;
		newScoreObj.SetActive( true ) ;


		int bestScore = SingletonBehaviour<SaveDataManager>.Instance.LoadBestScore() ;

		// Every label in the array receives the same value.
		foreach( Text _text in newScoreText )
		{
			_text.text = bestScore.ToString() ;
		}
	}

	// アニメーションを再生する
	void OpenAnimation( bool isDelayActive )
	{
		if( isDelayActive )
		{
			StartCoroutine( DelayActiveColoutine() ) ;
		}
		else
		{
			openAnimation.enabled = true ;
		}
	}

	// ダイアログを表示する
	private IEnumerator DelayActiveColoutine()
	{
		// The dialog stays hidden for the half-second delay, then appears together with the open
		// tween.
		dialogObj.SetActive( false ) ;

		yield return new WaitForSeconds( 0.5f ) ;

		dialogObj.SetActive( true ) ;

		openAnimation.enabled = true ;

	}

}
