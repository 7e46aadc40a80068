/*
 * Holds the run's coin count, capped at CoinManager.MaxCoinValue, and mirrors it in the label.
 * Init sets the starting value and AddCoin adds to it.
 */
using UnityEngine;
using Dortefen.PageFlow;
using UnityEngine.UI;

public class CoinLabelManager : SingletonBehaviour<CoinLabelManager>
{
    public Text coinLabel;
    public int coin { get; private set; }

    public void Init(int val)
    {
        coin = val;
        coin = coin <= CoinManager.MaxCoinValue ? coin : CoinManager.MaxCoinValue;
        coinLabel.text = coin.ToString();
    }

    public void AddCoin(int val)
    {
        coin += val;
        // The cap is applied after adding, so an add that overshoots clamps the total instead of
        // being rejected.
        coin = coin <= CoinManager.MaxCoinValue ? coin : CoinManager.MaxCoinValue;
        coinLabel.text = coin.ToString();
    }
}
