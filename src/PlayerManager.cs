/*
 * Drives the player with physics from device tilt. While started, FixedUpdate reads GyroManager's
 * acceleration, turns its sideways part into a force to the left or right, faces the sprite that
 * way and caps the body's speed. It also runs a scripted drop-in with two half-turns and sounds,
 * squashes the press object, and shows or hides a sweat object.
 */
using UnityEngine;

public class PlayerManager : SingletonBehaviour<PlayerManager> {
	public GameObject playerObj;
	public GameObject playerDirectionObj;
	public GameObject pressScallerObj;
	public GameObject pressColliderObj;
	public GameObject sweetObject;
	/// <summary>
	/// Overwritten by tilt-driven MovePlayer on each step past the dead zone, so the Inspector
	/// value only matters for calls made before that.
	/// </summary>
	public float playerMoveSpeed = 500;
	public float accelerationCoefficient = 30;
	public float playerMoveMaxSpeed = 700;
	private float directionTotalSpeed;
	private Vector3 pushPosition = new Vector3(0, 700, 0);
	public const float pushTime = 0.5f;

	private bool isStart;
	/// <summary>
	/// Resting local position read in Start; PushPlayer tweens back to its y.
	/// </summary>
	private Vector3 firstPosition;

	void Start(){
		firstPosition = playerObj.transform.localPosition;
	}

	public void StartMovePlayer() {
		isStart = true;
	}

	public void StopMovePlayer() {
		isStart = false;
	}

	void FixedUpdate() {
		if(isStart) {
			MovePlayer ();
			// Checked after the force is added; ClampMagnitude keeps the direction and cuts the
			// length to playerMoveMaxSpeed.
			if (playerObj.GetComponent<Rigidbody> ().velocity.magnitude > playerMoveMaxSpeed) {
				playerObj.GetComponent<Rigidbody> ().velocity = Vector3.ClampMagnitude (playerObj.GetComponent<Rigidbody> ().velocity, playerMoveMaxSpeed);
			}
		}
	}

	public void MovePlayer() {
		Vector3 vMoveVec = SingletonBehaviour<GyroManager>.Instance.accelerationVal;
		bool isRight = vMoveVec.x >= 0 ? true :false;
		vMoveVec.x = Mathf.Abs( vMoveVec.x);
		// Tilt below 0.05 is ignored and tilt above 0.3 is capped: an x of 0.2 gives a speed of
		// 0.2 * 30 = 6.
		vMoveVec.x = vMoveVec.x > 0.3f ? 0.3f : vMoveVec.x;
		if(vMoveVec.x > 0.05f) {
			playerMoveSpeed = vMoveVec.x * accelerationCoefficient;
			MovePlayer (isRight);
		}
	}

	public void MovePlayer(bool isRight) {
		MovePlayer (isRight, playerMoveSpeed);
	}

	public void MovePlayer(bool isRight, float playerMoveSpeed) {
		// Equals playerMoveSpeed * 60 * deltaTime; in FixedUpdate, deltaTime is the fixed step, so
		// at 0.02 s a speed of 6 becomes 7.2.
		float moveSpeed = playerMoveSpeed / (1f / 60f / Time.deltaTime);

		Vector3 dir = Vector3.right;
		Vector3 angle = playerDirectionObj.transform.localEulerAngles;
		// Facing left sets y to 0 degrees and facing right sets it to 180.
		if(!isRight) {
			angle.y = 0;
			playerDirectionObj.transform.localEulerAngles = angle;
			dir = Vector3.left;
		} else {
			angle.y = 180;
			playerDirectionObj.transform.localEulerAngles = angle;
		}
		// Characters flagged with isDirectionFix also turn the press scaler to match.
		if (SingletonBehaviour<CommonDataStorage>.Instance.SelectCharacterData.isDirectionFix) {
			pressScallerObj.transform.localEulerAngles = angle;
		}
		playerObj.GetComponent<Rigidbody>().AddForce(dir.normalized * moveSpeed, ForceMode.Acceleration);
	}

	public void DumbbellPress() {
		pressColliderObj.SetActive(true);
		// Swaps the player's collider for the press collider before squashing to 0.3 height over
		// 0.3 s.
		playerObj.GetComponent<Collider>().enabled = false;
		iTween.ScaleTo(pressScallerObj, iTween.Hash("y", 0.3f, "easetype", iTween.EaseType.linear, "time", 0.3f));
	}

	public void VisibleSweet(bool isVisible) {
		sweetObject.SetActive(isVisible);
	}

	public void PushPlayer() {
		Dortefen.PageFlow.SoundManager.Instance.PlaySE("se_downer");
		playerObj.transform.localPosition = pushPosition;
		iTween.MoveTo(playerObj, iTween.Hash( "y", firstPosition.y, "islocal", true, "easetype", iTween.EaseType.linear, "time", pushTime));
		// Two 0.225 s half-turns chained through oncomplete finish in 0.45 s, just before the 0.5
		// s fall ends; the callbacks are looked up by name on this object.
		iTween.RotateTo(playerObj, iTween.Hash( "z", 180, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.225f, "oncomplete", "PushRotateAfter", "oncompletetarget", gameObject));
	}

	private void PushRotateAfter() {
		iTween.RotateTo(playerObj, iTween.Hash( "z", 360, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.225f, "oncomplete", "PushRotateAllAfter", "oncompletetarget", gameObject));
	}

	private void PushRotateAllAfter() {
		Dortefen.PageFlow.SoundManager.Instance.StopSE();
		Dortefen.PageFlow.SoundManager.Instance.PlaySE("se_shuta");
	}
}
