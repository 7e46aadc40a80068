//=============================================================
// 画面遷移の実行
//=============================================================

using UnityEngine;
using System.Collections;

namespace Dortefen.PageFlow
{
    /// <summary>
    /// Runs each transition as a coroutine on this component: pre step, removal of old screens,
    /// intermediate step, screen id update, post step.
    /// </summary>
    public class PageFlowManager : MonoBehaviour
    {
        /// <summary>本クラスのシングルトンインスタンス</summary>
        private static PageFlowManager instance;
        /// <summary>PageFlowManagerクラスのインスタンス(シングルトン)</summary>
        public static PageFlowManager Instance {
            get{
                // Searches the scene once and caches the result; the search runs again only after
                // the cached object is destroyed, and it gives null when no active one exists.
                if (instance == null)
                    instance = (PageFlowManager)FindObjectOfType(typeof(PageFlowManager));

                return instance;
            }
        }

        /// <summary>
        /// ロジックの遷移前処理、旧画面の削除、遷移中処理、遷移後処理を順に動かす
        /// </summary>
        public void Flow(AbstractFlowLogic logic, PageFlowConst.PageFlowFadePattern fadePattern, PageFlowConst.PageFlowPattern flowPattern)
        {
            // A null logic starts nothing.
            if (logic == null) return;
            // The logic gets this component as its MonoBehaviourObject before any of its steps
            // run.
            logic.MonoBehaviourObject = this;
            StartCoroutine(FlowCoroutine(logic, flowPattern));
        }

        private IEnumerator FlowCoroutine(AbstractFlowLogic logic, PageFlowConst.PageFlowPattern flowPattern)
        {
            yield return StartCoroutine(logic.ExecutePreProcess());

            // 旧画面の削除 (Normal: UI/BG/Main, ScreenDontDestroy: BGのみ, BackScreenDontDestroy: BGとUI)
            DestroyChildren(GameObjectManager.GetBgScreenParentObj());
            if (flowPattern != PageFlowConst.PageFlowPattern.ScreenDontDestroy) {
                DestroyChildren(GameObjectManager.GetUiScreenParentObj());
            }
            if (flowPattern == PageFlowConst.PageFlowPattern.Normal) {
                DestroyChildren(GameObjectManager.GetMainScreenParentObj());
            }

            // Destroy takes effect at the end of the frame, so the old children still exist while
            // this step builds the new screens.
            yield return StartCoroutine(logic.ExecuteIntermediateProcess());

            // The ids change only after the new screens are built, so the intermediate step still
            // sees the old screenId, and previousScreenId then holds the screen that was left.
            PageFlowDataStorage.Instance.previousScreenId = PageFlowDataStorage.Instance.screenId;
            PageFlowDataStorage.Instance.screenId = logic.NextScreenId;

            yield return StartCoroutine(logic.ExecutePostProcess());
        }

        private void DestroyChildren(GameObject parent)
        {
            // Calling Destroy while iterating the children works because the objects are not
            // detached until later in the frame.
            foreach (Transform child in parent.transform) {
                Destroy(child.gameObject);
            }
        }
    }
}
