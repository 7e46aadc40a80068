/*
 * Handles an enemy's trigger contacts. A hero attack hit on an object tagged "Enemy" deals 1
 * damage, or int.MaxValue damage on a nice hit close to the attacker's centre. A surviving enemy
 * is pushed back up; one whose life runs out is split through MainGameManager. Touching the ground
 * bounces the enemy with a random sideways push, notifies GroundManager, ends the combo and sets
 * IsEnemyBound.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class EnemyCollision : MonoBehaviour
{
    public ViewEnemyData enemyData;

    bool isEnemyBound = false;
    public bool IsEnemyBound
    {
        get { return isEnemyBound; }
    }

    float enemyBoundsPower = 900f;
    float enemyGroundBoundsPower = 600f;

    /// <summary>
    /// This is the full width of the nice window, so x offsets within ±30 count as nice.
    /// </summary>
    float niceXDistance = 60f;

    void OnTriggerEnter(Collider colliderInfo)
    {
        if (isEnemyBound ||
            MainGameManager.Instance.IsGameEnd() ||
            IsRigidbodyVelocityDown() == false) { return; }

        if (colliderInfo.gameObject.tag == "HeroAttack")
        {
            if (gameObject.tag == "Enemy")
            {
                // The second term is the attacker's own position in its local space, which is its
                // origin. So distanceX is the enemy's x in the attacker's local frame.
                float distanceX = colliderInfo.transform.InverseTransformPoint(transform.position).x - colliderInfo.transform.InverseTransformPoint(colliderInfo.transform.position).x;

                // NICEで倒した
                if (Mathf.Abs(distanceX) <= niceXDistance / 2f)
                {
                    MainGameManager.Instance.CreateNiceObj();
                    EnemyAttack(true);
                }
                else
                {
                    // 普通に倒した
                    EnemyAttack(false);
                }
            }
        }
        else if (colliderInfo.gameObject.tag == "Ground")
        {
            // 地面に接した
            GetComponent<Rigidbody>().AddForce(Vector3.up * enemyGroundBoundsPower, ForceMode.Acceleration);
            // The float literal makes this the float overload of Random.Range, so the sideways
            // push is any value from -100 to 100.
            float x = Random.Range(-100f, 100);
            Vector3 vec = Vector3.zero;
            vec.x = x;
            GetComponent<Rigidbody>().AddForce(vec, ForceMode.Acceleration);
            GroundManager.Instance.EnemyBoundGroundDown();
            // Once this is set, every later trigger on this enemy is ignored by the first check.
            isEnemyBound = true;
            SoundManager.Instance.PlaySE("se_zushin_enemy");
            // 地面に接してコンボ終了
            ComboManager.Instance.EndCombo();
        }
    }

    /// <summary>
    /// 敵を倒した時の処理
    /// </summary>
    void EnemyAttack(bool isNice)
    {
        int damage = 1;
        if (isNice)
        {
            damage = int.MaxValue;
        }

        CharacterAnimatorController.Instance.Attack();
        EnemyData enemyData = this.enemyData.enemyData;
        enemyData.AttackLife(damage);
        // Life left after the damage decides the outcome: a bounce if any remains, a split if
        // none.
        if (enemyData.life > 0)
        {
            // Enemyを上にボーンさせる
            GetComponent<Rigidbody>().AddForce(Vector3.up * enemyBoundsPower, ForceMode.Acceleration);
            SoundManager.Instance.PlaySE("se_attack_bounce");
        }
        else
        {
            // 敵を分割して破壊
            MainGameManager.Instance.EnemyKillSplit(enemyData, gameObject, isNice);
        }
    }

    bool IsRigidbodyVelocityDown()
    {
        return GetComponent<Rigidbody>().velocity.y <= 0;
    }
}
