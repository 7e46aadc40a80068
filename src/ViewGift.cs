/*
 * Shows a free gift egg with a countdown to the next gift. Update refreshes the countdown text
 * once per second; GiveGift opens the egg, takes coins from GiftManager, and shows them with the
 * new total, then shows the timer with a jingle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ViewGift : SingletonBehaviour<ViewGift> {
	public GameObject parentObj;
	public GameObject closeButtonObj;
	public Text nowCoinText;
	public Text getCoinText;
	public Text timeText;
	public GameObject[] openAfterActiveObjs;
	public GameObject timerObj;
	public Animation eggDropAnime;
	public Animation tapEggAnime;
	public Animation eggOpenAnime;

	void Start () {
		Init ();
	}

	private const float UPDATE_INTERVAL = 1.0f;
	/// <summary>
	/// Seconds until the next timer refresh; starting at zero refreshes on the first frame, and
	/// adding back the interval keeps a steady one-second rhythm.
	/// </summary>
	private float interval;

	void Update() {
		interval -= Time.deltaTime;
		if (interval <= 0) {
			SetTimerText();
			interval += UPDATE_INTERVAL;
		}
	}

	public void Init() {
		ViewNowCoin ();
		tapEggAnime.gameObject.SetActive (false);
		eggOpenAnime.gameObject.SetActive (false);
		eggDropAnime.gameObject.SetActive (true);

		StartCoroutine (DropAnimeColoutine ());
	}

	private IEnumerator DropAnimeColoutine() {
		yield return new WaitForSeconds (0.5f);
		Dortefen.PageFlow.SoundManager.Instance.PlaySE ("se_bound");
	}

	public void GiveGift() {
		StartCoroutine (GiveGiftColoutine ());
	}

	private IEnumerator GiveGiftColoutine() {
		// Hidden while the egg opens.
		closeButtonObj.SetActive (false);
		tapEggAnime.gameObject.SetActive (false);

		eggOpenAnime.gameObject.SetActive (true);

		StartCoroutine (PlaySEOpen());

		yield return new WaitForSeconds (eggOpenAnime.clip.length);
		eggOpenAnime.gameObject.SetActive (false);

		var getCoin = GiftManager.GiveGift ();
		getCoinText.text = getCoin.ToString ();
		// Updates the countdown at once instead of waiting for the next one-second tick.
		SetTimerText ();
		ViewNowCoin ();

		Dortefen.Analytics.SimpleGoogleAnalytics.Instance.TrackEvent ("FreeGift", string.Empty, "GetCoin", getCoin);

		foreach (var obj in openAfterActiveObjs ){
			obj.SetActive (true);
		}
		// The jingle and timer appear one second after the reward objects.
		yield return new WaitForSeconds (1f);
		Dortefen.PageFlow.SoundManager.Instance.PlaySE ("jg_upper");
		timerObj.SetActive (true);
	}

	private IEnumerator PlaySEOpen() {
		yield return new WaitForSeconds (0.3f);
		Dortefen.PageFlow.SoundManager.Instance.PlaySE ("se_open");
	}

	private void SetTimerText() {
		var text = GiftManager.ToIntervalToString (GiftManager.GetInterval ());
		timeText.text = text;
	}

	private void ViewNowCoin() {
		int val = CoinManager.LoadCoin ();
		nowCoinText.text = val.ToString ();
	}

	public void Close() {
		Destroy (parentObj);
		SingletonBehaviour<ViewResult>.Instance.CoinInit ();
	}
}
