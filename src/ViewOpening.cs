/*
 * Plays the opening comic pages in order. Each frame, Update waits until the current page's
 * Animation stops, then advances targetIndex. Start marks the opening as seen, turns off the
 * footer ad and records an "Opening" screen view. When the second page ends, a screen transition
 * plays, and the Transition coroutine swaps the pages half a second later while Update holds
 * still. After the last page it clicks the skip button once.
 */
using UnityEngine;
using System.Collections;

// コミックのページ
public class ViewOpening : SingletonBehaviour < ViewOpening >
{
	// ページを切り替えていく
	[SerializeField]
	public Animation[] animetions ;

	// ページ飛ばし用のボタン
	[SerializeField]
	public Dortefen.PageFlow.ButtonBase button ;
	
	/// <summary>
	/// Index of the page whose animation is being waited on.
	/// </summary>
	private int targetIndex = 0 ;
	// 処理が終わったか
	private bool isComplete = false ;
	// トランジション中は邪魔しない
	private bool isTransition = false ;
	
	void Start()
	{
		// オープニングを表示済みにする
		SingletonBehaviour<CommonDataStorage>.Instance.isViewOpening = true ;

		// フッター広告 無効化
		Casual.Advertisements.AdManager.Instance.DisableAd( Casual.Advertisements.AdManager.AdType.Footer ) ;

		Dortefen.Analytics.SimpleGoogleAnalytics.Instance.TrackScreenview( "Opening" ) ;
	}
	
	void Update()
	{
		if( isComplete ) return ;

		
		// 再生中の表示するまで待つ
		if( targetIndex < animetions.Length )
		{
			// トランジション中は邪魔しない
			if( targetIndex == 2 && isTransition ) return ;  
				
			if( animetions[ targetIndex ].isPlaying == false )
			{
				targetIndex ++;

				// 2ページ目が終わったらトランジション挟みたい
				if( targetIndex == 2 )
				{
					Casual.GameObjectManager.GetTransitionObj().GetComponent<EMTransition>().Play() ;
					isTransition = true ;
					StartCoroutine( Transition() ) ;
				}
				else
				{
					// When the last page has just finished, targetIndex equals the length, so no
					// page is swapped and the next Update takes the else branch.
					if( targetIndex < animetions.Length ) animetions[ targetIndex - 1 ].gameObject.SetActive( false ) ;
					if( targetIndex < animetions.Length ) animetions[ targetIndex ].gameObject.SetActive( true ) ;
				}

			}
		}
		else
		{
			// With four pages, targetIndex reaches 4 after the fourth page ends, and this click
			// fires on the following frame.
			button.CallOnClick() ;
			isComplete = true ;
		}

	}

	// トランジション後にページを切り替える
	private IEnumerator Transition()
	{
		yield return new WaitForSeconds( 0.50f ) ;

		// targetIndex is 2 here, so page 1 is hidden and page 2 shown; the array needs at least
		// three pages.
		animetions[ targetIndex - 1 ].gameObject.SetActive( false ) ;
		animetions[ targetIndex ].gameObject.SetActive( true ) ;

		isTransition = false ;
	}
}
