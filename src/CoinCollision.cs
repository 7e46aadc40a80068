/*
 * Collects the coin once when the hero's attack or bottom collider touches it: destroys it, adds
 * one coin to the label and plays the coin sound.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class CoinCollision : MonoBehaviour
{
    /// <summary>
    /// Destroy takes effect at the end of the frame, so without this flag a second collider in the
    /// same frame would count the coin again.
    /// </summary>
    bool isGot = false;

    void OnTriggerEnter(Collider colliderInfo)
    {
        if (!isGot &&
            (colliderInfo.gameObject.tag == "HeroAttack" ||
            colliderInfo.gameObject.tag == "HeroBottom"))
        {
            isGot = true;
            Destroy(this.gameObject);
            CoinLabelManager.Instance.AddCoin(1);
            SoundManager.Instance.PlaySE("se_coin");
        }
    }
}
