/*
 * When the hero's attack collider enters the dumbbell, makes it solid, triggers the player's press
 * and ends the game with the Dunbbell state, once only.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class DumbbellCollision : MonoBehaviour
{
    bool isEnter = false;

    void OnTriggerEnter(Collider colliderInfo)
    {
        if (isEnter) { return; }

        if (colliderInfo.gameObject.tag == "HeroAttack")
        {
            // Turning off isTrigger makes later contact with the dumbbell a physical collision.
            GetComponent<Collider>().isTrigger = false;
            PlayerManager.Instance.DumbbellPress();
            MainGameManager.Instance.GameEnd(MainGameManager.EndState.Dunbbell);
            isEnter = true;
        }
    }

}
