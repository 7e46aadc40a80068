/*
 * When a coin, dumbbell or enemy enters the acid, spawns a splash at its transform and plays the
 * drop sound only while the game has not ended.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class AcidDropCollision : MonoBehaviour
{
    void OnTriggerEnter(Collider colldierInfo)
    {
        if (colldierInfo.gameObject.tag == "Coin" ||
            colldierInfo.gameObject.tag == "Dumbbell" ||
            colldierInfo.gameObject.tag == "Enemy")
        {
            MainGameManager.Instance.CreateAcidSplash(colldierInfo.gameObject.transform);
            if (!MainGameManager.Instance.IsGameEnd())
            {
                SoundManager.Instance.PlaySE("se_dropdown_acid");
            }
        }
    }

}
