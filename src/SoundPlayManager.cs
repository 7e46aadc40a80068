/*
 * Plays the game's main BGM and the cancel effect through SoundManager, and sets both volumes from
 * the mute flags in CommonDataStorage: 0 when muted, otherwise 1.
 */
using System.Collections;
using Dortefen.PageFlow;
using UnityEngine;

/// <summary>
/// ゲーム固有のサウンド再生と音量設定
/// </summary>
public class SoundPlayManager : SingletonBehaviour<SoundPlayManager>
{
	// メインBGM
	public string mainBgmName = "bgm_main";

	/// <summary>
	/// As an iterator, this starts the music only when a coroutine first advances it; calling it
	/// without iterating plays nothing.
	/// </summary>
	public IEnumerator PlayMainBGM()
	{
		SoundManager.Instance.PlayBGM(mainBgmName);
		yield break;
	}

	public void SetBgmVolume()
	{
		SoundManager.Instance.BgmVolume = SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute ? 0f : 1f;
	}

	public void SetSeVolume()
	{
		SoundManager.Instance.SeVolume = SingletonBehaviour<CommonDataStorage>.Instance.isSeMute ? 0f : 1f;
	}

	public void PlayPopupClose()
	{
		SoundManager.Instance.PlaySE(SoundConst.buttonPressSEValue[(int)SoundConst.ButtonPressSE.Cancel]);
	}
}
