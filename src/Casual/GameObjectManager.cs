/*
 * Finds the scene object named TransitionObj on first request and caches it; a destroyed object is
 * looked up again.
 */
using UnityEngine;
using Dortefen;
using Dortefen.PageFlow;
using Dortefen.Localize;

namespace Casual
{
	public static class GameObjectManager
	{
		private static GameObject transitionObj;

		//全体ダイアログ
		public static GameObject GetTransitionObj()
		{
			if(transitionObj == null){
            	transitionObj = GameObject.Find("TransitionObj");
			}
			return transitionObj;
		}
	}
}
