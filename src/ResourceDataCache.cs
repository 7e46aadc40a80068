/*
 * Holds an inspector-assigned array of character sprites.
 */
using UnityEngine;

public class ResourceDataCache : MonoBehaviour
{
	[SerializeField]
	private Sprite[] characterSprites;
}
