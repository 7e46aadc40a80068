/*
 * Splash logo screen. It records a "Splash" screen view and plays the logo sound 0.1 seconds after
 * Start. It counts viewMovieTime down every frame, then clicks the next-screen button once to move
 * on.
 */
using UnityEngine;
using System.Collections;
using Dortefen.PageFlow;

public class LogoView : MonoBehaviour
{
	// Logoが表示される時間
	[SerializeField]
	public float viewMovieTime = 1.00f ;

	// 次の画面に移行するボタン
	[SerializeField]
	public Dortefen.PageFlow.ButtonBase button ;

	private float timer ;
	// 処理が終わったか
	private bool isComplete = false ;


	void Start()
	{
		timer = viewMovieTime ;

		StartCoroutine( OnPlayLogoSe() ) ;

		Dortefen.Analytics.SimpleGoogleAnalytics.Instance.TrackScreenview( "Splash" ) ;
	}

	void Update()
	{
		if( isComplete ) return ;

		timer -= Time.deltaTime ;
		if( timer <= 0.0f )
		{
			button.CallOnClick() ;
			// Setting the flag stops Update at once from then on, so the button is clicked only
			// one time.
			isComplete = true ;
		}
	}

	private IEnumerator OnPlayLogoSe()
	{
		yield return new WaitForSeconds( 0.10f ) ;
		
		// SE再生
		Dortefen.PageFlow.SoundManager.Instance.PlaySE( "se_dalbezo_soundlogo" ) ;
	}

}
