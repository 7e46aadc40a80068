/*
 * Holds a fixed table of difficulty values per level and pushes the row for a level into the
 * ground and game managers.
 */
using UnityEngine;

public class LvBalanceManager {

	public class LvBalanceData {
		public int lv;
		public float groundDownDistance;
		public float enemySpawnInterval;
		public float enemyDrag;

		public LvBalanceData() {}

		public LvBalanceData(int lv, float groundDownDistance, float enemySpawnInterval, float enemyDrag) {
			this.lv = lv;
			this.groundDownDistance = groundDownDistance;
			this.enemySpawnInterval = enemySpawnInterval;
			this.enemyDrag = enemyDrag;
		}
	}

	/// <summary>
	/// Rows run from level 1 to 19 in order; later rows have larger ground drops per timed step and
	/// smaller enemy spawn intervals, while drag stays 1.
	/// </summary>
	public static LvBalanceData[] lvBalanceTable = { 
		new LvBalanceData(1, 0.0f, 2.8f, 1.0f),
		new LvBalanceData(2, 10.0f, 2.5f, 1.0f),
		new LvBalanceData(3, 12.0f, 2.0f, 1.0f),
		new LvBalanceData(4, 14.0f, 1.7f, 1.0f),
		new LvBalanceData(5, 20.0f, 1.2f, 1.0f),
		new LvBalanceData(6, 23.0f, 1.0f, 1.0f),
		new LvBalanceData(7, 25.0f, 0.9f, 1.0f),
		new LvBalanceData(8, 25.0f, 0.8f, 1.0f),
		new LvBalanceData(9, 26.0f, 0.7f, 1.0f),
		new LvBalanceData(10, 26.0f, 0.67f, 1.0f),
		new LvBalanceData(11, 26.0f, 0.66f, 1.0f),
		new LvBalanceData(12, 27.0f, 0.65f, 1.0f),
		new LvBalanceData(13, 27.0f, 0.65f, 1.0f),
		new LvBalanceData(14, 27.0f, 0.65f, 1.0f),
		new LvBalanceData(15, 28.0f, 0.64f, 1.0f),
		new LvBalanceData(16, 28.0f, 0.64f, 1.0f),
		new LvBalanceData(17, 28.0f, 0.63f, 1.0f),
		new LvBalanceData(18, 29.0f, 0.63f, 1.0f),
		new LvBalanceData(19, 29.0f, 0.62f, 1.0f),
	};

	public static void SetLvBalanceData(int level) {
		LvBalanceData lvData = null;
		// Linear search in which lvData keeps the last row examined, so a level missing from the
		// table, such as 0 or 25, gets the level 19 row.
		foreach( LvBalanceData row in lvBalanceTable) {
			lvData = row;
			if(lvData.lv == level) {
				break;
			}
		}

		// Null only when the table is empty.
		if (lvData != null) {
			SingletonBehaviour<GroundManager>.Instance.groundDownMovePosition = lvData.groundDownDistance;
			MainGameManager.Instance.enemyInterval = lvData.enemySpawnInterval;
			MainGameManager.Instance.enemyDrag = lvData.enemyDrag;
		}

	}
}
