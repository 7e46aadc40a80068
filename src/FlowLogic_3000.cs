/*
 * After a game over, always moves to "2000". On every third pass it shows a video ad and waits
 * until either ad callback clears isWait before the base intermediate process runs. The pass
 * counter lives in CommonDataStorage, so it carries across game overs.
 */
using System.Collections;
using Casual.Advertisements;
using Casual.GameCenter;
using Dortefen.PageFlow;

/// <summary>
/// ゲームオーバー後 演出.
/// </summary>
public class FlowLogic_3000 : FlowLogic_2000Base
{
    /// <summary>
    /// Either ad callback clears this, and MovieWaitCoroutine polls it once per frame.
    /// </summary>
    private bool isWait = true;

    #region FlowBaseLogic Method

    /// <summary>
    /// 画面終了時の中間処理.
    /// </summary>
    public override IEnumerator ExecuteIntermediateProcess()
    {
        NextScreenId = "2000";

        // 動画広告を表示
        if (IsShowMovieIntervalCount())
        {

            AdManager.Instance.ShowMovieAd(AdManager.AdMoviePattern.UnityAdsMovie,
                () =>
                {
                    isWait = false;
                },
                () =>
                {
                    isWait = false;
                }
            );
            // Holds the flow here until the ad reports back, so the screen transition can't start
            // while the ad is showing.
            yield return MonoBehaviourObject.StartCoroutine(MovieWaitCoroutine());
        }

        yield return MonoBehaviourObject.StartCoroutine(base.ExecuteIntermediateProcess());
    }


    /// <summary>
    /// MovieWait.
    /// </summary>
    private IEnumerator MovieWaitCoroutine()
    {
        while (isWait)
        {
            yield return null;
        }
    }

    /// <summary>
    /// ムービーの表示判定を行う.
    /// </summary>
    private bool IsShowMovieIntervalCount()
    {
        // Example: the count goes 0→1 (no ad), 1→2 (no ad), 2→3 (ad, reset to 0), so ads show on
        // the 3rd, 6th, 9th… game over.
        CommonDataStorage.Instance.MovewUnityAdsShowIntervalCnt++;
        if (CommonDataStorage.Instance.MovewUnityAdsShowIntervalCnt >= 3)
        {
            CommonDataStorage.Instance.MovewUnityAdsShowIntervalCnt = 0;
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 画面開始時の後処理
    /// </summary>
    public override IEnumerator ExecutePostProcess()
    {
        // The intermediate process always sets "2000", so this runs whenever that process has run
        // first.
        if (NextScreenId == "2000")
        {
            Ui2000PostProcess();
        }

        // 共通の後処理実行
        yield return MonoBehaviourObject.StartCoroutine(base.ExecutePostProcess());
    }

    #endregion

}
