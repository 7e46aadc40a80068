/*
 * Attaches one EnemyData value to a game object through the Inspector.
 */
using UnityEngine;

public class ViewEnemyData : MonoBehaviour {

	public EnemyData enemyData;

}
