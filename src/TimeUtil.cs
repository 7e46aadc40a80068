/*
 * Converts UTC times to and from the round-trip "o" text form; parsing with RoundtripKind keeps
 * the Utc kind, so a saved time reads back as UTC.
 */
using System;
using System.Globalization;

/// <summary>
/// 時間の取得と保存用の文字列変換(UTC、ラウンドトリップ形式)
/// </summary>
public static class TimeUtil
{
	public static DateTime GetDateTimeNowUtc()
	{
		return DateTime.UtcNow;
	}

	public static string ToDateTimeToString(DateTime dateTime)
	{
		return dateTime.ToString("o", CultureInfo.InvariantCulture);
	}

	public static DateTime ToStringToDateTime(string text)
	{
		// An empty string, the default of the time getters in SaveDataManager, makes Parse throw
		// FormatException.
		return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
	}
}

// GameInitManagerがusingする名前空間
namespace Dortefen.Utility
{
}
