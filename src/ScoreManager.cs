/*
 * Keeps an integer score, shows it on a label and shakes the label on each addition even when time
 * scale is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : SingletonBehaviour<ScoreManager> {

	public int score;
	public Text scoreLabel;
	private Vector3 shakeAmount = new Vector3(0.2f, 0.2f, 0);

	public void Init () {
		score = 0;
		scoreLabel.text = score.ToString();
	}

	public void AddScore(int val) {
		score += val;
		scoreLabel.text = score.ToString();
		iTween.ShakePosition(scoreLabel.gameObject, iTween.Hash("amount", shakeAmount, "time", 0.2f, "ignoretimescale", true ));
	}
}
