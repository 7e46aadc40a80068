//=============================================================
// ページ遷移のために保持しておきたい変数とか
//=============================================================

using UnityEngine;

namespace Dortefen.PageFlow
{
    /// <summary>
    /// Holds screen ids and a popup prefab name as public fields shared across screens. Instance
    /// only searches the scene and never creates an instance, so it is null when no
    /// PageFlowDataStorage exists.
    /// </summary>
    public class PageFlowDataStorage : MonoBehaviour
    {
        /// <summary>本クラスのシングルトンインスタンス</summary>
        private static PageFlowDataStorage instance;
        /// <summary>PageFlowDataStorageクラスのインスタンス(シングルトン)</summary>
        public static PageFlowDataStorage Instance {
            get{
                // While none is found, the search repeats on every access.
                if (instance == null)
                    instance = (PageFlowDataStorage)FindObjectOfType(typeof(PageFlowDataStorage));

                return instance;
            }
        }

        /// <summary>遷移後の画面Id</summary>
        public string screenId = null;
        /// <summary>遷移前の画面Id</summary>
        public string previousScreenId = null;
        /// <summary>表示するポップアップのプレハブ名</summary>
        public string displayPopupPrefabName = null;
    }
}
