/*
 * Trigger on the acid pool. A "HeroDanger" collider entering or leaving it switches the player's
 * sweat display on or off. The first "HeroBottom" entry ends the game with the Acid state.
 */
using UnityEngine;
using Casual.GameCenter;
using Dortefen.PageFlow;

public class AcidCollision : MonoBehaviour
{
    bool executeFlg = false;

    void OnTriggerEnter(Collider colliderInfo)
    {
        if (colliderInfo.gameObject.tag == "HeroDanger")
        {
            PlayerManager.Instance.VisibleSweet(true);
        }

        // executeFlg blocks repeat GameEnd calls after the first one, while the sweat toggle above
        // still runs on every entry.
        if (this.executeFlg)
        {
            return;
        }
           
        if (colliderInfo.gameObject.tag == "HeroBottom")
        {
            MainGameManager.Instance.GameEnd(MainGameManager.EndState.Acid);
            this.executeFlg = true;
        }
    }

    void OnTriggerExit(Collider colliderInfo)
    {
        if (colliderInfo.gameObject.tag == "HeroDanger")
        {
            PlayerManager.Instance.VisibleSweet(false);
        }
    }
}
