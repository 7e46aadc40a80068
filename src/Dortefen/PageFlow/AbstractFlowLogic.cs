//=============================================================
// 遷移処理のロジックのベースクラス
//=============================================================
 
using UnityEngine;
using System.Collections;

namespace Dortefen.PageFlow
{
    /// <summary>
    /// Holds one screen transition's settings and its three coroutine steps. PageFlowButton and
    /// PageMultiFlowButton create a subclass from a type name and fill NextScreenId, ButtonObject
    /// and the header and menu flags. They then hand the instance, with fade and flow patterns, to
    /// PageFlowManager.Flow, which runs the steps. A subclass must have a public parameterless
    /// constructor, because Activator.CreateInstance builds it.
    /// </summary>
    public abstract class AbstractFlowLogic {
        /// <summary>処理を動作させたいScreenBehaviorを継承する子クラスのMonoBehaviourクラス</summary>
        [SerializeField]
        private MonoBehaviour monoBehaviourObject = null;
        /// <summary>遷移先の画面Id</summary>
        [SerializeField]
        private string nextScreenId = null;
        /// <summary>処理を動作させたいScreenBehaviorを継承する子クラスのMonoBehaviourクラス</summary>
        public MonoBehaviour MonoBehaviourObject {
            // Neither button type assigns this, so it keeps its default null unless something else
            // sets it.
            get { return monoBehaviourObject; }
            set { monoBehaviourObject = value; }
        }

        /// <summary>遷移を開始したボタンのGameObject</summary>
        [SerializeField]
        private GameObject buttonObject = null;
        /// <summary>遷移を開始したボタンのGameObject</summary>
        public GameObject ButtonObject {
            // Both button types set this to the pressing button's GameObject before Flow is
            // called.
            get { return buttonObject; }
            set { buttonObject = value; }
        }

        /// <summary>遷移前処理のIEnumerator宣言メソッド</summary>
        public abstract IEnumerator ExecutePreProcess();
        /// <summary>遷移中処理のIEnumerator宣言メソッド</summary>
        public abstract IEnumerator ExecuteIntermediateProcess();
        /// <summary>遷移後処理のIEnumerator宣言メソッド</summary>
        public abstract IEnumerator ExecutePostProcess();

        /// <summary>ロジック内にて遷移前処理が終わるまで、遷移中処理に動かないように待つフラグ</summary>
        [SerializeField]
        protected bool isPreProcessWait = false;
        /// <summary>ロジック内にて遷移前/中処理が終わるまで、遷移後処理に動かないように待つフラグ</summary>
        [SerializeField]
        protected bool isIntermediateProcessWait = false;
        /// <summary>ロジック内にて遷移後処理が終わるまで、処理が正常終了と判断しないフラグ</summary>
        [SerializeField]
        protected bool isPostProcessWait = false;

        /// <summary>遷移先の画面Id</summary>
        public string NextScreenId {
            // PageFlowButton copies its nextSceenId here, while PageMultiFlowButton always sets
            // string.Empty.
            get { return nextScreenId; }
            set { nextScreenId = value; }
        }
        /// <summary>ロジック内にて遷移前処理が終わるまで、遷移中処理に動かないように待つフラグ</summary>
        public bool IsPreProcessWait {
            // All three wait flags default to false, and subclasses can also change the protected
            // fields directly.
            get { return isPreProcessWait; }
            set { isPreProcessWait = value; }
        }
        /// <summary>ロジック内にて遷移前/中処理が終わるまで、遷移後処理に動かないように待つフラグ</summary>
        public bool IsIntermediateProcessWait {
            get { return isIntermediateProcessWait; }
            set { isIntermediateProcessWait = value; }
        }
        /// <summary>ロジック内にて遷移後処理が終わるまで、処理が正常終了と判断しないフラグ</summary>
        public bool IsPostProcessWait {
            get { return isPostProcessWait; }
            set { isPostProcessWait = value; }
        }

        /// <summary>遷移先の画面に共通で存在するHeaderを表示するかどうか</summary>
        [SerializeField]
        protected bool isVisibleCommonHeader = true;
        /// <summary>遷移先の画面に共通で存在するMenuを表示するかどうか</summary>
        [SerializeField]
        protected bool isVisibleCommonMenu = true;

        /// <summary>遷移先の画面に共通で存在するHeaderを表示するかどうか</summary>
        public bool IsVisibleCommonHeader {
            // Both flags default to true. PageFlowButton copies its own flags here, while
            // PageMultiFlowButton always sets both flags to false.
            get { return isVisibleCommonHeader; }
            set { isVisibleCommonHeader = value; }
        }
        /// <summary>遷移先の画面に共通で存在するMenuを表示するかどうか</summary>
        public bool IsVisibleCommonMenu {
            get { return isVisibleCommonMenu; }
            set { isVisibleCommonMenu = value; }
        }
    }
}
