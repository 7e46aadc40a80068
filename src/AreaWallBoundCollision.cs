/*
 * Bounces the hero off the area wall by pushing it against its current velocity, scaled by
 * boundPower.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class AreaWallBoundCollision : MonoBehaviour
{
    float boundPower = 200f;

    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Hero")
        {
            Vector3 velocity = collisionInfo.gameObject.GetComponent<Rigidbody>().velocity;
            // Example: a velocity of (3,0,0) gives a force of (-600,0,0). Acceleration mode
            // ignores the hero's mass.
            collisionInfo.gameObject.GetComponent<Rigidbody>().AddForce(velocity * -1 * boundPower, ForceMode.Acceleration);
            SoundManager.Instance.PlaySE("se_bound");
        }
    }
}
