/*
 * Tracks a run's level and experience and sets SkillManager's scalePerValue from each level's
 * span. expTable holds cumulative thresholds, where entry level-1 is the total experience needed
 * to leave that level. AddExp loops, so one large gain can pass several levels. Each step updates
 * the label, threshold, skill scale and level balance, and spawns a level-up popup above the
 * player. Past the table's end, the threshold becomes int.MinValue, which marks max level.
 */
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;

public class ExpManager : SingletonBehaviour<ExpManager>
{
    public Text levelLabel;
    public GameObject levelMaxObj;
    public int level;
    public int exp;
    public int nextLvTotalExp;
    public GameObject levelUpObj;
    public GameObject levelUpObjParent;
    float characterRelativePosiY = 250f;
    int maxLevelSkillUseExp = 150;

    int[] expTable = new int[]{
        2,
        18,
        35,
        53,
        74,
        98,
        126,
        156,
        188,
        222,
        258,
        295,
        333,
        373,
        414,
        456,
        499,
        543,
        588};

    public void Init()
    {
        level = 1;
        levelLabel.text = level.ToString();
        exp = 0;
        nextLvTotalExp = this.GetNextLvExp(level);
        // At level 1 the gauge spans the whole first threshold, 2, because experience starts from
        // 0.
        SkillManager.Instance.scalePerValue = nextLvTotalExp;
        levelLabel.gameObject.SetActive(true);
        levelMaxObj.SetActive(false);
    }

    public void AddExp(int val)
    {
        exp += val;
        SkillManager.Instance.AddSkillValue(val);

        // Example: from level 1 with 0 exp, AddExp(20) first rises to level 2 (threshold 18, scale
        // 16), then to level 3 (threshold 35, scale 17), then stops because 20 < 35.
        while (exp >= nextLvTotalExp && !IsMaxLevel())
        {
            int currentLvMaxExp = nextLvTotalExp;
            level++;
            levelLabel.text = level.ToString();
            nextLvTotalExp = this.GetNextLvExp(level);

            // Max level is reached on becoming level 20, because the table has 19 entries. No
            // level-up popup is created for that step, and the gauge scale is fixed at 150.
            if (IsMaxLevel())
            {
                SkillManager.Instance.scalePerValue = this.maxLevelSkillUseExp;
                levelLabel.gameObject.SetActive(false);
                levelMaxObj.SetActive(true);
            }
            else
            {
                CreateLevelUpObj();
                SkillManager.Instance.scalePerValue = (nextLvTotalExp - currentLvMaxExp);
            }

            SkillManager.Instance.AddSkillValue(0);
            LvBalanceManager.SetLvBalanceData( level );
        }
    }

    /// <summary>
    /// 次のレベルに必要な累計経験値を返却する。
    /// </summary>
    int GetNextLvExp(int level)
    {
        int localLevel = level;
        // Example: level 19 reads index 18, which is 588. Level 20 is past the end and returns
        // int.MinValue.
        if (expTable.Length < localLevel)
        {
            return int.MinValue;
        }
        localLevel--;
        return expTable[localLevel];
    }

    public bool IsMaxLevel()
    {
        return (nextLvTotalExp == int.MinValue);
    }

    void CreateLevelUpObj()
    {
        GameObject newLevelUpObj = Dortefen.PageFlow.InstantiateManager.Instantiate(levelUpObjParent, levelUpObj);
        Vector3 localPosi = PlayerManager.Instance.playerObj.transform.localPosition;
        // x is forced to 0 to centre the popup horizontally, and it sits 250 units above the
        // player's local y.
        localPosi.x = 0;
        localPosi.y += characterRelativePosiY;
        newLevelUpObj.transform.localPosition = localPosi;

        Destroy(newLevelUpObj, 1.0f);
    }
}
