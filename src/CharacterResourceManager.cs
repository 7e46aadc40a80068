/*
 * Returns dumbbell sprites by index, using the first sprite for indexes at or beyond the array
 * length.
 */
using UnityEngine;

public class CharacterResourceManager : SingletonBehaviour<CharacterResourceManager>
{
	//ダンベル画像登録
	public Sprite[] dumbbellSprits;

	public Sprite GetDumbbellSprite(int index)
	{
		if (index < dumbbellSprits.Length) {
			return dumbbellSprits[index];
		}
		return dumbbellSprits[0];
	}
}
