//=============================================================
// プレハブの複製
//=============================================================

using UnityEngine;

namespace Dortefen.PageFlow
{
    public static class InstantiateManager {
        /// <summary>prefabを複製してparentの子にする(ローカル座標と名前はプレハブのまま)</summary>
        public static GameObject Instantiate(GameObject parent, GameObject prefab) {
            // Passing the parent's transform keeps the prefab's local position, rotation and scale
            // under the parent.
            GameObject obj = (GameObject)Object.Instantiate(prefab, parent.transform);
            // Renaming drops the (Clone) suffix Unity adds, so the copy can be found by the
            // prefab's name.
            obj.name = prefab.name;
            return obj;
        }
    }
}
