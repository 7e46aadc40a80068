/*
 * Offers one public, parameterless method per opening-screen sound effect. Each method hands a
 * fixed clip name to the shared SoundManager, so the other opening views can trigger these sounds
 * without knowing the clip names.
 */
using UnityEngine;

// オープニング画面内で使用する効果音

public class OpeningSound : SingletonBehaviour < OpeningSound >
{
	public void PlaySeZushinS()
	{
		Dortefen.PageFlow.SoundManager.Instance.PlaySE( "se_zushin_s" ) ;
	}

	public void PlaySeZushinL()
	{
		Dortefen.PageFlow.SoundManager.Instance.PlaySE( "se_zushin_l" ) ;
	}

	public void PlaySeExclamation()
	{
		Dortefen.PageFlow.SoundManager.Instance.PlaySE( "se_exclamation" ) ;
	}

	public void PlaySeUpper()
	{
		Dortefen.PageFlow.SoundManager.Instance.PlaySE( "se_upper" ) ;
	}

	public void PlaySeDowner()
	{
		Dortefen.PageFlow.SoundManager.Instance.PlaySE( "se_downer" ) ;
	}

	public void PlaySeBlink()
	{
		Dortefen.PageFlow.SoundManager.Instance.PlaySE( "se_blink" ) ;
	}
}
