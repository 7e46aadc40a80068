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
        coin = coin <= 9999 ? coin : 9999;
        coinLabel.text = coin.ToString();
    }

    public void AddCoin(int val)
    {
        coin += val;
        coin = coin <= 9999 ? coin : 9999;
        coinLabel.text = coin.ToString();
    }
}
