/*
 * When shown, grants a random coin reward, plays a sound, and displays the reward and new total;
 * Close removes the popup and refreshes the result screen's coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewAdReward : SingletonBehaviour<ViewAdReward> {
	public GameObject parentObj;
	public Text nowCoinText;
	public Text getCoinText;

	void Start () {
		Init ();
	}

	public void Init() {
		// The integer Range excludes its maximum, so the reward is 25 to 50.
		int earnCoin = Random.Range (25, 51);
		CoinManager.AddCoin (earnCoin);
		Dortefen.PageFlow.SoundManager.Instance.PlaySE ("se_coin");
		getCoinText.text = earnCoin.ToString ();
		ViewNowCoin ();
	}


	private void ViewNowCoin() {
		int val = CoinManager.LoadCoin ();
		nowCoinText.text = val.ToString ();
	}


	public void Close() {
		SingletonBehaviour<SoundPlayManager>.Instance.PlayPopupClose ();
		Destroy (parentObj);
		SingletonBehaviour<ViewResult>.Instance.CoinInit ();
	}
}
