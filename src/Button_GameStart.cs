// タップでゲーム開始：タイトルのポップアップとチュートリアルを閉じ、選択中のキャラクターで始める
public class Button_GameStart : Dortefen.PageFlow.ButtonBase
{
	protected override void OnThisPress()
	{
		PopupManager.ClearPopup( "TopUI" ) ;
		// Hides the tutorial by deactivating its object, found through the singleton lookup; the
		// object stays in the scene.
		SingletonBehaviour<ViewTutorial>.Instance.gameObject.SetActive( false ) ;
		MainGameManager.Instance.SetCharacter() ;
		MainGameManager.Instance.GameStart() ;
	}
}
