/*
 * A page-flow button that transitions only on a long press. Start turns on long-press mode after
 * ButtonBase.Start has collected the sibling buttons. The ordinary press action is left empty, so
 * plain clicks do nothing, and the long-press hook calls PageFlowButton's transition code instead.
 */
using UnityEngine;

//=============================================================
// ボタン / ロングプレスを有効にしたページ遷移ボタンコンポーネント
//=============================================================
namespace Dortefen.PageFlow
{
    public class PageFlowLongPressButton : PageFlowButton {

        /// <summary>
        /// 処理開始時
        /// </summary>
        protected override void Start()
        {
            base.Start();

            // ロングプレスを有効に
            this.IsEnabledLongPress = true;
        }

        /// <summary>
        /// クリック時の処理。クリックではロングプレスの処理を動作させないため一切処理を書かない
        /// </summary>
        protected override void OnThisPress() {
 
        }

        /// <summary>
        /// ロングプレスした時の処理呼び出し
        /// </summary>
        protected override void OnThisLongPress()
        {
            base.OnThisLongPress();
             
            // 画面遷移の実処理を動作させる
            base.OnThisPress();
        }
    }
}
