/*
 * Picks a random character from CharacterManager's table, weighting each entry by its egg type's
 * rate in eggTypeCoef. It sums all weights, draws a value below the sum, then walks the table
 * adding weights until the draw falls under the running total.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GachaManager
{
	/// <summary>
	/// 抽選レート
	/// </summary>
	public static Dictionary<CharacterData.EggType,int> eggTypeCoef = new Dictionary<CharacterData.EggType,int>(){
		{CharacterData.EggType.White,60},
		{CharacterData.EggType.Pink,40},
		{CharacterData.EggType.Black,20},
		{CharacterData.EggType.Red,10},
		{CharacterData.EggType.Gold,5},
		{CharacterData.EggType.None, 0}
	};

	public static CharacterData ChoiceGacha()
	{
		//最大抽選数を計算
		int totalSpawnCoef = 0;
		foreach (CharacterData data in CharacterManager.characterSettingData) {
			// Every egg type used in the table must be a key here, or the lookup throws. With None
			// at 0, Hero is never drawn. Each White entry (60) is twelve times as likely as each
			// Gold entry (5).
			totalSpawnCoef += eggTypeCoef[data.eggType];
		}

		//どのキャラを出すか
		int getSpawnCoef = UnityEngine.Random.Range(0, totalSpawnCoef);
		int currentSpawnCoef = 0;
		CharacterData characterData = null;
		foreach (CharacterData data in CharacterManager.characterSettingData) {
			currentSpawnCoef += eggTypeCoef[data.eggType];
			if(getSpawnCoef < currentSpawnCoef){
				characterData = data;
				break;
			}
		}

		// This is null only when the total weight is 0.
		return characterData;
	}
}
