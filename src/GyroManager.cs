/*
 * Publishes the device acceleration each frame, cut to length 1 when longer, while the enable
 * counter is zero or above.
 */
using UnityEngine;

public class GyroManager : SingletonBehaviour<GyroManager> {
	private int isEnabledCnt;

	[HideInInspector]
	public Vector3 accelerationVal;

	void Update() {
		if(isEnabledCnt >= 0){
			accelerationVal = Input.acceleration;
			if(accelerationVal.sqrMagnitude > 1)
			{
				accelerationVal.Normalize();
			}
		}
	}

	public void EnableGyro() {
		isEnabledCnt++;
	}

	public void DisableGyro() {
		isEnabledCnt--;		
	}
}
