/*
 * Drives the player's animator from the player's horizontal speed each frame and exposes triggers
 * for attack and skill. Update passes the unclamped scaled speed as the "Speed" parameter but
 * clamps the animator's playback speed. LoadSprite fills three walk and three attack UI images
 * from prefabs under Character/<name>/.
 */
using UnityEngine;
using Dortefen.PageFlow;
using UnityEngine.UI;

public class CharacterAnimatorController : SingletonBehaviour<CharacterAnimatorController>
{
    public Animator playerAnimator;

    public Image[] walkImages = new Image[3];
    public Image[] attackImages = new Image[3];

    /// <summary>
    /// These bounds limit only the playback speed, not the "Speed" parameter.
    /// </summary>
    float maxSpeed = 5;
    float minSpeed = 1;

    void Update()
    {
        // Example: a velocity.x of -9 gives 3, so the parameter and the playback speed are both 3.
        // A velocity of 0.6 gives 0.2 for the parameter, but playback is clamped up to 1.
        float speed = System.Math.Abs(PlayerManager.Instance.playerObj.GetComponent<Rigidbody>().velocity.x);
        speed /= 3;
        playerAnimator.SetFloat("Speed", speed);
        speed = System.Math.Min(speed, maxSpeed);
        speed = System.Math.Max(speed, minSpeed);

        playerAnimator.speed = speed;
    }

    public void LoadSprite(string characterName)
    {
        // Each sprite comes from the SpriteRenderer on the loaded prefab. walk1..3 and attack1..3
        // map to indices 0..2.
        walkImages[0].sprite = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObjDontCache("Character/" + characterName + "/walk1", true).GetComponent<SpriteRenderer>().sprite;
        walkImages[1].sprite = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObjDontCache("Character/" + characterName + "/walk2", true).GetComponent<SpriteRenderer>().sprite;
        walkImages[2].sprite = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObjDontCache("Character/" + characterName + "/walk3", true).GetComponent<SpriteRenderer>().sprite;

        attackImages[0].sprite = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObjDontCache("Character/" + characterName + "/attack1", true).GetComponent<SpriteRenderer>().sprite;
        attackImages[1].sprite = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObjDontCache("Character/" + characterName + "/attack2", true).GetComponent<SpriteRenderer>().sprite;
        attackImages[2].sprite = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObjDontCache("Character/" + characterName + "/attack3", true).GetComponent<SpriteRenderer>().sprite;
    }

    public void Attack()
    {
        playerAnimator.SetTrigger("Attack");
    }

    public void Skill()
    {
        // Skill fires the Attack trigger as well as Skill.
        playerAnimator.SetTrigger("Attack");
        playerAnimator.SetTrigger("Skill");
    }

}
