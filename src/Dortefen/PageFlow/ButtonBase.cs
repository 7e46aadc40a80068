//=============================================================
// ボタン / ボタンベースコンポーネント
//=============================================================
 
using UnityEngine;
  
namespace Dortefen.PageFlow
{
    /// <summary>
    /// ボタンのベースクラス
    /// </summary>
    public abstract class ButtonBase : MonoBehaviour
    {
        /// <summary>ボタンを押した時の効果音パターン</summary>
        [SerializeField]
        private SoundConst.ButtonPressSE buttonPressSE = SoundConst.ButtonPressSE.Decide;
     
        /// <summary>押せる状態かどうか</summary>
        private bool isEnabledPress = true;
        /// <summary>押せる状態かどうか</summary>
        public bool IsEnabledPress {
            // Set to false on every ButtonBase of the object when a long press fires, and back to
            // true on the next press-down of a long-press button. OnClick checks it only when long
            // press is off.
            get { return isEnabledPress; }
            set { isEnabledPress = value; }
        }
     
        /// <summary>1度目のボタン押下で有効にして、2度目の押下で無効にするかどうか</summary>
        protected bool isEnabledOnePress = false;
        /// <summary>指定した一度目の押下で有効にして、2度目の押下で無効にするかどうか判定用</summary>
        private bool isValidPress = true;

        /// <summary>タップされたオブジェクト名</summary>
        private string tapObjectName;

        /// <summary>ロングプレスかどうか</summary>
        private bool isEnabledLongPress = false;
        /// <summary>ロングプレスかどうか</summary>
        public bool IsEnabledLongPress {
            // PageFlowLongPressButton turns this on in Start. When it is on, OnClick ignores
            // isEnabledPress and uses isLongPress instead, and Update watches the press timer.
            get { return isEnabledLongPress; }
            set { isEnabledLongPress = value; }
        }

        /// <summary>ロングプレスにする時間</summary>
        private const float LongPressDuration = 0.5f;
        /// <summary>最後にボタンを押した時間を保持</summary>
        private float longPressLastTime = 0f;
        /// <summary>ロングプレスかどうか</summary>
        private bool isLongPress = false;
        /// <summary>同じオブジェクトにあるButtonBaseコンポーネントを格納</summary>
        private ButtonBase[] buttonBaseComponents;

        /// <summary>
        /// 初回起動時の処理
        /// </summary>
        protected virtual void Start()
        {
            // 同じオブジェクトにあるButtonBaseコンポーネントをすべて取得し、格納
            buttonBaseComponents = GetComponents<ButtonBase>();
        }

        /// <summary>
        /// 押し始めと離した時に呼ばれる。(触った瞬間)
        /// </summary>
        /// <param name="isDown"></param>
        public void OnPress(bool isDown)
        {
            // A press-down matters only for long-press buttons: it starts the timer and re-enables
            // every ButtonBase on the object, undoing the lock left by the previous long press.
            // Relies on Start having filled buttonBaseComponents. Releasing ends any pending long
            // press.
            if(isDown) {
                if(isEnabledLongPress) {
                    isLongPress = true;
                    longPressLastTime = Time.realtimeSinceStartup;

                    // 同じオブジェクトにあるボタンをすべて押せる状態にする
                    foreach(ButtonBase button in buttonBaseComponents) {
                        button.IsEnabledPress = true;
                    }
                }
            } else {
                isLongPress = false;
            }
        }

        /// <summary>
        /// クリックした時の処理(放した瞬間)
        /// </summary>
        private void OnClick()
        {
            // For a long-press button the press action runs only if isLongPress is still set. That
            // means the long press has not fired yet and OnPress(false) has not cleared the flag.
            // Either way the flag is reset afterwards.
            if(isEnabledLongPress) {
                if(isLongPress) {
                    PlayButtonSE();
                    OnPressProcess();
                }
                isLongPress = false;
            } else {
                // 押せる状態なら処理
                if(isEnabledPress) {
                    PlayButtonSE();
                    OnPressProcess();
                }
            }       
        }

        /// <summary>
        /// 毎フレーム呼ばれる
        /// </summary>
        protected virtual void Update()
        {
            // ロングプレスかつボタンが押されている状態かつ押され始めてからLongPressDuration以上経ったら
            if(isEnabledLongPress && isLongPress && (Time.realtimeSinceStartup - longPressLastTime > LongPressDuration)) {
                // Example: pressed at realtime 10.0, the long press fires on the first frame after
                // 10.5. realtimeSinceStartup ignores Time.timeScale, so pausing with timeScale 0
                // does not stop it.
                OnThisLongPress();
                isLongPress = false;

                // 同じオブジェクトにあるボタンをすべて無効にして、同時押しに対応しないように
                foreach(ButtonBase button in buttonBaseComponents) {
                    // This makes a later click on a sibling without long press do nothing until a
                    // long-press button's next press-down enables it again.
                    button.IsEnabledPress = false;
                }
            }
        }

        /// <summary>
        /// クリック時の実処理。1度目の押下で有効にして2度目では起動しないとかの制御はこのメソッドでやるようにBaseClassで対応する
        /// ルールは統一しましょう
        /// </summary>
        private void OnPressProcess()
        {
            // This class never sets isValidPress back to true, so with isEnabledOnePress the press
            // action runs at most once per component.
            if(isEnabledOnePress) {
                if(isValidPress) {
                    // 1回目の入力で無効にして、2度目では動作しないようにする
                    isValidPress = false;
                    OnThisPress();
                }
            } else {
                // 常に動作するように
                OnThisPress();
            }
        }

        /// <summary>
        /// クリック時に動作させるメソッド
        /// </summary>
        protected abstract void OnThisPress();
        /// <summary>
        /// ロングプレスで動作させる時のメソッド
        /// </summary>
        protected virtual void OnThisLongPress()
        {
        }
        /// <summary>
        /// ボタンの押下音を鳴らす
        /// </summary>
        private void PlayButtonSE()
        {
            PlayButtonSE(buttonPressSE);  // ボタン押下音を鳴らす
        }

        protected void PlayButtonSE(SoundConst.ButtonPressSE se)
        {
            // NoSE skips playback; any other value indexes SoundConst.buttonPressSEValue by its
            // enum number.
            if(se != SoundConst.ButtonPressSE.NoSE) {
                SoundManager.Instance.PlaySE(SoundConst.buttonPressSEValue[(int)se]);  // ボタン押下音を鳴らす
            }
        }

        /// <summary>
        /// ボタンを押した時にシステム側から情報を取得するときに使用
        /// </summary>
        public void CallOnClick()
        {
            // Public entry for outside callers, because OnClick itself is private.
            OnClick();
        }
    }
}
