/*
 * Holds four inspector-set debug switches and exposes each through a getter; IsUseAnalytics is a
 * property, the other three are methods, and every one returns its field unchanged.
 */
using UnityEngine;

/// <summary>
/// デバッグ用の切り替え(すべて初期値オフ)
/// </summary>
public class DebugManager : SingletonBehaviour<DebugManager>
{
	// 公式(キャリア申請)モード: 広告・ゲームセンター・レビュー依頼なし
	public bool isOfficialMode = false;
	// Analyticsを送るか
	public bool isUseAnalytics = false;
	// 未入手キャラも選択できる
	public bool isCharacterFreeMode = false;
	// オープニングを飛ばす
	public bool isSkipOpening = false;

	public bool IsUseAnalytics { get { return isUseAnalytics; } }

	public bool IsOfficialMode() { return isOfficialMode; }

	public bool IsCharacterFreeMode() { return isCharacterFreeMode; }

	public bool IsSkipOpening() { return isSkipOpening; }
}
