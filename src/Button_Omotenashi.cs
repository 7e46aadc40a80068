// おもてなし画面を閉じて次の実績を表示する
public class Button_Omotenashi : Dortefen.PageFlow.ButtonBase
{
	protected override void OnThisPress()
	{
		PopupManager.ClearPopup( "Omotenashi" ) ;
		// Runs after the clear, so the Omotenashi popup is already gone when the next achievement
		// is handled.
		SingletonBehaviour<OmotenashiManager>.Instance.OmotenashiAchievement() ;
	}
}
