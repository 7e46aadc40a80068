/*
 * Destroys any object whose collider enters this trigger, whatever its tag.
 */
using UnityEngine;
using Casual.GameCenter;
using Dortefen.PageFlow;

public class OutsideCollision : MonoBehaviour
{
    bool executeFlg = false;

    void OnTriggerEnter(Collider colliderInfo)
    {
        Destroy(colliderInfo.gameObject);
    }
}
