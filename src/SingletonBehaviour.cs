/*
 * Lets each subclass T reach its component through Instance; each closed generic type has its own
 * static field, so every T keeps a separate cache.
 */
using UnityEngine;

/// <summary>
/// シングルトンのMonoBehaviour。シーン上のアクティブなTを探してキャッシュする(破棄されたら探し直す)
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}
}
