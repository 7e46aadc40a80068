//=============================================================
// ページ遷移のためのConst
//=============================================================

using UnityEngine;

namespace Dortefen.PageFlow
{
    /// <summary>
    /// Each screen path is UIResourcePath plus a fixed suffix, so changing UIResourcePath moves all
    /// four screen folders together. The prefix constants are separate and are not combined with
    /// any path here.
    /// </summary>
    public class PageFlowConst {
        /// <summary>UIプレハブのリソースパス</summary>
        public const string UIResourcePath = "";
        /// <summary>UIスクリーンプレハブのリソースパス</summary>
        public const string UIResourcePathScreen = UIResourcePath + "Screen/";
        /// <summary>UIスクリーントップのプレハブのリソースパス</summary>
        public const string UIResourcePathScreenUI = UIResourcePath + "Screen/UI/";
        /// <summary>メイン少女スクリーンのプレハブのリソースパス</summary>
        public const string UIResourcePathScreenMain = UIResourcePath + "Screen/Main/";
        /// <summary>背景のプレハブのリソースパス</summary>
        public const string UIResourcePathScreenBG = UIResourcePath + "Screen/BG/";
        /// <summary>UIスクリーントップのプレハブのプレフィックス</summary>
        public const string UIPrefabNamePrefixScreenUI = "UI_";
        /// <summary>メイン少女スクリーンのプレハブのプレフィックス</summary>
        public const string UIPrefabNamePrefixScreeMain = "Main_";
        /// <summary>背景のプレハブのプレフィックス</summary>
        public const string UIPrefabNamePrefixScreenBG = "BG_";
    
        /// <summary>画面遷移処理のパターン</summary>
        public enum PageFlowPattern {
            /// <summary>
            /// Declaration order gives Normal 0, ScreenDontDestroy 1 and BackScreenDontDestroy 2.
            /// Unity stores these numbers for the buttons' serialized flowPattern fields, so
            /// reordering changes existing settings.
            /// </summary>
            Normal,         // ノーマル
            ScreenDontDestroy , // BGは削除し、UIは削除しない
            BackScreenDontDestroy // BGは削除し、UIは削除する
        }
         
        /// <summary>フェードのパターン</summary>
        public enum PageFlowFadePattern {
            /// <summary>
            /// Likewise None is 0, MenuFade 1 and AllFade 2; the buttons default their fadePattern
            /// to MenuFade.
            /// </summary>
            None,       // フェード処理しない
            MenuFade,   // ヘッダーとメニューだけフェードさせる。それ以外は一瞬で消す遷移パターン
            AllFade,    // UI・BG全て一度フェードする
        }
    }
}
