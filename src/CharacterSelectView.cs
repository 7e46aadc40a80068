/*
 * Character selection screen. Start shows how many characters are owned out of all defined. Select
 * stores the chosen character for later screens, saves its type as an int, applies it to the game
 * and pushes the player. It then closes: the close tween starts, and after half a second the
 * "TopUI" popup is created.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CharacterSelectView : SingletonBehaviour < CharacterSelectView >
{
	// キャラクター所持の枚数のラベル
	[SerializeField]
	public Text posessionCharacter ;

	// 選択画面を閉じるときのアニメーション
	[SerializeField]
	public uTools.uTweener closeAnimation ;
	
	void Start()
	{
		Init() ;
	}

	void Init()
	{
		int possessionCharacterCount = CharacterManager.getCharacters.Count ;
		int settingCharacterCount = CharacterManager.characterSettingData.Length ;

		// Shows owned over total; for example, 4 owned of 12 defined gives "4/12".
		posessionCharacter.text = string.Format( "{0}/{1}" , possessionCharacterCount , settingCharacterCount ) ;
	}
	
	// キャラクター選択
	public void Select( CharacterData data )
	{
		SingletonBehaviour<CommonDataStorage>.Instance.SelectCharacterData = data ;
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastSelectCharacter( (int)data.characterType ) ;
		MainGameManager.Instance.SetCharacter() ;
		SingletonBehaviour<PlayerManager>.Instance.PushPlayer() ;

		Close() ;
	}
	
	public void Close()
	{
		closeAnimation.enabled = true ;
		StartCoroutine( CloseAfter() ) ;
	}

	public IEnumerator CloseAfter()
	{
		// Waits half a second so the close tween can run before the top UI popup appears.
		yield return new WaitForSeconds( 0.5f ) ;
		PopupManager.CreatePopup( "TopUI" , true ) ;


	}

}
