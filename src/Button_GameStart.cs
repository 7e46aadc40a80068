// タップでゲーム開始：タイトルのポップアップとチュートリアルを閉じる
public class Button_GameStart : Dortefen.PageFlow.ButtonBase
{
	protected override void OnThisPress()
	{
		PopupManager.ClearPopup( "TopUI" ) ;
		SingletonBehaviour<ViewTutorial>.Instance.gameObject.SetActive( false ) ;
		MainGameManager.Instance.GameStart() ;
	}
}
