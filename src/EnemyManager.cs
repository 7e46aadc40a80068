/*
 * Spawns enemy UI objects by a weighted random pick from a static EnemyData table filtered by
 * level. The rows for the requested level are collected and their spawnCoef values summed once,
 * then cached until a different level is asked for. Each call draws a value below that sum and
 * walks the cumulative weights to choose a row. It then instantiates the base prefab under the
 * given parent and sets the sprite, enemy data and rigidbody drag on the new object.
 */
using UnityEngine;
using System.Collections.Generic;
using Dortefen;
using Dortefen.PageFlow;
using Dortefen.Localize;
using System;

public class EnemyManager : SingletonBehaviour<EnemyManager>
{
	/// <summary>
	/// This prefab is instantiated for every enemy. It needs Image, ViewEnemyData and Rigidbody
	/// components, since each GetComponent result is used without a null check.
	/// </summary>
	public GameObject enemyBaseObj;

	/// <summary>
	/// 敵画像.設定箇所はenemyIdと同じIndexにすること
	/// </summary>
	[SerializeField,Tooltip("敵画像.設定箇所はenemyIdと同じIndexにすること")]
	public Sprite[] enemySprites;

	//enemySpawnTable
	public static EnemyData[] enemySpawnTable =
	{
		//通常モード出現敵設定
		new EnemyData(1, 1, EnemyData.SpawnPattern.High), //1-1
		new EnemyData(1, 2, EnemyData.SpawnPattern.Middle), //2-1
		new EnemyData(1, 3, EnemyData.SpawnPattern.High), //3-1
		new EnemyData(2, 2, EnemyData.SpawnPattern.Low, 2), //2-2
		new EnemyData(2, 3, EnemyData.SpawnPattern.Middle), //3-2
		new EnemyData(2, 4, EnemyData.SpawnPattern.High), //4-2
		new EnemyData(3, 3, EnemyData.SpawnPattern.Low, 2), //3-3
		new EnemyData(3, 4, EnemyData.SpawnPattern.Middle), //4-3
		new EnemyData(3, 5, EnemyData.SpawnPattern.High), //5-3
		new EnemyData(4, 4, EnemyData.SpawnPattern.Low, 2), //4-4
		new EnemyData(4, 5, EnemyData.SpawnPattern.Middle), //5-4
		new EnemyData(4, 6, EnemyData.SpawnPattern.High), //6-4
		new EnemyData(5, 5, EnemyData.SpawnPattern.Low, 2), //5-5
		new EnemyData(5, 6, EnemyData.SpawnPattern.Middle), //6-5
		new EnemyData(5, 7, EnemyData.SpawnPattern.High), //7-5
		new EnemyData(6, 6, EnemyData.SpawnPattern.Low, 2), //6-6
		new EnemyData(6, 7, EnemyData.SpawnPattern.Middle), //7-6
		new EnemyData(6, 8, EnemyData.SpawnPattern.High), //8-6
		new EnemyData(7, 7, EnemyData.SpawnPattern.Low, 2), //7-7
		new EnemyData(7, 8, EnemyData.SpawnPattern.Middle), //8-7
		new EnemyData(7, 9, EnemyData.SpawnPattern.High), //9-7
		new EnemyData(8, 8, EnemyData.SpawnPattern.Low, 2), //8-8
		new EnemyData(8, 9, EnemyData.SpawnPattern.Middle, 2), //9-8
		new EnemyData(8, 10, EnemyData.SpawnPattern.Middle), //10-8
		new EnemyData(8, 11, EnemyData.SpawnPattern.High), //11-8
		new EnemyData(8, 12, EnemyData.SpawnPattern.High), //12-8
		new EnemyData(8, 13, EnemyData.SpawnPattern.High), //13-8
		new EnemyData(8, 14, EnemyData.SpawnPattern.High), //14-8
		new EnemyData(8, 15, EnemyData.SpawnPattern.High), //15-8
		new EnemyData(8, 16, EnemyData.SpawnPattern.High), //16-8
		new EnemyData(8, 17, EnemyData.SpawnPattern.High), //17-8
		new EnemyData(8, 18, EnemyData.SpawnPattern.High), //18-8
		new EnemyData(8, 19, EnemyData.SpawnPattern.High), //19-8
		new EnemyData(8, 20, EnemyData.SpawnPattern.High), //20-8
		new EnemyData(9, 9, EnemyData.SpawnPattern.VeryLow, 3), //9-9
		new EnemyData(9, 10, EnemyData.SpawnPattern.Low, 2), //10-9
		new EnemyData(9, 11, EnemyData.SpawnPattern.Low, 2), //11-9
		new EnemyData(9, 12, EnemyData.SpawnPattern.Low, 2), //12-9
		new EnemyData(9, 13, EnemyData.SpawnPattern.Low, 2), //13-9
		new EnemyData(9, 14, EnemyData.SpawnPattern.Low, 2), //14-9
		new EnemyData(9, 15, EnemyData.SpawnPattern.Low, 2), //15-9
		new EnemyData(9, 16, EnemyData.SpawnPattern.Low, 2), //16-9
		new EnemyData(9, 17, EnemyData.SpawnPattern.Low, 2), //17-9
		new EnemyData(9, 18, EnemyData.SpawnPattern.Low, 2), //18-9
		new EnemyData(9, 19, EnemyData.SpawnPattern.Low, 2), //19-9
		new EnemyData(9, 20, EnemyData.SpawnPattern.Low, 2), //20-9
		new EnemyData(10, 10, EnemyData.SpawnPattern.VeryLow, 3), //10-10
		new EnemyData(10, 11, EnemyData.SpawnPattern.VeryLow, 3), //11-10
		new EnemyData(10, 12, EnemyData.SpawnPattern.VeryLow, 3), //12-10
		new EnemyData(10, 13, EnemyData.SpawnPattern.VeryLow, 3), //13-10
		new EnemyData(10, 14, EnemyData.SpawnPattern.VeryLow, 3), //14-10
		new EnemyData(10, 15, EnemyData.SpawnPattern.VeryLow, 3), //15-10
		new EnemyData(10, 16, EnemyData.SpawnPattern.VeryLow, 3), //16-10
		new EnemyData(10, 17, EnemyData.SpawnPattern.VeryLow, 3), //17-10
		new EnemyData(10, 18, EnemyData.SpawnPattern.VeryLow, 3), //18-10
		new EnemyData(10, 19, EnemyData.SpawnPattern.VeryLow, 3), //19-10
		new EnemyData(10, 20, EnemyData.SpawnPattern.VeryLow, 3), //20-10
	};

	//前回の敵をレベルを取得
	private int nowLevel = Int32.MinValue;
	/// <summary>
	/// This is the cached weight sum for nowLevel. nowLevel starts at Int32.MinValue, so the first
	/// call always builds the cache.
	/// </summary>
	private int nowLevelSpawnCoef = 0;
	private List<EnemyData> spawnEnemyNowLvDatas = new List<EnemyData>();

	public GameObject CreateEnemyObj(int level,GameObject enemyParentObj,float drag)
	{
		// The list and sum are rebuilt only when the level changes; repeated calls for the same
		// level reuse them.
		if(level != nowLevel){
			nowLevel = level;
			spawnEnemyNowLvDatas = new List<EnemyData>();
			// Both the list and the sum are reset before refilling, so rows from the previous
			// level never leak in.
			nowLevelSpawnCoef = 0;
			//対象レベルのすべての敵を抽出する
			foreach (EnemyData data in enemySpawnTable) {
				if(data.spawnLv == level){
					spawnEnemyNowLvDatas.Add(data);
					//敵出現率を算出
					nowLevelSpawnCoef += (int)data.spawnCoef;
				}
			}
		}

		//敵いなかったら何もしない
		if(spawnEnemyNowLvDatas.Count == 0){
			// A level with no rows in the table produces no enemy.
			return null;
		}

		//どの敵を出すか
		int getSpawnCoef = UnityEngine.Random.Range(0, nowLevelSpawnCoef);
		// Random.Range(int,int) excludes its max, so the draw is 0..sum-1. For example, with
		// weights 5, 3, 2 (sum 10), a draw of 6 skips the first row (6 < 5 fails) and picks the
		// second (6 < 8).
		int currentSpawnCoef = 0;
		EnemyData spawnData = null;
		foreach (EnemyData data in spawnEnemyNowLvDatas) {
			currentSpawnCoef += (int)data.spawnCoef;
			if(getSpawnCoef < currentSpawnCoef){
				spawnData = data;
				break;
			}
		}

		//該当対象がなければ終了
		if(spawnData == null){
			// This is reached when the level's weights sum to 0. Range(0,0) returns 0, and 0 < 0
			// never holds.
			return null;
		}

		
		GameObject enemyObject = InstantiateManager.Instantiate(enemyParentObj, enemyBaseObj);
		// enemyId is used directly as an index, so enemySprites must be ordered by enemy id.
		Sprite enemySprite = enemySprites[spawnData.enemyId];
		enemyObject.GetComponent<UnityEngine.UI.Image>().sprite = enemySprite;
		enemyObject.GetComponent<ViewEnemyData>().enemyData = spawnData.Clone();
		// Drag comes from the caller, so each spawn can move differently.
		enemyObject.GetComponent<Rigidbody>().drag = drag;

		return enemyObject;
	}
}
