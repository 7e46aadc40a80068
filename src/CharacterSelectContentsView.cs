/*
 * Fills one entry of the character selection list from an index into
 * CharacterManager.characterSettingData or from a CharacterData. It hands the data to the select
 * button and loads three walk-frame sprites from "Character/<prefab name>/walk1..3". Owned
 * characters get white sprites. Unowned ones get dark grey sprites, and their button is hidden
 * unless the debug free mode is on. Finally it toggles the "new" animator and writes the character
 * name into the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectContentsView : SingletonBehaviour < CharacterSelectContentsView >
{
	// キャラクターの選択ボタン
	[SerializeField]
	public Button_CharacterSelect buttonObj ;

	// ラベル
	[SerializeField]
	public Text characterNameLabel ;

	// new
	[SerializeField]
	public Animator newAnimator ;

	// 走る画像
	[SerializeField]
	public Image[] walkImages = new Image[3] ;

	/// <summary>
	/// Dark grey tint for characters not yet obtained: each RGB channel is 32/255, and alpha keeps
	/// the Color default of 1.
	/// </summary>
	private Color characterDisableColor = new Color( 32.0f/255.0f , 32.0f/255.0f , 32.0f/255.0f ) ;

	public void Init( int itemCount )
	{
		// Indexes at or past the end of the settings array are ignored, so the view keeps whatever
		// it showed before.
		if( itemCount < CharacterManager.characterSettingData.Length )
		{
			Init( CharacterManager.characterSettingData[ itemCount ] ) ;
		}
	}

	// 初期化
	public void Init( CharacterData data )
	{
		// The button keeps the data so a tap can report which character it stands for.
		buttonObj.data = data ;

		// 画像の更新
		LoadSprite( data.GetCharacterPrefabName() ) ;

		// キャラクターを取得しているなら
		if( CharacterManager.IsGotCharacter( data.characterType ) )
		{
			SetSpriteColor( Color.white ) ;
			// Init can run again on the same view for another character, so an owned character's
			// button is reactivated explicitly rather than assumed visible.
			buttonObj.gameObject.SetActive( true ) ;
		}
		else
		{
			SetSpriteColor( characterDisableColor ) ;


			// キャラクター解放モード中でないなら
			if( SingletonBehaviour<DebugManager>.Instance.IsCharacterFreeMode() == false )
				buttonObj.gameObject.SetActive( false ) ;

			
		}

		// new
		if ( CharacterManager.IsNewCharacter( data.characterType ) )
			newAnimator.enabled = true ;
		else
			newAnimator.enabled = false ;

		characterNameLabel.text = data.GetCharacterName() ;
	}

	// スプライトを読み込む
	private void LoadSprite( string characterName )
	{
		// Each frame is read from a loaded prefab's SpriteRenderer, so walkImages must hold at
		// least three entries and each path must resolve to an object with a SpriteRenderer.
		walkImages[ 0 ].sprite = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObjDontCache( "Character/" + characterName + "/walk1" , true ).GetComponent<SpriteRenderer>().sprite ;
		walkImages[ 1 ].sprite = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObjDontCache( "Character/" + characterName + "/walk2" , true ).GetComponent<SpriteRenderer>().sprite ;
		walkImages[ 2 ].sprite = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObjDontCache( "Character/" + characterName + "/walk3" , true ).GetComponent<SpriteRenderer>().sprite ;
	}

	// 画像の色を変更する
	private void SetSpriteColor( Color color )
	{
		// One tint is applied to all three frames, so the walk animation never mixes colours.
		walkImages[ 0 ].color = color ;
		walkImages[ 1 ].color = color ;
		walkImages[ 2 ].color = color ;
	}
}
