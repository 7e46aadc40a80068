using UnityEngine;
using Dortefen.PageFlow;

public class CoinCollision : MonoBehaviour
{
    void OnTriggerEnter(Collider colliderInfo)
    {
        if (colliderInfo.gameObject.tag == "HeroAttack" ||
            colliderInfo.gameObject.tag == "HeroBottom")
        {
            Destroy(this.gameObject);
            CoinLabelManager.Instance.AddCoin(1);
            SoundManager.Instance.PlaySE("se_coin");
        }
    }
}
