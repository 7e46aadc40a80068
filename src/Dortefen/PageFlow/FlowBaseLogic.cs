//=============================================================
// 遷移処理の共通ロジック: 遷移先の画面(UI/BG/Main)を作成する
//=============================================================

using UnityEngine;
using System.Collections;

namespace Dortefen.PageFlow
{
    /// <summary>
    /// Flow logic that does work only in the intermediate step, which PageFlowManager runs after
    /// the old screens are destroyed.
    /// </summary>
    public class FlowBaseLogic : AbstractFlowLogic {
        /// <summary>遷移前処理</summary>
        public override IEnumerator ExecutePreProcess() {
            yield break;
        }

        /// <summary>遷移中処理: NextScreenIdの画面のプレハブのうち、あるものを作成</summary>
        public override IEnumerator ExecuteIntermediateProcess() {
            // Each layer's path is its folder, its prefix and NextScreenId joined; a layer with no
            // prefab is skipped, so a screen can have any subset of UI, BG and Main.
            CreateScreen(GameObjectManager.GetUiScreenParentObj(), PageFlowConst.UIResourcePathScreenUI + PageFlowConst.UIPrefabNamePrefixScreenUI);
            CreateScreen(GameObjectManager.GetBgScreenParentObj(), PageFlowConst.UIResourcePathScreenBG + PageFlowConst.UIPrefabNamePrefixScreenBG);
            CreateScreen(GameObjectManager.GetMainScreenParentObj(), PageFlowConst.UIResourcePathScreenMain + PageFlowConst.UIPrefabNamePrefixScreeMain);
            yield break;
        }

        /// <summary>遷移後処理</summary>
        public override IEnumerator ExecutePostProcess() {
            yield break;
        }

        private void CreateScreen(GameObject parent, string pathPrefix) {
            // The as cast gives null both when no resource exists and when the resource is not a
            // GameObject; in either case nothing is created.
            GameObject prefab = Resources.Load(pathPrefix + NextScreenId) as GameObject;
            if (prefab != null) {
                InstantiateManager.Instantiate(parent, prefab);
            }
        }
    }
}
