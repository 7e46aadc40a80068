/*
 * Shows the localized value for its key on whichever UI element shares its GameObject. A Text or
 * TextMesh gets the string, while an Image or SpriteRenderer treats it as
 * "resourcePath/spriteName" and loads that sprite. Only the first match in that order is updated.
 * Localization runs at Start, on every re-enable after Start, and whenever Localization selects a
 * language.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dortefen.Localize
{
	[ExecuteInEditMode]
	[AddComponentMenu("Dortefen/Localize/UILocalize") ]
	public class UILocalize : MonoBehaviour
	{
		public string key;
		private bool mStarted = false;
		public virtual string value { set 
		{
			if (!string.IsNullOrEmpty(value))
			{
				Text lbl = GetComponent<Text>();
			    Image img = GetComponent<Image>();
				SpriteRenderer sp = GetComponent<SpriteRenderer>();
				TextMesh txm = GetComponent<TextMesh>();
				
				if (lbl != null)
				{					
					lbl.text = value;
					SetDirty(lbl);
				}
				else if (img != null)
				{
					// Example: "Atlas/ok" loads every sprite under resource path "Atlas" and uses
					// the one named "ok". A value without "/", or with no matching sprite, leaves
					// the current sprite unchanged.
					int ii = value.LastIndexOf("/");
					if (ii != -1)
					{
						// Auto Create Sprite From Resources
						Sprite stest = LoadSprite(value.Substring(0, ii), value.Substring(ii + 1));
						if (stest != null)
						{
							img.sprite = stest;
							SetDirty(img);
						}
					}
				}
				else if (sp != null)
				{
					int ii = value.LastIndexOf("/");
					if (ii != -1)
					{
						Sprite stest = LoadSprite(value.Substring(0, ii), value.Substring(ii + 1));
						if (stest != null) {
							sp.sprite = stest;
							SetDirty(sp);
						}
					}
				}
				else if (txm != null)
				{                                
					txm.text = value;
					SetDirty(txm);
				}
			} 
		} }

		protected void SetDirty (Object target)
		{
		}
		
		private Sprite LoadSprite(string fileName, string spriteName) 
		{
			Sprite[] spriteAll = Resources.LoadAll<Sprite>(fileName);
			return System.Array.Find<Sprite>(spriteAll, (sprite) => sprite.name.Equals(spriteName));
		}
		
		
		void OnEnable () { if (mStarted) OnLocalize(); }
		
		
		void Start () 
		{
			mStarted = true;
			OnLocalize();
		}
		
		/// <summary>
		/// Localize the widget on the specified key.
		/// </summary>
		
		public void OnLocalize ()
		{
			// An empty key takes the Text's current contents as the key, so the label's own text
			// can be the lookup key. After the first pass that text stays in key, so it is not
			// replaced by the translated text.
			if (string.IsNullOrEmpty(key))
			{
				Text lbl = GetComponent<Text>(); 
				if (lbl != null) key = lbl.text;
			}
			
			if (!string.IsNullOrEmpty(key)) value = Localization.Get(key);
		} 
	}
}
