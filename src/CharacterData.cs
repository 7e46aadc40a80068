/*
 * Holds the settings for one character: its id, egg, fixed facing, dumbbell image index and skin
 * type. Every setting except the character is optional in the constructor. The enum name serves as
 * the Resources folder name and, with spaces added, as the display name.
 */
using System.Text.RegularExpressions;

/// <summary>
/// キャラクターの設定データ
/// </summary>
public class CharacterData
{
	// キャラクターId(CharacterManager.characterSettingDataと同じ並び)
	public enum Character
	{
		/// <summary>
		/// Hero is 0 and the rest count up from it, so with 42 values the last one, UsaCup, is 41.
		/// </summary>
		Hero = 0, Ninja, Wizard, Princess, GreatSatan, Muscle, Goblin, SantaClaus, Zombie, Skeleton,
		Horse, Okapi, RedHare, Bear, WhiteBear, Panda, PinkPig, BlackPig, GreenFrog, WhiteFrog,
		YellowFlog, Ghost, FurSeal, Pylori, Snail, Dragon, PinkChick, BlueChick, YellowChick, WhiteChick,
		MonaLisa, Uma, Fairy, BlueBird, WhiteBird, JackInABox, Humberger, Mole, Whole, Flea,
		Louse, UsaCup
	}

	// ガチャで出る卵の種類
	public enum EggType { None, White, Pink, Black, Red, Gold }

	// 影オブジェクトを表示するか
	public enum ObjSkinType { Normal, Shadow }

	public Character characterType;
	public EggType eggType;
	// 向きを変えない
	public bool isDirectionFix;
	// ダンベル画像のIndex
	public int dumbbellSkinType;
	public ObjSkinType objSkinType;

	public CharacterData(Character characterType, EggType eggType = EggType.None, bool isDirectionFix = false, int dumbbellSkinType = 0, ObjSkinType objSkinType = ObjSkinType.Normal)
	{
		this.characterType = characterType;
		this.eggType = eggType;
		this.isDirectionFix = isDirectionFix;
		this.dumbbellSkinType = dumbbellSkinType;
		this.objSkinType = objSkinType;
	}

	// Resources/Character/以下のフォルダ名
	public string GetCharacterPrefabName()
	{
		return characterType.ToString();
	}

	// 表示名(GreatSatan -> Great Satan)
	public string GetCharacterName()
	{
		// The pattern matches each position that follows any character and comes before a capital,
		// so JackInABox becomes Jack In A Box, and a leading capital gets no space.
		return Regex.Replace(characterType.ToString(), "(?<=.)(?=[A-Z])", " ");
	}

	public bool SkinIsShadow()
	{
		return objSkinType == ObjSkinType.Shadow;
	}
}
