// Stand-in for the EMTransition screen-transition plug-in (plain: Play prints; nothing is drawn; not the real plug-in).
using UnityEngine;

public class EMTransition : MonoBehaviour
{
	public void Play() { Engine.Print("transition: played"); }
}
