/*
 * Counts consecutive hits and keeps the best count in CommonDataStorage.maxCombo. The combo
 * display, with its shake and tweens, appears only from the second hit. Init and EndCombo both
 * zero the count and hide the display.
 */
using UnityEngine.UI;
using UnityEngine;
using Dortefen.PageFlow;
using uTools;

public class ComboManager : SingletonBehaviour<ComboManager>
{
    public GameObject comboParentObj;
    public Text comboLabel;
    public int combo;
    public uTweener[] comboAnimations;

    Vector3 shakeAmount = new Vector3(0.3f, 0.3f, 0f);

    public void Init()
    {
        combo = 0;
        comboParentObj.SetActive(false);
    }

    public void AddCombo()
    {
        combo++;
        comboLabel.text = combo.ToString();
        AddMaxCombo();
        // A first hit sets combo to 1 but stays hidden. A second hit shows "2".
        if (combo > 1)
        {
            comboParentObj.SetActive(true);
            // ignoretimescale keeps the shake running at normal speed even when Time.timeScale is
            // changed.
            iTween.ShakePosition(comboLabel.gameObject, iTween.Hash("amount", this.shakeAmount, "time", 0.2f, "ignoretimescale", true));
            foreach (var anim in comboAnimations)
            {
                anim.enabled = true;
            }
        }
    }

    void AddMaxCombo()
    {
        if (CommonDataStorage.Instance.maxCombo < combo)
        {
            CommonDataStorage.Instance.maxCombo = combo;
        }
    }

    public void EndCombo()
    {
        Init();
    }
}
