//=============================================================
// サウンドのConst
//=============================================================

namespace Dortefen.PageFlow
{
    /// <summary>
    /// buttonPressSEValue is indexed by the enum value, so its order must match ButtonPressSE:
    /// Decide 0, NoSE 1 giving the empty name, Cancel 2.
    /// </summary>
    public class SoundConst {
        /// <summary>ボタン押下音のパターン</summary>
        public enum ButtonPressSE {
            Decide, // 決定
            NoSE,   // 鳴らさない
            Cancel, // 閉じる
        }

        /// <summary>ButtonPressSEごとのSE名</summary>
        public static string[] buttonPressSEValue = { "se_decide", "", "se_cancel" };
    }
}
