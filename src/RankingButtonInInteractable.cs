using UnityEngine;
using Casual.GameCenter;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class RankingButtonInInteractable : MonoBehaviour {

    public Button buttonObj;
    // Use this for initialization
    void Start () {
        // Starts disabled and is enabled once GameCenter reports a connection; it is never
        // disabled again.
        buttonObj.interactable = false;
    }
	
	// Update is called once per frame
	void Update () {
        // 認証が終わったら
	    if (!buttonObj.interactable && GameCenterServiceManager.Instance.IsConnect())
	    {
	        // ボタンを有効化する
	        buttonObj.interactable = true;
	        }
	}
}
