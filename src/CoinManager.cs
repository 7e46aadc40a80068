/*
 * Wraps the saved coin count, clamping it to 0..9999 when loading and capping it at 9999 when
 * saving. It also checks whether a price exceeds the balance. AddCoin reads, adds and saves
 * straight away.
 */
using UnityEngine;

public static class CoinManager
{
	public const int GachaPrice = 100;
	//最大9999
	public const int MaxCoinValue = 9999;

	public static int LoadCoin()
	{
		int coin = SingletonBehaviour<SaveDataManager>.Instance.LoadCoin();
		coin = coin > 0 ? coin : 0;
		coin = coin <= CoinManager.MaxCoinValue ? coin : CoinManager.MaxCoinValue;
		return coin;
	}

	public static void SaveCoin(int val)
	{
		// Only the upper bound is applied on save. A negative value is stored as given but reads
		// back as 0.
		int value = val <= CoinManager.MaxCoinValue ? val : CoinManager.MaxCoinValue;
		SingletonBehaviour<SaveDataManager>.Instance.SaveCoin(value);
	}

	public static void AddCoin(int val)
	{
		int coinValue = LoadCoin();
		coinValue += val;
		SaveCoin(coinValue);
	}

	public static bool IsShortCoin(int val)
	{
		int coinValue = LoadCoin();
		return val > coinValue;
	}

	//値は必要コイン数
	public enum CoinGetType { Gacha = GachaPrice }

	public static bool IsShortCoin(CoinGetType type)
	{
		return IsShortCoin((int)type);
	}
}
