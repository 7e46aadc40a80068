// Stand-in for the uTools tween components (plain Behaviours: the scripts switch `enabled`; nothing moves; not the real uTools).
using UnityEngine;

namespace uTools
{
	public class uTweener : MonoBehaviour { }

	public class uTweenAlpha : uTweener { }
}
