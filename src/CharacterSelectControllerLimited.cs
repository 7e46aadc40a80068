/*
 * Drives an InfiniteScroll list of character entries with a fixed length. OnPostSetupItems runs
 * after the scroll has set up its items. It takes the item count from characterSettingData and
 * subscribes OnUpdateItem. It also switches the parent ScrollRect to elastic movement, sizes the
 * content to ItemScale times the count, and scrolls the content to the currently selected
 * character. Each later item update hides indexes outside the list and initialises the others
 * through CharacterSelectContentsView.
 */
using UnityEngine;
using UnityEngine.UI;

//
// 上限有りのリスト要素
//

[RequireComponent( typeof( InfiniteScroll )  ) ]
public class CharacterSelectControllerLimited : UnityEngine.EventSystems.UIBehaviour ,  IInfiniteScrollSetup
{
	/// <summary>
	/// Placeholder count of 30, replaced by the real character count in OnPostSetupItems.
	/// </summary>
	int max = 30 ;

	// InfiniteScroll を利用する場合、Setup このタイミングで行う
	public void OnPostSetupItems()
	{
		// 表示する枚数を決定する
		max = CharacterManager.characterSettingData.Length ;

		InfiniteScroll scroll = GetComponent<InfiniteScroll>() ;
		scroll.onUpdateItem.AddListener( OnUpdateItem ) ;

		// 上限があるなら Elasticに変更する
		GetComponentInParent<ScrollRect>().movementType = UnityEngine.UI.ScrollRect.MovementType.Elastic ;


		// エリアサイズを変更する
		RectTransform rect = GetComponent<RectTransform>() ;
		Vector2 sizeDelta = rect.sizeDelta ;
		// Content height is item size times count; for example, ItemScale 100 with 12 characters
		// gives 1200.
		sizeDelta.y = scroll.ItemScale * max ;
		rect.sizeDelta = sizeDelta ;


		// 現在のキャラクターの解放している要素分の位置に持ってくる

		CharacterData data = SingletonBehaviour<CommonDataStorage>.Instance.SelectCharacterData ;	// 現在のキャラのデータを取得

		// 現在のキャラの要素リスト上の位置を捜索
		int count = 0 ;
		// Counts up to and including the match, so a match on the first element leaves count at 1.
		foreach( CharacterData characterData in CharacterManager.characterSettingData )
		{
			count ++ ;
			
			if( characterData.characterType == data.characterType )
				break ;
		}
		// Turns the count into a zero-based index: a first-element match gives 0, and if nothing
		// matches the index ends on the last element.
		count -- ;

		Vector2 pos = rect.anchoredPosition ;
		// Offset equals index times item size; index 3 with ItemScale 100 moves the content to y =
		// 300.
		pos.y = GetComponent<InfiniteScroll>().ItemScale * count;
		
		rect.anchoredPosition = pos ;
	}
	
	/// Itemが更新されるときによびだされる
	/// ここでは引数のitemCountから要素の表示を設定している
	public void OnUpdateItem( int itemCount , GameObject obj )
	{
		// 表示不要要素は非表示にする
		if( itemCount < 0 || itemCount >= max )
		{
			// Indexes outside 0 to max-1 have no character, so their objects are hidden.
			obj.SetActive( false ) ;
			return ;
		}
		
		// Reactivates an object that an earlier out-of-range update may have hidden.
		obj.SetActive( true ) ;
		
		CharacterSelectContentsView item = obj.GetComponentInChildren<CharacterSelectContentsView>() ;
		// 表示の設定をする処理
		item.Init( itemCount ) ;



	}
	
}
