/*
 * Feeds an InfiniteScroll list with achievement rows. Once setup finishes, OnPostSetupItems
 * registers OnUpdateItem, makes the parent ScrollRect elastic and sets its own height to ItemScale
 * times the achievement count. The scroll then calls OnUpdateItem with a row index and a recycled
 * object to fill.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(InfiniteScroll))]
public class AchievementControllerLimited : UIBehaviour, IInfiniteScrollSetup
{
    /// <summary>
    /// Stays 30 until OnPostSetupItems replaces it with the achievement count, which OnUpdateItem
    /// uses as the row limit.
    /// </summary>
    int max = 30;

    //ここでスクロールアイテムセットの為のお膳立て
    public void OnPostSetupItems()
    {
        max = AchievementManager.achievementData.Length;

        InfiniteScroll scroll = GetComponent<InfiniteScroll>();
        scroll.onUpdateItem.AddListener(OnUpdateItem);

        GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;

        RectTransform rectTransform = GetComponent<RectTransform>();
        Vector2 sizeDelta = rectTransform.sizeDelta;
        // Example: an ItemScale of 100 with 12 achievements gives a content height of 1200.
        sizeDelta.y = scroll.ItemScale * max;
        rectTransform.sizeDelta = sizeDelta;
    }

    //itemCountがリストの番号、objはそのリスト番号のオブジェクトを引っ張ってくる
    public void OnUpdateItem(int itemCount, GameObject obj)
    {
        // Indices outside 0..max-1 hide the recycled object instead of filling it.
        if (itemCount < 0 || itemCount >= max)
        {
            obj.SetActive(false);
            return;
        }
        obj.SetActive(true);
        var controller = obj.GetComponentInChildren<AchievementContentsView>();
        controller.Init(itemCount);
    }
}
