// Stand-in for the Adfurikun movie-reward SDK utility (plain test ad: plays at once and reports start, finish, close; not the real SDK).
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public string appID = "test";
	public string adnetworkKey = "6001";
	GameObject srcObject;

	public void setMovieRewardSrcObject(GameObject obj) { srcObject = obj; }

	public bool isPreparedMovieReward() { return srcObject != null; }

	public void playMovieReward()
	{
		Engine.Print("adfurikun: play movie reward " + appID);
		foreach (int status in new[] { 2, 3, 5 })
			srcObject.SendMessage("MovieRewardCallback", new ArrayList { status.ToString(), appID, adnetworkKey });
	}
}
