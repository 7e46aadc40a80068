/*
 * Main-screen flow: runs the shared main-UI setup from FlowLogic_2000Base, then the base class's
 * common post-processing.
 */
using System.Collections;
using UnityEngine;
using Dortefen.PageFlow;
using Casual.Advertisements;
using Casual.GameCenter;


/// <summary>
/// 「2000」画面クラス
/// </summary>
public class FlowLogic_2000 : FlowLogic_2000Base
{
	#region FlowBaseLogic Method

	/// <summary>
	/// 画面開始時の後処理
	/// </summary>
	public override IEnumerator ExecutePostProcess()
	{
		base.Ui2000PostProcess();

		// 共通の後処理実行
		yield return MonoBehaviourObject.StartCoroutine( base.ExecutePostProcess() );
	}

	#endregion
	
}
