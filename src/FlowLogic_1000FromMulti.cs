/*
 * Chooses the startup destination. It goes straight to "2000" when the opening has already been
 * seen or debug skip is on. Otherwise it goes to "1100" and records the opening as seen.
 * Post-processing runs the main-screen UI setup only when heading to "2000".
 */
using System.Collections;
using Dortefen.PageFlow;
using UnityEngine;

public class FlowLogic_1000FromMulti : FlowLogic_2000Base
{
	#region FlowBaseLogic Method

	/// <summary>
	/// 画面開始時の中間処理
	/// </summary>
	public override IEnumerator ExecuteIntermediateProcess()
	{
		if (SaveDataManager.Instance.LoadViewOpening() || 
			DebugManager.Instance.IsSkipOpening())
		{
			// オープニング演出を表示しない
			NextScreenId = "2000";
		}
		else
		{
			// オープニング演出を表示する
			NextScreenId = "1100";
			// The flag is saved as soon as "1100" is chosen, before the base intermediate process
			// runs.
			SaveDataManager.Instance.SaveViewOpening(true);
		}

		yield return MonoBehaviourObject.StartCoroutine( base.ExecuteIntermediateProcess() );
	}

	/// <summary>
	/// 画面開始時の後処理
	/// </summary>
	public override IEnumerator ExecutePostProcess()
	{
		if (NextScreenId == "2000")
		{
			Ui2000PostProcess();
		}

		// 共通の後処理実行
		yield return MonoBehaviourObject.StartCoroutine( base.ExecutePostProcess() );
	}
	#endregion
}
