/*
 * Keeps the fixed character table and two saved id lists: characters owned, and characters
 * obtained but not yet opened. Load must run first. It rebuilds both lists from comma-separated
 * save strings, grants the first character, and picks the selected character. Add and
 * UseNewCharacter change a list and at once write it back through SaveDataManager as
 * comma-separated text. The lookup methods answer ownership, newness and egg-type questions
 * against these lists and the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Casual;

/// <summary>
/// Every member is static, so all state lives on the type, not on the singleton instance. Table
/// order matters because GachaManager walks it to build cumulative weights. Lookups search the
/// table by characterType rather than indexing it by id.
/// </summary>
public class CharacterManager : SingletonBehaviour<CharacterManager>
{
	//キャラクター最初に解放する
	public static CharacterData.Character firstCharacter = CharacterData.Character.Hero;
	//キャラクター設定
	public static CharacterData[] characterSettingData =
	{
		//[HeroId = 0]
		new CharacterData(CharacterData.Character.Hero,CharacterData.EggType.None),
		//[NinjaId = 1]
		new CharacterData(CharacterData.Character.Ninja, CharacterData.EggType.White, false, 0, CharacterData.ObjSkinType.Shadow),
		//[WizardId = 2]
		new CharacterData(CharacterData.Character.Wizard,CharacterData.EggType.White),
		//[PrincessId = 3]
		new CharacterData(CharacterData.Character.Princess, CharacterData.EggType.Pink),
		//[GreatSatanId = 4]
		new CharacterData(CharacterData.Character.GreatSatan,CharacterData.EggType.Red, false, 0, CharacterData.ObjSkinType.Shadow),
		//[MuscleId = 5]
		new CharacterData(CharacterData.Character.Muscle, CharacterData.EggType.Pink),
		//[GoblinId = 6]
		new CharacterData(CharacterData.Character.Goblin, CharacterData.EggType.White),
		//[SantaClausId = 7]
		new CharacterData(CharacterData.Character.SantaClaus, CharacterData.EggType.Black, false, 1),
		//[ZombieId = 8]
		new CharacterData(CharacterData.Character.Zombie, CharacterData.EggType.White),
		//[SkeletonId = 9]
		new CharacterData(CharacterData.Character.Skeleton, CharacterData.EggType.Black, false, 2),
		//[HorseId = 10]
		new CharacterData(CharacterData.Character.Horse, CharacterData.EggType.White),
		//[OkapiId = 11]
		new CharacterData(CharacterData.Character.Okapi, CharacterData.EggType.White),
		//[RedHareId = 12]
		new CharacterData(CharacterData.Character.RedHare,CharacterData.EggType.Pink),
		//[BearId = 13]
		new CharacterData(CharacterData.Character.Bear,CharacterData.EggType.White),
		//[WhiteBearId = 14]
		new CharacterData(CharacterData.Character.WhiteBear,CharacterData.EggType.White),
		//[PandaId = 15]
		new CharacterData(CharacterData.Character.Panda,CharacterData.EggType.Pink),
		//[PinkPigId = 16]
		new CharacterData(CharacterData.Character.PinkPig,CharacterData.EggType.Pink),
		//[BlackPigId = 17]
		new CharacterData(CharacterData.Character.BlackPig, CharacterData.EggType.White),
		//[GreenFrogId = 18]
		new CharacterData(CharacterData.Character.GreenFrog, CharacterData.EggType.White),
		//[WhiteFrogId = 19]
		new CharacterData(CharacterData.Character.WhiteFrog,CharacterData.EggType.Pink),
		//[YellowFlogId = 20]
		new CharacterData(CharacterData.Character.YellowFlog, CharacterData.EggType.White),
		//[GhostId = 21]
		new CharacterData(CharacterData.Character.Ghost,CharacterData.EggType.Black, false, 3),
		//[FurSealId = 22]
		new CharacterData(CharacterData.Character.FurSeal,CharacterData.EggType.White),
		//[PyloriId = 23]
		new CharacterData(CharacterData.Character.Pylori, CharacterData.EggType.Red, false, 5),
		//[SnailId = 24]
		new CharacterData(CharacterData.Character.Snail, CharacterData.EggType.White),
		//[DragonId = 25]
		new CharacterData(CharacterData.Character.Dragon,CharacterData.EggType.Gold, false, 6),
		//[PinkChickId = 26]
		new CharacterData(CharacterData.Character.PinkChick, CharacterData.EggType.Pink),
		//[BlueChickId = 27]
		new CharacterData(CharacterData.Character.BlueChick,CharacterData.EggType.White),
		//[YellowChickId = 28]
		new CharacterData(CharacterData.Character.YellowChick,CharacterData.EggType.White),
		//[WhiteChickId = 29]
		new CharacterData(CharacterData.Character.WhiteChick,CharacterData.EggType.White),
		//[MonaLisaId = 30]
		new CharacterData(CharacterData.Character.MonaLisa,CharacterData.EggType.Red, false, 7),
		//[UmaId = 31]
		new CharacterData(CharacterData.Character.Uma,CharacterData.EggType.Black, false, 8),
		//[FairyId = 32]
		new CharacterData(CharacterData.Character.Fairy,CharacterData.EggType.Pink, false, 9),
		//[BlueBirdId = 33]
		new CharacterData(CharacterData.Character.BlueBird,CharacterData.EggType.White),
		//[WhiteBirdId = 34]
		new CharacterData(CharacterData.Character.WhiteBird,CharacterData.EggType.White),
		//[JackInABoxId = 35]
		new CharacterData(CharacterData.Character.JackInABox,CharacterData.EggType.Black, false, 10),
		//[HumbergerId = 36]
		new CharacterData(CharacterData.Character.Humberger,CharacterData.EggType.Black, false, 11),
		//[MoleId = 37]
		new CharacterData(CharacterData.Character.Mole,CharacterData.EggType.White),
		//[WholeId = 38]
		new CharacterData(CharacterData.Character.Whole,CharacterData.EggType.White),
		//[FleaId = 39]
		new CharacterData(CharacterData.Character.Flea, CharacterData.EggType.Black),
		//[LouseId = 40]
		new CharacterData(CharacterData.Character.Louse,CharacterData.EggType.Gold),
		//[UsaCupId = 41]
		new CharacterData(CharacterData.Character.UsaCup,CharacterData.EggType.Pink, true, 12)
	};
	//入手済みキャラ
	public static List<int> getCharacters = new List<int>();
	//新規入手キャラ
	public static List<int> newCharacters = new List<int>();

	/// <summary>
	/// 最初に一回
	/// </summary>
	public static void Load()
	{
		// A saved string such as "0,3,7" becomes [0,3,7]. A null or empty string skips parsing and
		// gives an empty list, because splitting "" yields one empty piece that int.Parse would
		// reject.
		string getCharacterIdsSaveData = SingletonBehaviour<SaveDataManager>.Instance.LoadGetCharacter();
		if(!string.IsNullOrEmpty(getCharacterIdsSaveData)){
			getCharacters = new List<int>(StringToIntArray(getCharacterIdsSaveData));
		}
		else{
			getCharacters = new List<int>();
		}

		string newCharacterIdsSaveData = SingletonBehaviour<SaveDataManager>.Instance.LoadNewCharacter();
		if(!string.IsNullOrEmpty(newCharacterIdsSaveData)){
			newCharacters = new List<int>(StringToIntArray(newCharacterIdsSaveData));
		}
		else{
			newCharacters = new List<int>();
		}

		//初回起動時チェック
		CharacterManager.Add(CharacterManager.firstCharacter);
		//起動最初に選択したやつ
		CharacterData.Character character = CharacterData.Character.Hero;
		// Add(firstCharacter) above runs on every Load but does nothing once that character is
		// owned, so it only saves on the first run. A saved id is used only if it names a defined
		// Character value. For example, a stored 99 that is not defined leaves the selection at
		// Hero.
		int startSelectId = SingletonBehaviour<SaveDataManager>.Instance.LoadLastSelectCharacter();
		if(Enum.IsDefined(typeof(CharacterData.Character), startSelectId)){
			character = (CharacterData.Character)startSelectId;
		}

		// GetCharacterData falls back to a Hero object when nothing matches, so this assignment
		// always gets a non-null value.
		SingletonBehaviour<CommonDataStorage>.Instance.SelectCharacterData = CharacterManager.GetCharacterData(character);
	}

	/// <summary>
	/// キャラクターを手に入れた時に全体メソッド呼ぶよ
	/// </summary>
	public static void Add(int characterId)
	{
		// Already-owned ids are ignored, so ids added through here appear at most once. Each save
		// rewrites the whole list.
		if(!IsGotCharacter(characterId)){
			getCharacters.Add(characterId);
			string setGetCharacterIdsString = IntArrayToString(getCharacters.ToArray());
			SingletonBehaviour<SaveDataManager>.Instance.SaveGetCharacter(setGetCharacterIdsString);

			// The starting character is never flagged as new.
			if(characterId != (int)firstCharacter){
				//はじめのやつ以外はニューに追加
				newCharacters.Add(characterId);
				string setNewCharacterIdsString = IntArrayToString(newCharacters.ToArray());
				SingletonBehaviour<SaveDataManager>.Instance.SaveNewCharacter(setNewCharacterIdsString);
			}
		}
	}

	public static void Add(CharacterData.Character characterType)
	{
		CharacterManager.Add((int)characterType);
	}

	/// <summary>
	/// キャラ持ってるかどうか判断
	/// </summary>
	public static bool IsGotCharacter(int characterId)
	{
		// Before Load, or for an id that was never added, this is false.
		return getCharacters.Contains(characterId);
	}

	public static bool IsGotCharacter(CharacterData.Character characterType)
	{
		return CharacterManager.IsGotCharacter((int)characterType);
	}

	/// <summary>
	/// キャラが新規かどうかを判断
	/// </summary>
	public static bool IsNewCharacter(int characterId)
	{
		return newCharacters.Contains(characterId);
	}

	public static bool IsNewCharacter(CharacterData.Character characterType)
	{
		return CharacterManager.IsNewCharacter((int)characterType);
	}

	/// <summary>
	/// new charactersに一つ以上あるかどうか一括
	/// </summary>
	public static bool IsNewCharacterAll()
	{
		return newCharacters.Count > 0;
	}

	/// <summary>
	/// キャラをオープンしたときに呼ぶ
	/// </summary>
	public static void UseNewCharacter(int characterId)
	{
		// The id is removed and the remaining list saved only when the id was flagged. This clears
		// the new mark once the character has been opened.
		if(IsNewCharacter(characterId)){
			newCharacters.Remove(characterId);
			string setNewCharacterIdsString = IntArrayToString(newCharacters.ToArray());
			SingletonBehaviour<SaveDataManager>.Instance.SaveNewCharacter(setNewCharacterIdsString);
		}
	}

	/// <summary>
	/// エッグタイプから所持かどうか判断
	/// </summary>
	public static bool IsGotCharacterEggType(CharacterData.EggType eggType)
	{
		// Collects the ids of table entries with this egg type, then checks whether any owned id
		// is among them. For Gold, the ids are 25 and 40, so owning 40 gives true. For None, only
		// Hero (0) matches.
		List<int> ids = new List<int>();
		foreach (CharacterData charaData in characterSettingData) {
			if(charaData.eggType == eggType){
				ids.Add((int)charaData.characterType);
			}
		}
		// FindAll(...).Count > 0 is true exactly when at least one owned id is in ids.
		return CharacterManager.getCharacters.FindAll(ids.Contains).Count > 0;
	}

	public static CharacterData GetCharacterData(CharacterData.Character characterType)
	{
		// The first entry in table order with a matching type wins.
		foreach (CharacterData charaData in characterSettingData) {
			if(charaData.characterType == characterType){
				return charaData;
			}
		}
		// This returns a new object built with the one-argument constructor, not the table's Hero
		// entry.
		return new CharacterData(CharacterData.Character.Hero);
	}

	private static string IntArrayToString(int[] val)
	{
		// For example, [0,3,7] becomes "0,3,7". An empty array becomes "", which Load reads as no
		// data.
		string[] sarray = Array.ConvertAll(val, delegate(int value) { return value.ToString();} );
		return string.Join(",", sarray);
	}

	private static int[] StringToIntArray(string str)
	{
		// Every comma-separated piece must parse as an int. A piece such as the empty one in
		// "1,,2" throws FormatException.
		int[] val =  Array.ConvertAll(str.Split(','), delegate(string value) {return int.Parse(value); }); 
		return val;
	}
}
