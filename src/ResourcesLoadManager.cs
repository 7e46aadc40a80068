/*
 * Loads assets from Resources by path and keeps them in one Hashtable per kind: game objects,
 * plain objects, textures and sprites. Every getter reads its table first and loads only on a
 * miss; the DontCache variants only skip storing the result, so they still return an entry cached
 * earlier. A missing asset throws unless isThrowException is false, in which case null is
 * returned.
 */
using System;
using System.Collections;
using UnityEngine;

public class ResourcesLoadManager : SingletonBehaviour<ResourcesLoadManager>
{
	/// <summary>
	/// Keys are resource paths; a missing key reads as null, the same as a miss.
	/// </summary>
	private Hashtable gameObjHash = new Hashtable();

	private Hashtable commonObjHash = new Hashtable();

	private Hashtable textureObjHash = new Hashtable();

	private Hashtable spriteObjHash = new Hashtable();

	public GameObject getGameObj(string objName, bool isThrowException = true)
	{
		return getGameObj(objName, true, isThrowException);
	}

	public GameObject getGameObjDontCache(string objName, bool isThrowException = true)
	{
		return getGameObj(objName, false, isThrowException);
	}

	/// <summary>
	/// A stored null counts as a miss, so an asset that failed to load is tried again on the next
	/// call. The cast throws if the path holds an asset that is not a GameObject.
	/// </summary>
	private GameObject getGameObj(string objName, bool isCache, bool isThrowException)
	{
		GameObject gameObj = (GameObject)gameObjHash[objName];
		if (gameObj == null)
		{
			gameObj = (GameObject)Resources.Load(objName);
			if (gameObj == null && isThrowException)
			{
				throw new Exception("File Not Found!! [File Name] -> " + objName);
			}
			if (isCache)
			{
				gameObjHash[objName] = gameObj;
			}
		}
		return gameObj;
	}

	/// <summary>
	/// Replaces the table, so the next request for any path loads from Resources again.
	/// </summary>
	public void clearGameObjHash()
	{
		gameObjHash = new Hashtable();
	}

	public UnityEngine.Object getCommonObj(string objName, bool isThrowException = true)
	{
		return getCommonObj(objName, true, isThrowException);
	}

	public UnityEngine.Object getCommonObjDontCache(string objName, bool isThrowException = true)
	{
		return getCommonObj(objName, false, isThrowException);
	}

	private UnityEngine.Object getCommonObj(string objName, bool isCache, bool isThrowException)
	{
		UnityEngine.Object commonObj = (UnityEngine.Object)commonObjHash[objName];
		if (commonObj == null)
		{
			commonObj = Resources.Load(objName);
			if (commonObj == null && isThrowException)
			{
				throw new Exception("File Not Found!! [File Name] -> " + objName);
			}
			if (isCache)
			{
				commonObjHash[objName] = commonObj;
			}
		}
		return commonObj;
	}

	public void clearCommonObjHash()
	{
		commonObjHash = new Hashtable();
	}

	public Texture getTextureObj(string objName, bool isThrowException = true)
	{
		return getTextureObj(objName, true, isThrowException);
	}

	public Texture getTextureObjDontCache(string objName, bool isThrowException = true)
	{
		return getTextureObj(objName, false, isThrowException);
	}

	private Texture getTextureObj(string objName, bool isCache, bool isThrowException)
	{
		Texture texture = (Texture)textureObjHash[objName];
		if (texture == null)
		{
			texture = (Texture)Resources.Load(objName);
			if (texture == null && isThrowException)
			{
				throw new Exception("File Not Found!! [File Name] -> " + objName);
			}
			if (isCache)
			{
				textureObjHash[objName] = texture;
			}
		}
		return texture;
	}

	public void clearTextureObjHash()
	{
		textureObjHash = new Hashtable();
	}

	public Sprite getSpriteObj(string objName, bool isThrowException = true)
	{
		return getSpriteObj(objName, true, isThrowException);
	}

	public Sprite getSpriteObjDontCache(string objName, bool isThrowException = true)
	{
		return getSpriteObj(objName, false, isThrowException);
	}

	/// <summary>
	/// Uses the generic Resources.Load&lt;Sprite&gt;, which returns null for an asset of another
	/// type instead of failing a cast as the other getters do.
	/// </summary>
	private Sprite getSpriteObj(string objName, bool isCache, bool isThrowException)
	{
		Sprite sprite = (Sprite)spriteObjHash[objName];
		if (sprite == null)
		{
			sprite = Resources.Load<Sprite>(objName);
			if (sprite == null && isThrowException)
			{
				throw new Exception("File Not Found!! [File Name] -> " + objName);
			}
			if (isCache)
			{
				spriteObjHash[objName] = sprite;
			}
		}
		return sprite;
	}

	public void clearSpriteObjHash()
	{
		spriteObjHash = new Hashtable();
	}
}
