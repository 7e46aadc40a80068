// Stand-in for the game-services sign-in manager (plain: Init signs in at once when CanRequest; no network; not the real service).
using UnityEngine;

namespace Casual.GameCenter
{
	public class GameCenterServiceManager : MonoBehaviour
	{
		static GameCenterServiceManager instance;
		bool connected;

		public static GameCenterServiceManager Instance
		{
			get
			{
				if (instance == null) instance = FindObjectOfType<GameCenterServiceManager>();
				return instance;
			}
		}

		public bool CanRequest { get; set; }

		public void Init(bool b)
		{
			if (!CanRequest || connected) return;
			connected = true;
			Engine.Print("gamecenter: signed in");
		}

		public bool IsConnect() { return connected; }
	}
}
