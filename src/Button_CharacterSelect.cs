/*
 * When pressed, passes its assigned CharacterData to CharacterSelectView.Instance.Select.
 */
using Dortefen.PageFlow;

/// <summary>
/// キャラクター選択画面の各キャラクターのボタン
/// </summary>
public class Button_CharacterSelect : ButtonBase
{
	public CharacterData data;

	protected override void OnThisPress()
	{
		CharacterSelectView.Instance.Select(data);
	}
}
