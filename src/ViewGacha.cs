/*
 * Runs a paid character draw as a staged egg animation. Init resets the UI and calls PlayGacha,
 * which takes the price, picks and saves a character, loads its sprites and starts the drop
 * sequence that ends with a tappable egg. Taps go through EggTap: on a coloured egg, the first tap
 * shows a plain shell opening and a coloured egg to tap again; a white egg or the second tap opens
 * the coloured shell, the character jumps out, and its name, the owned count and whether it is new
 * are shown. Retry runs Init again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ViewGacha : SingletonBehaviour<ViewGacha> {
	public GameObject parentObj;
	public Text nowCoinText;
	public Text posessionCharacter;
	public Image[] walkImages = new Image[3];
	public Image jumpImage;
	public Text characterNameLabel;

	public GameObject[] firstActiveObjs;
	public Animation eggDropAnime;
	public Animation tapEggAnime;
	public Animation eggOpenAnime;
	public Animation characterJumpAnime;
	public Animator characterSweatAnime;
	public GameObject uiDropObj;
	public GameObject newCharacterObj;
	public GameObject tapEggParent;
	public uTools.uTweener gachaButtonAnimation;
	public GameObject retryButton;

	public Sprite[] eggColorSprites;
	public Sprite[] openTopEggColorSprites;
	public Sprite[] openBottomEggColorSprites;

	public CharacterData choiceCharacterData;
	private bool isNewCharacter;
	/// <summary>
	/// Set after the first tap on a coloured egg so that the next tap reveals the character.
	/// </summary>
	private bool isEggTap;

	/// <summary>
	/// Cleared while the first opening animation plays so extra taps are ignored.
	/// </summary>
	private bool enableEggTap = true;

	void Start () {
		Init ();
	}

	public void Init () {
		ViewNowCoin ();
		ViewPosessionCharacter ();

		eggDropAnime.gameObject.SetActive (false);
		tapEggAnime.gameObject.SetActive (false);
		eggOpenAnime.gameObject.SetActive (false);
		characterJumpAnime.gameObject.SetActive (false);
		characterSweatAnime.gameObject.SetActive (false);
		uiDropObj.gameObject.SetActive (false);
		newCharacterObj.gameObject.SetActive (false);
		foreach (var obj in firstActiveObjs) {
			obj.SetActive (true);
		}
		characterNameLabel.gameObject.SetActive (false);

		// Clears the previous draw's state so Retry starts fresh.
		choiceCharacterData = null;
		isNewCharacter = false;
		isEggTap = false;
		enableEggTap = true;

		PlayGacha ();
	}

	public void PlayGacha() {
		// Without enough coins nothing happens, and the starting objects activated in Init stay
		// visible.
		if (CoinManager.IsShortCoin (CoinManager.GachaPrice)) {
			return;
		}
		CoinManager.AddCoin (-CoinManager.GachaPrice);
		ViewNowCoin ();

		choiceCharacterData = GachaManager.ChoiceGacha ();
		// Checked before Add, since Add marks the character as owned.
		isNewCharacter = !CharacterManager.IsGotCharacter (choiceCharacterData.characterType);
		CharacterManager.Add (choiceCharacterData.characterType);
		// Selects the drawn character for play and saves it as the last choice.
		SingletonBehaviour<CommonDataStorage>.Instance.SelectCharacterData = choiceCharacterData;
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastSelectCharacter ((int)choiceCharacterData.characterType);
		LoadSpriteJump (choiceCharacterData.GetCharacterPrefabName ());
		LoadSprite (choiceCharacterData.GetCharacterPrefabName ());
		StartCoroutine (PlayGachaColoutine ());
		Dortefen.Analytics.SimpleGoogleAnalytics.Instance.TrackEvent("Gacha", string.Empty, choiceCharacterData.GetCharacterPrefabName(), 0);
	}


	private IEnumerator PlayGachaColoutine() {
		foreach (var obj in firstActiveObjs) {
			obj.SetActive (false);
		}
		posessionCharacter.gameObject.SetActive (false);
		eggDropAnime.gameObject.SetActive (true);
		StartCoroutine (DropAnimeColoutine ());
		// Waits for the drop clip's length before swapping in the tap egg; DropAnimeColoutine
		// plays the bounce sound 0.5 s in, in parallel.
		yield return new WaitForSeconds (eggDropAnime.clip.length);
		eggDropAnime.gameObject.SetActive (false);
		GameObject tapEggObj = Dortefen.PageFlow.InstantiateManager.Instantiate (tapEggParent, tapEggAnime.gameObject);
		tapEggObj.gameObject.SetActive (true);
	}

	private IEnumerator DropAnimeColoutine() {
		yield return new WaitForSeconds (0.5f);
		Dortefen.PageFlow.SoundManager.Instance.PlaySE ("se_bound");
	}


	public void EggTap() {
		if (enableEggTap) {
			StartCoroutine (EggTapColoutine());
		}
	}

	private IEnumerator EggTapColoutine() {
		// Removes the current tap egg so a new one, or none, takes its place.
		foreach(Transform child in tapEggParent.transform)
		{
			Destroy(child.gameObject);
		}
		Dortefen.PageFlow.SoundManager.Instance.PlaySE ("se_egg_break");
		StartCoroutine (PlaySEOpen());
		// First tap on a non-white egg: shows the opening with shell index 0 and a new tap egg in
		// the character's colour, then stops.
		if (!isEggTap && choiceCharacterData.eggType != CharacterData.EggType.White) {
			GameObject tapEggObj = Dortefen.PageFlow.InstantiateManager.Instantiate (tapEggParent, tapEggAnime.gameObject);
			SetTapEggSprite (tapEggObj, eggColorSprites [GetEggColorSpriteIndex (choiceCharacterData)]);
			SetEggOpenSprite (eggOpenAnime.gameObject, openTopEggColorSprites [0], openBottomEggColorSprites [0]);
			tapEggObj.gameObject.SetActive (true);
			enableEggTap = false;
			eggOpenAnime.gameObject.SetActive (true);
			yield return new WaitForSeconds (eggOpenAnime.clip.length);
			eggOpenAnime.gameObject.SetActive (false);
			isEggTap = true;
			enableEggTap = true;
			yield break;
		}
		SetEggOpenSprite (eggOpenAnime.gameObject, openTopEggColorSprites [GetEggColorSpriteIndex (choiceCharacterData)], openBottomEggColorSprites [GetEggColorSpriteIndex (choiceCharacterData)]);
		eggOpenAnime.gameObject.SetActive (true);
		// The jump starts 0.1 s before the opening clip ends, and the opening is hidden 0.1 s
		// later, so the two overlap briefly.
		yield return new WaitForSeconds (eggOpenAnime.clip.length - 0.1f);
		characterJumpAnime.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		eggOpenAnime.gameObject.SetActive (false);
		yield return new WaitForSeconds (characterJumpAnime.clip.length + 0.1f);
		characterJumpAnime.gameObject.SetActive (false);
		characterSweatAnime.gameObject.SetActive (true);
		characterNameLabel.text = choiceCharacterData.GetCharacterName ();
		characterNameLabel.gameObject.SetActive (true);
		characterNameLabel.GetComponent<uTools.uTweener>().enabled = true;
		posessionCharacter.gameObject.SetActive (true);
		// Refreshes the owned count after Add, so a new character raises it by one.
		ViewPosessionCharacter ();
		posessionCharacter.GetComponent<uTools.uTweener>().enabled = true;
		// Waits for the length of the current state on layer 0 of the sweat animator.
		yield return new WaitForSeconds (characterSweatAnime.GetCurrentAnimatorStateInfo (0).length); 
		uiDropObj.SetActive (true);
		if (isNewCharacter) {
			newCharacterObj.SetActive(true);
			Dortefen.PageFlow.SoundManager.Instance.PlaySE ("jg_congratulation");
		} else {
			Dortefen.PageFlow.SoundManager.Instance.PlaySE ("jg_upper");
		}

		// Retry is usable only if another draw is affordable after this one's price was taken.
		var isShortCoin = CoinManager.IsShortCoin (CoinManager.GachaPrice);
		retryButton.GetComponent<Button> ().interactable = !isShortCoin;
		gachaButtonAnimation.enabled = !isShortCoin;


	}

	private IEnumerator PlaySEOpen() {
		yield return new WaitForSeconds (0.3f);
		Dortefen.PageFlow.SoundManager.Instance.PlaySE ("se_open");
	}

	private void SetTapEggSprite(GameObject eggObj, Sprite sprite){
		eggObj.transform.Find("Egg_Normal").GetComponent<Image>().sprite = sprite;
	}

	private void SetEggOpenSprite(GameObject eggObj, Sprite topEggSprite, Sprite bottomEggSprite){
		eggObj.transform.Find ("Egg_Top").GetComponent<Image> ().sprite = topEggSprite;
		eggObj.transform.Find ("Egg_Bottom").GetComponent<Image> ().sprite = bottomEggSprite;
	}

	/// <summary>
	/// Maps an egg type to a sprite array index from 0 to 4, so each colour sprite array needs at
	/// least five entries; any other type gives 0.
	/// </summary>
	private int GetEggColorSpriteIndex(CharacterData data) {
		var colorIndex = 0;
		switch (data.eggType) {
		case CharacterData.EggType.White:
			colorIndex = 0;
			break;
		case CharacterData.EggType.Pink:
			colorIndex = 1;
			break;
		case CharacterData.EggType.Black:
			colorIndex = 2;
			break;
		case CharacterData.EggType.Red:
			colorIndex = 3;
			break;
		case CharacterData.EggType.Gold:
			colorIndex = 4;
			break;
		}
		return colorIndex;
	}

	/// <summary>
	/// Uses walk1 as the jump sprite; each path is Character/&lt;name&gt;/walkN, and the loaded
	/// object must carry a SpriteRenderer.
	/// </summary>
	private void LoadSpriteJump(string characterName) {
		jumpImage.sprite = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObjDontCache( "Character/" + characterName + "/walk1", true).GetComponent<SpriteRenderer>().sprite;
	}

	private void LoadSprite(string characterName) {
		walkImages [0].sprite = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObjDontCache( "Character/" + characterName + "/walk1", true).GetComponent<SpriteRenderer>().sprite;
		walkImages [1].sprite = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObjDontCache( "Character/" + characterName + "/walk2", true).GetComponent<SpriteRenderer>().sprite;
		walkImages [2].sprite = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObjDontCache( "Character/" + characterName + "/walk3", true).GetComponent<SpriteRenderer>().sprite;
	}

	private void ViewNowCoin() {
		int val = CoinManager.LoadCoin ();
		nowCoinText.text = val.ToString ();
	}

	private void ViewPosessionCharacter() {
		// Shows owned characters over all configured characters, e.g. 3/20.
		int posessinLength = CharacterManager.getCharacters.Count;
		int characterLength = CharacterManager.characterSettingData.Length;
		posessionCharacter.text = string.Format("{0}/{1}", posessinLength, characterLength);
	}

	public void Close() {
		Destroy (parentObj);
		SingletonBehaviour<ViewResult>.Instance.CoinInit ();
	}

	public void Retry() {
		Init ();
	}
}
