/*
 * Fills a slider gauge toward scalePerValue; reaching it wraps the value and asks MainGameManager
 * to use the skill, once until SkillEnd clears the flag.
 */
using UnityEngine.UI;
using UnityEngine;

public class SkillManager : SingletonBehaviour<SkillManager>  {
	public Slider sliderObj;
	public Text skillLabel;
	public Image gaugeImage;
	private Color[] gaugeLevelColors = {Color.cyan};
	public int skillValue;
	public int scalePerValue = 1;
	private bool skillExecuteFlg;

	public void Init () {
		skillExecuteFlg= false;
		skillValue = 0;
		SetGauge (skillValue);
	}

	public void AddSkillValue (int val) {
		skillValue += val;
		SetGauge (skillValue);
	}

	private void SetGauge(int val){
		if (skillLabel != null) {
			skillLabel.text = string.Format ("{0}/{1}", val, scalePerValue);
		}

		float resultValue = (float)val / (float)scalePerValue;
		if (gaugeImage != null) {
			Color changeColor = gaugeLevelColors[0];
			int colorInterval = scalePerValue - val;
			// With a single colour, index 0 applies only when val equals scalePerValue; other
			// values keep the default.
			if (colorInterval < gaugeLevelColors.Length && colorInterval >= 0 ) {
				changeColor = gaugeLevelColors[colorInterval];
			}
			gaugeImage.color = changeColor;
		}
		sliderObj.value = resultValue;
		// Each full gauge subtracts scalePerValue and recurses: with scalePerValue 1 and val 3, it
		// recurses down to 0, and UseSkill acts only the first time because of skillExecuteFlg.
		if (val >= scalePerValue) {
			skillValue = val - scalePerValue;
			SetGauge (skillValue);
			UseSkill ();
		}
	}

	private void UseSkill() {
		if (!skillExecuteFlg) {
			skillExecuteFlg = true;
			MainGameManager.Instance.UseSkill ();
		}
	}

	public void SkillEnd(){
		skillExecuteFlg = false;
	}
}
