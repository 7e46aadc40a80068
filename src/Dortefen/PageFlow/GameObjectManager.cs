//=============================================================
// GameObjectを簡単に取得するためのスクリプト
//=============================================================
 
using UnityEngine;

namespace Dortefen.PageFlow
{
    /// <summary>
    /// Static lookup helpers for the fixed-name scene objects used by page flow: cameras, fade
    /// objects, anchors, screen parents, and the shared header and menu. Every getter follows one
    /// pattern: it caches the first result of a name search in a private static field and reuses it
    /// on later calls. The cached fields are therefore shared by all callers and outlive scene
    /// loads.
    /// </summary>
    public static class GameObjectManager {
    /// <summary>3DのMainカメラ</summary>
    private static GameObject mainCamera;
    /// <summary>BackGroundの2Dのカメラ</summary>
    private static GameObject uiBgCamera;
    /// <summary>Root (UI/BGの親)の2Dのカメラ</summary>
    private static GameObject uiRootCamera;
    /// <summary>演出用に使用する3Dカメラ</summary>
    private static GameObject effectCamera;
    /// <summary>入力を受け付けない2Dカメラ</summary>
    private static GameObject uiInputFilterObj;
    /// <summary>遷移で全体フェードさせるとき用オブジェクト: 3D描写</summary>
    private static GameObject fadeFrontObj;
    /// <summary>遷移で全体フェードさせるとき用オブジェクト: 2D描写</summary>
    private static GameObject fadeBackObj;
    /// <summary>3D描写を行うときのアンカーオブジェクト</summary>
    private static GameObject mainAnchorObj;
    /// <summary>UIを描写するときのアンカーオブジェクト</summary>
    private static GameObject uIAnchorObj;
    /// <summary>BGを描写するときのアンカーオブジェクト</summary>
    private static GameObject bgAnchorObj;
    /// <summary>UI,BG,入力不可カメラを管理している親オブジェクト</summary>
    private static GameObject mainRootObj;
    /// <summary>UIの常駐オブジェクトを描写しているオブジェクト</summary>
    private static GameObject uiBaseParentObj;
    /// <summary>UIのポップアップを描写しているオブジェクト</summary>
    private static GameObject uiPopupParentObj;
    /// <summary>UIの演出用オブジェクト(画面切り替えのエフェクト等)を管理しているオブジェクト</summary>
    private static GameObject uiScreenParentObj;
    /// <summary>BGを管理しているオブジェクト</summary>
    private static GameObject bgScreenParentObj;
    /// <summary>3Dのゲーム画面演出用オブジェクトを管理しているオブジェクト</summary>
    private static GameObject mainScreenParentObj;
    /// <summary>共通のHeader</summary>
    private static GameObject baseHeaderObj;
    /// <summary>共通のMenu</summary>
    private static GameObject baseMenuObj;
    /// <summary>共通のMenuのFilter</summary>
    private static GameObject baseMenuFilterObj;

    /// <summary>3DのMainカメラオブジェクト</summary>
    public static GameObject GetMainCamera() {
        // Unity's overloaded == treats a destroyed object as null, so once the cached object is
        // destroyed, for example by a scene change, the next call searches again. While no match
        // exists, every call repeats the whole-scene search and returns null.
        if (mainCamera == null) {
            // GameObject.Find matches the object name "MainCamera" among active objects. It does
            // not use the MainCamera tag that Camera.main relies on.
            mainCamera = GameObject.Find("MainCamera");
        }
        return mainCamera;
    }

    /// <summary>BackGroundの2Dカメラオブジェクト</summary>
    public static GameObject GetUIBgCamera() {
        if (uiBgCamera == null) {
            uiBgCamera = GameObject.Find("BGCamera");
        }
        return uiBgCamera;
    }

    /// <summary>Root (UI/BGの親)の2Dカメラオブジェクト</summary>
    public static GameObject GetUIRootCamera() {
        if (uiRootCamera == null) {
            uiRootCamera = GameObject.Find ("UICamera");
        }
        return uiRootCamera;
    }

    /// <summary>演出用に使用する3Dカメラオブジェクト</summary>
    public static GameObject GetEffectCamera(){
        if (effectCamera == null) {
            // The name includes a space, so the scene object must be named exactly "Effect
            // Camera".
            effectCamera = GameObject.Find("Effect Camera");
        }
        return effectCamera;
    }

    /// <summary>入力を受け付けない2Dカメラオブジェクト</summary>
    public static GameObject GetUIInputFilterObj(){
        if (uiInputFilterObj == null) {
            // GameObject.Find does not find an inactive object, but once an object is cached it is
            // returned even after it is deactivated.
            uiInputFilterObj = GameObject.Find("UIInputFilter");
        }
        return uiInputFilterObj;
    }

    /// <summary>遷移で全体フェードさせるとき用オブジェクト: 3D描写オブジェクト</summary>
    public static GameObject GetFadeFrontObj(){
        if (fadeFrontObj == null) {
            fadeFrontObj = GameObject.Find("FadeFrontObj");
        }
        return fadeFrontObj;
    }

    /// <summary>遷移で全体フェードさせるとき用オブジェクト: 2D描写オブジェクト</summary>
    public static GameObject GetFadeBackObj(){
        if (fadeBackObj == null) {
            fadeBackObj = GameObject.Find("FadeBackObj");
        }
        return fadeBackObj;
    }

    /// <summary>3D描写を行うときのアンカーオブジェクト</summary>
    public static GameObject GetMainAnchorObj(){
        if (mainAnchorObj == null) {
            mainAnchorObj = GameObject.Find("MainAnchor");
        }
        return mainAnchorObj;
    }

    /// <summary>UIを描写するときのアンカーオブジェクト</summary>
    public static GameObject GetUIAnchorObj(){
        if (uIAnchorObj == null) {
            uIAnchorObj = GameObject.Find("UIAnchor");
        }
        return uIAnchorObj;
    }

    /// <summary>BGを描写するときのアンカーオブジェクト</summary>
    public static GameObject GetBGAnchorObj(){
        if (bgAnchorObj == null) {
            bgAnchorObj = GameObject.Find("BGAnchor");
        }
        return bgAnchorObj;
    }

    /// <summary>UI,BG,入力不可カメラを管理している親オブジェクト</summary>
    public static GameObject GetMainRootObj(){
        if (mainRootObj == null) {
            mainRootObj = GameObject.Find("MainRoot");
        }
        return mainRootObj;
    }

    /// <summary>UIの常駐オブジェクトを描写しているオブジェクト</summary>
    public static GameObject GetUiBaseParentObj(){
        if (uiBaseParentObj == null) {
            uiBaseParentObj = GameObject.Find("UIBaseParent");
        }
        return uiBaseParentObj;
    }

    /// <summary>UIのポップアップを描写しているオブジェクト</summary>
    public static GameObject GetUiPopupParentObj(){
        if (uiPopupParentObj == null) {
            uiPopupParentObj = GameObject.Find("UIPopupParent");
        }
        return uiPopupParentObj;
    }

    /// <summary>UIの演出用オブジェクト(画面切り替えのエフェクト等)を管理しているオブジェクト</summary>
    public static GameObject GetUiScreenParentObj(){
        if (uiScreenParentObj == null) {
            uiScreenParentObj = GameObject.Find("UIScreenParent");
        }
        return uiScreenParentObj;
    }

    /// <summary>BGを管理しているオブジェクト</summary>
    public static GameObject GetBgScreenParentObj(){
        if (bgScreenParentObj == null) {
            bgScreenParentObj = GameObject.Find("BGScreenParent");
        }
        return bgScreenParentObj;
    }

    /// <summary>3Dのゲーム画面演出用オブジェクトを管理しているオブジェクト</summary>
    public static GameObject GetMainScreenParentObj(){
        if (mainScreenParentObj == null) {
            mainScreenParentObj = GameObject.Find("MainScreenParent");
        }
        return mainScreenParentObj;
    }

    /// <summary>共通のHeaderのオブジェクト</summary>
    public static GameObject GetBaseHeaderObj(){
        if (baseHeaderObj == null) {
            baseHeaderObj = GameObject.Find("Base_Header");
        }
        return baseHeaderObj;
    }

    /// <summary>共通のMenuのオブジェクト</summary>
    public static GameObject GetBaseMenuObj(){
        if (baseMenuObj == null) {
            // GetBaseMenuFilterObj builds on this getter, so its lookup also fills this cache.
            baseMenuObj = GameObject.Find("Base_Menu");
        }
        return baseMenuObj;
    }

    /// <summary>共通のMenuのFilterオブジェクト</summary>
    public static GameObject GetBaseMenuFilterObj(){
        if (baseMenuFilterObj == null) {
            // The filter is never searched for across the scene; it is taken from the menu object.
            // It stays null while the menu is not found, and the next call retries.
            GameObject gameObject = GetBaseMenuObj();
            if (gameObject != null) {
                // Transform.Find with a plain name looks only at direct children, so this expects
                // a child named "MenuFilter" directly under Base_Menu. Unlike GameObject.Find, it
                // also finds inactive children.
                baseMenuFilterObj = gameObject.transform.Find("MenuFilter").gameObject;
            }
        }
        return baseMenuFilterObj;
    }
}
}
