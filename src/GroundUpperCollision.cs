/*
 * Tracks whether the hero's bottom collider is in the zone just above the ground: entering turns
 * GroundManager's upper-zone mode on and leaving turns it off.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class GroundUpperCollision : MonoBehaviour
{
    void OnTriggerEnter(Collider colliderInfo)
    {
        if (colliderInfo.gameObject.tag == "HeroBottom")
        {
            GroundManager.Instance.SetGroundUpperZoneMode(true);
        }
    }

    void OnTriggerExit(Collider colliderInfo)
    {
        if (colliderInfo.gameObject.tag == "HeroBottom")
        {
            GroundManager.Instance.SetGroundUpperZoneMode(false);
        }
    }
}
