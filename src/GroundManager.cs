/*
 * Moves a ground object, its collider and the character together by keeping one target height,
 * groundPosi, and easing all three toward it every frame. Awake records the collider's and
 * character's vertical offsets from the ground, so the three stay stacked as the target changes.
 * Public calls lower the target on a timer or on an enemy bounce, raise it by an amount set
 * through the upper-zone mode, or sink everything with a one-shot tween that also stops the
 * per-frame easing. Matching tweeners play the up and down effects.
 */
using UnityEngine;

public class GroundManager : SingletonBehaviour<GroundManager> {

	public GameObject groundMoveObj;
	public GameObject groundMoveColiderObj;
	public GameObject groundShakeObj;
	public GameObject characterObj;
	public uTools.uTweener groundUpBright;
	public uTools.uTweener groundUpAnimation;
	public uTools.uTweener groundDownAnimation;
	public uTools.uTweener groundUpAnimationAlpha;
	public uTools.uTweener groundDownAnimationAlpha;
	public float groundDownInterval = 0.7f;
	public float groundDownMovePosition = 15;
	public float groundDownEnemyBoundMovePosition = 15;
	public float groundUpMovePosition = 30;
	public float groundSinkingPosition = 150;
	public float groundSinkingTime = 0.5f;
	/// <summary>
	/// Seconds left until the next timed drop; it starts at zero, so the first GroundDown call
	/// drops at once.
	/// </summary>
	private float groundDownTimer;
	/// <summary>
	/// Rise applied by GroundUp; SetGroundUpperZoneMode sets it to groundUpMovePosition or a third
	/// of it.
	/// </summary>
	private float groundUpMovePositionNow;
	/// <summary>
	/// Target local position for groundMoveObj; only its y changes after Awake, and Update eases
	/// all three objects toward it.
	/// </summary>
	private Vector3 groundPosi;
	private float groundColiderDistanceY;
	private float characterDistanceY;
	private Vector3 shakeAmount = new Vector3(0.3f, 0.3f, 0.3f);


	void Awake(){
		groundPosi = groundMoveObj.transform.localPosition;
		groundColiderDistanceY = groundMoveColiderObj.transform.localPosition.y - groundPosi.y ;
		characterDistanceY = characterObj.transform.localPosition.y - groundPosi.y;
		isUpdateMove = true;
		// Starts in normal mode, so the full groundUpMovePosition applies, e.g. 30 units per
		// GroundUp.
		SetGroundUpperZoneMode (false);
	}

	private bool isUpdateMove;

	void Update() {
		if (isUpdateMove) {
			// MoveUpdate is called every frame with the latest target, so a change to groundPosi.y
			// is followed smoothly over groundDownInterval seconds instead of jumping.
			iTween.MoveUpdate(groundMoveObj, iTween.Hash("islocal", true, "y", groundPosi.y, "time", groundDownInterval));
			iTween.MoveUpdate(groundMoveColiderObj, iTween.Hash("islocal", true, "y", groundPosi.y + groundColiderDistanceY, "time", groundDownInterval));
			iTween.MoveUpdate(characterObj, iTween.Hash("islocal", true, "y", groundPosi.y + characterDistanceY, "time", groundDownInterval));
		}
	}

	/// <summary>
	/// Meant to be called every frame: it subtracts the frame time and drops the target once per
	/// interval. With an interval of 0.7 and frames of 0.02 s, the first call drops at once and the
	/// next drop comes about 35 frames later; adding the interval back keeps the leftover time, so
	/// drops do not drift.
	/// </summary>
	public void GroundDown() {
		groundDownTimer -= Time.deltaTime;
		if (groundDownTimer < 0) {
			groundDownTimer += groundDownInterval;
			groundPosi.y -= groundDownMovePosition;
		}
	}

	public void GroundDownTutorial() {
		groundPosi.y -= groundDownMovePosition;
		PlayGroundDownAnimation ();
	}

	public void EnemyBoundGroundDown() {
		// The shake ignores time scale, so it still plays when game time is slowed or paused.
		iTween.ShakePosition(groundShakeObj, iTween.Hash("amount", shakeAmount, "time", 0.2f, "ignoretimescale", true ));
		groundPosi.y -= groundDownEnemyBoundMovePosition;
		PlayGroundDownAnimation ();
	}

	public void GroundUp() {
		groundPosi.y += groundUpMovePositionNow;
		groundUpBright.enabled = true;
		PlayGroundUpAnimation ();
	}

	public void GroundUpSkillKill(){
		// Half the current rise: 15 in normal mode with the default 30, or 5 in upper-zone mode.
		groundPosi.y += groundUpMovePositionNow * 0.5f;
		groundUpBright.enabled = true;
		PlayGroundUpAnimation ();
	}


	public void GroundSinking() {
		// Stops Update's MoveUpdate calls, which would otherwise fight these MoveTo tweens;
		// nothing in this class turns it back on.
		isUpdateMove = false;
		groundPosi.y -= groundSinkingPosition;
		iTween.MoveTo(groundMoveObj, iTween.Hash("islocal", true, "y", groundPosi.y, "time", groundSinkingTime, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(groundMoveColiderObj, iTween.Hash("islocal", true, "y", groundPosi.y + groundColiderDistanceY, "time", groundSinkingTime, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(characterObj, iTween.Hash("islocal", true, "y", groundPosi.y + characterDistanceY, "time", groundSinkingTime, "easetype", iTween.EaseType.linear));
	}

	public void GroundSinkingSuicide() {
		// Fixed values are used here instead of the Inspector fields: three times the default sink
		// depth and double its time.
		const float groundSinkingPositionSuicide = 450;
		const float groundSinkingTimeSuicide = 1.0f;
		isUpdateMove = false;
		groundPosi.y -= groundSinkingPositionSuicide;
		iTween.MoveTo(groundMoveObj, iTween.Hash("islocal", true, "y", groundPosi.y, "time", groundSinkingTimeSuicide, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(groundMoveColiderObj, iTween.Hash("islocal", true, "y", groundPosi.y + groundColiderDistanceY, "time", groundSinkingTimeSuicide, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(characterObj, iTween.Hash("islocal", true, "y", groundPosi.y + characterDistanceY, "time", groundSinkingTimeSuicide, "easetype", iTween.EaseType.linear));
	}

	public void SetGroundUpperZoneMode(bool isUpper){
		if (isUpper) {
			// Example: 30 / 3 gives 10 units per GroundUp.
			groundUpMovePositionNow = groundUpMovePosition/3;
		} else {
			groundUpMovePositionNow = groundUpMovePosition;
		}
	}

	/// <summary>
	/// Activates the effect object and enables its position and alpha tweeners so playback starts.
	/// </summary>
	private void PlayGroundUpAnimation() {
		groundUpAnimation.gameObject.SetActive (true);
		groundUpAnimation.enabled = true; 
		groundUpAnimationAlpha.enabled = true;
	}

	private void PlayGroundDownAnimation() {
		groundDownAnimation.gameObject.SetActive (true);
		groundDownAnimation.enabled = true; 
		groundDownAnimationAlpha.enabled = true;
	}
}
