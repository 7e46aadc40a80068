//=============================================================
// ボタン / ページ遷移ボタンコンポーネント
//=============================================================
 
using UnityEngine;
  
namespace Dortefen.PageFlow
{
    /// <summary>
    /// ページ遷移用のボタン
    /// </summary>
    public class PageFlowButton : ButtonBase {
        /// <summary>遷移先の画面のScreenId</summary>
        [SerializeField]
        protected string nextSceenId;
        /// <summary>動作するロジック</summary>
        [SerializeField]
        private TextAsset flowLogic;
        /// <summary>遷移処理のパターン</summary>
        [SerializeField]
        private PageFlowConst.PageFlowPattern flowPattern = PageFlowConst.PageFlowPattern.Normal;
        /// <summary>フェード処理のパターン</summary>
        [SerializeField]
        private PageFlowConst.PageFlowFadePattern fadePattern = PageFlowConst.PageFlowFadePattern.MenuFade;
        /// <summary>遷移先の画面で共通ヘッダーを表示するかどうか</summary>
        [SerializeField]
        private bool isVisibleCommonHeader = true;
        /// <summary>遷移先の画面で共通メニューを表示するかどうか</summary>
        [SerializeField]
        private bool isVisibleCommonMenu = true;

        #region クリック時の実処理
        /// <summary>
        /// クリック時の実処理
        /// </summary>
        protected override void OnThisPress() {
            AbstractFlowLogic logicInstance = null;
            // Without a flowLogic asset, Flow is still called, but with a null logic.
            if(flowLogic != null) {
                // ロジックのアセット名と同名のクラスのインスタンスを作成
                logicInstance = (AbstractFlowLogic)System.Activator.CreateInstance(System.Type.GetType(flowLogic.name));
                // The TextAsset's name must be a type name that Type.GetType can resolve, such as
                // a namespace-qualified AbstractFlowLogic subclass. An unresolved name gives null,
                // which Activator.CreateInstance rejects by throwing.
                if(logicInstance != null) {
                    // 各種パラメータの設定
                    logicInstance.NextScreenId = this.nextSceenId;
                    logicInstance.IsVisibleCommonHeader = this.isVisibleCommonHeader;
                    logicInstance.IsVisibleCommonMenu   = this.isVisibleCommonMenu;
                    logicInstance.ButtonObject = this.gameObject;
                }
            }

            // 遷移先ロジックインスタンスと遷移/フェードパターンを引数に、画面遷移を開始
            PageFlowManager.Instance.Flow(logicInstance, fadePattern, flowPattern);
        }
        #endregion
    }
}
