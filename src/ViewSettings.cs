/*
 * Settings screen. Two toggles mirror the BGM and SE mute flags in CommonDataStorage, apply them
 * through SoundPlayManager, save them and show ON/OFF labels. The language picker steps through
 * the keys of LocalizeConst.localizeSettingsViewMap, showing each key's display text and setting
 * the font index for it. The chosen language is saved and applied only in Close, and only if it
 * differs. initFinished becomes true once Start has set everything up.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Dortefen.Localize;

//サウンドボタンクラス
public class ViewSettings : SingletonBehaviour < ViewSettings >
{
	// BGMのラベル
	[SerializeField]
	public Text bgmButtonLabel ;

	// SEのラベル
	[SerializeField]
	public Text seButtonLabel ;
	
	// BGM Button
	[SerializeField]
	public Toggle bgmButton ;

	// SE Button
	[SerializeField]
	public Toggle seButton ;

	[SerializeField]
	Text launguageText ;

	[SerializeField]
	Dortefen.Localize.FontLocalize launguageFontLocalize ;
	
	// 表示させるテキスト
	private const string ON   = "ON" ;
	/// <summary>
	/// Labels show ON when not muted and OFF when muted.
	/// </summary>
	private const string OFF  = "OFF" ;

	/// <summary>
	/// ViewSettingViewActionから初期化完了をコールバックで受け取るため
	/// </summary>
	[HideInInspector]
	public bool initFinished = false ;


	List<string> launguageKeyList ; 
	string launguageKey ;

	public void Start()
	{
		SetBgmLabel() ;
		SetSeLabel() ;

		// A toggle that is on means the sound is not muted, hence the negation.
		bgmButton.isOn = !SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute ;
		seButton.isOn = !SingletonBehaviour<CommonDataStorage>.Instance.isSeMute ;

		// Copies the keys into a list so languages can be addressed by position; the order is the
		// map's key enumeration order.
		launguageKeyList = new List<string>( LocalizeConst.localizeSettingsViewMap.Keys ) ;
		launguageKey = SingletonBehaviour<SaveDataManager>.Instance.LoadLanguage() ;
		// The saved key must be a key of the map, or the lookup in ChangeLanguage throws.
		ChangeLanguage( launguageKey ) ;

		initFinished = true ;
	}

	public void ChangeLanguage( string key )
	{
		launguageText.text = LocalizeConst.localizeSettingsViewMap[ key ] ;

		// The font index comes from the launguageKey field; every caller in this class passes that
		// same field as the key.
		int index = Localization.GetLanguageIndex( launguageKey ) ;
		launguageFontLocalize.value = index ;
	}


	public void ChangeLanguage( int indexOffset )
	{

		// IndexOf gives -1 for a key missing from the list.
		int nowIndex = launguageKeyList.IndexOf( launguageKey ) ;

		// Wraps at both ends: with three languages, +1 from index 2 goes to 0 and -1 from 0 goes
		// to 2; any overshoot jumps to the first or last entry.
		int nextIndex = nowIndex + indexOffset ;

		// 多い
		if( nextIndex >= LocalizeConst.localizeSettingsViewMap.Count )
		{
			nextIndex = 0 ;
		}
		// 少ない
		else if( nextIndex < 0 )
		{
			nextIndex = LocalizeConst.localizeSettingsViewMap.Count - 1 ;
		}


		launguageKey = launguageKeyList[ nextIndex ] ;
		
		ChangeLanguage( launguageKey ) ;

	}

	//BGM用関数
	public void SetBgmVolume()
	{
		// The flag is updated first because SetBgmVolume takes no arguments.
		SingletonBehaviour < CommonDataStorage >.Instance.isBgmMute = !bgmButton.isOn ;
		SingletonBehaviour < SoundPlayManager >.Instance.SetBgmVolume() ; //BGMのボリューム処理

		//セーブデータ処理(現在の状態保持用)
		SingletonBehaviour < SaveDataManager >.Instance.SaveBgmIsMute
		(
			SingletonBehaviour < CommonDataStorage >.Instance.isBgmMute
		) ;
		
		SetBgmLabel() ;
	}
	
	//SE用関数
	public void SetSeVolume()
	{
		SingletonBehaviour < CommonDataStorage >.Instance.isSeMute = !seButton.isOn ;
		SingletonBehaviour < SoundPlayManager >.Instance.SetSeVolume() ; //SEのボリューム処理
		//セーブデータ処理(現在の状態保持用)
		SingletonBehaviour < SaveDataManager >.Instance.SaveSeIsMute
		(
			SingletonBehaviour < CommonDataStorage >.Instance.isSeMute
		) ;
		SetSeLabel() ;
	}

	//表示テキストをセットする。
	private void SetBgmLabel()
	{
		bgmButtonLabel.text = SoundTextString
		(
			SingletonBehaviour < CommonDataStorage >.Instance.isBgmMute
		) ;
	}

	//表示テキストをセットする。
	private void SetSeLabel()
	{
		seButtonLabel.text = SoundTextString
		(
			SingletonBehaviour < CommonDataStorage >.Instance.isSeMute
		) ;
	}

	// 表示させるテキスト
	private string SoundTextString( bool isMute )
	{
		// Returns OFF for a muted channel and ON otherwise.
		return isMute ? OFF : ON ;
	}


	public void Close()
	{
		// Nothing is saved or switched when the chosen key already matches the active language.
		if( launguageKey != Localization.language )
		{
			SingletonBehaviour<SaveDataManager>.Instance.SaveLanguage( launguageKey ) ;
			Localization.language = launguageKey ;
		}
	}

}
