/*
 * Acts on the chosen answer through ReviewMeManager and then clears the ReviewMe popup in every
 * case; Later calls nothing on the manager and only closes the popup.
 */
using UnityEngine;

// レビュー依頼の答え(レビューする/もう聞かない/あとで)、ポップアップを閉じる
public class Button_ReviewMe : Dortefen.PageFlow.ButtonBase
{
	public enum Answer
	{
		Review ,
		Never ,
		Later ,
	}

	[SerializeField]
	public Answer answer ;

	protected override void OnThisPress()
	{
		if( answer == Answer.Review ) SingletonBehaviour<ReviewMeManager>.Instance.OpenReviewPage() ;
		if( answer == Answer.Never ) SingletonBehaviour<ReviewMeManager>.Instance.DisableReviewMe() ;

		PopupManager.ClearPopup( "ReviewMe" ) ;
	}
}
