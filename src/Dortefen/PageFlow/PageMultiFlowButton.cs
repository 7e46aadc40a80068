//=============================================================
// ボタン / 複数画面遷移ボタンコンポーネント
//=============================================================

using UnityEngine;
      
namespace Dortefen.PageFlow
{
    /// <summary>
    /// ページ遷移用のボタン
    /// </summary>
    public class PageMultiFlowButton : ButtonBase {
        /// <summary>動作するロジック</summary>
        [SerializeField]
        private TextAsset flowLogic;
        /// <summary>遷移処理のパターン</summary>
        [SerializeField]
        private PageFlowConst.PageFlowPattern flowPattern = PageFlowConst.PageFlowPattern.Normal;
        /// <summary>フェード処理のパターン</summary>
        [SerializeField]
        private PageFlowConst.PageFlowFadePattern fadePattern = PageFlowConst.PageFlowFadePattern.MenuFade;

        #region クリック時の実処理
        /// <summary>
        /// クリック時の実処理
        /// </summary>
        protected override void OnThisPress() {
            AbstractFlowLogic logicInstance = null;
            // Without a flowLogic asset, Flow receives a null logic. Otherwise the asset name must
            // resolve through Type.GetType to an AbstractFlowLogic subclass, as in PageFlowButton.
            if(flowLogic != null) {
                // ロジックのアセット名と同名のクラスのインスタンスを作成
                logicInstance = (AbstractFlowLogic)System.Activator.CreateInstance(System.Type.GetType(flowLogic.name));
                // There is no next-screen field here. The logic always gets string.Empty and both
                // visibility flags false, so between uses only the logic class, this button's
                // GameObject and the two patterns can differ.
                if(logicInstance != null) {
                    // 各種パラメータの設定(複数使用なので、画面遷移関係のパラメータは初期化しておく)
                    logicInstance.NextScreenId = string.Empty;
                    logicInstance.IsVisibleCommonHeader = false;
                    logicInstance.IsVisibleCommonMenu   = false;
                    logicInstance.ButtonObject = this.gameObject;
                }
            }

            // 遷移先ロジックインスタンスを引数に、画面遷移を開始
            PageFlowManager.Instance.Flow(logicInstance, fadePattern, flowPattern);
        }
        #endregion
    }
}
