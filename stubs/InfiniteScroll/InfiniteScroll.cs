// Stand-in for the uGUI InfiniteScroll component (plain: makes its item copies once on Start; no scrolling or item recycling; not the real one).
using UnityEngine;
using UnityEngine.Events;

public interface IInfiniteScrollSetup
{
	void OnPostSetupItems();
	void OnUpdateItem(int itemCount, GameObject obj);
}

public class InfiniteScroll : MonoBehaviour
{
	public class OnItemPositionChange : UnityEvent<int, GameObject> { }

	public GameObject itemBase;
	public int instantiateItemCount = 9;
	public float itemScale = 100f;
	public OnItemPositionChange onUpdateItem = new OnItemPositionChange();

	public float ItemScale { get { return itemScale; } }

	void Start()
	{
		itemBase.SetActive(false);
		GameObject[] items = new GameObject[instantiateItemCount];
		for (int i = 0; i < items.Length; i++)
		{
			items[i] = Instantiate(itemBase, transform);
			items[i].name = i.ToString();
			items[i].SetActive(true);
		}
		foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
			if (b is IInfiniteScrollSetup) ((IInfiniteScrollSetup)b).OnPostSetupItems();
		for (int i = 0; i < items.Length; i++) onUpdateItem.Invoke(i, items[i]);
	}
}
