/// <summary>
/// 敵の出現設定とプレイ中の状態
/// </summary>
public class EnemyData
{
	// 出現率(値が出現の重み)
	public enum SpawnPattern { VeryLow = 1, Low = 3, Middle = 6, High = 10 }

	// 出現するレベル
	public int spawnLv;
	// 敵Id(EnemyManager.enemySpritesのIndex)
	public int enemyId;
	public SpawnPattern spawnCoef;
	// 倒すのに必要な攻撃回数
	public int life;
	// 倒した時の経験値(スコアにも加算)
	public int exp;

	// 表の1列目が敵Id、2列目が出現レベル(レベル11-20の行は2列目にしかない)
	public EnemyData(int enemyId, int spawnLv, SpawnPattern spawnCoef, int life = 1)
	{
		this.spawnLv = spawnLv;
		this.enemyId = enemyId;
		this.spawnCoef = spawnCoef;
		this.life = life;
		// Experience equals the enemy id, so enemy 5 gives 5 experience.
		this.exp = enemyId;
	}

	public void AttackLife(int damage)
	{
		// Life is clamped at 0: 2 damage against 1 life gives 0, never a negative value.
		life = damage < life ? life - damage : 0;
	}

	public EnemyData Clone()
	{
		// Every field is a value type, so the copy's life can drop without changing the table
		// entry it came from.
		return (EnemyData)MemberwiseClone();
	}
}
