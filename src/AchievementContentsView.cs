/*
 * Fills one achievement row. Init(int) looks up the achievement by index and forwards it to
 * Init(data). Init(data) tints the trophy, its background and the title background white when the
 * achievement is released, or with fixed greys otherwise, then sets the trophy sprite, title and
 * localized detail text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementContentsView : SingletonBehaviour<AchievementContentsView>
{
    public Image trophySprite;
    public Text titleText;
    public Text detailText;
    public Image trophyBgImage;
    public Image titleBgImage;

    /// <summary>
    /// The greys are written as 0–255 channel values divided by 255, because Color takes components
    /// in the 0–1 range.
    /// </summary>
    private Color trophyDisableColor = new Color(52f / 255f, 52f / 255f, 52f / 255f);
    private Color trophyBgDisableColor = new Color(190f / 255f, 190f / 255f, 190f / 255f);
    private Color titleBgDisableColor = new Color(150f / 255f, 150f / 255f, 150f / 255f);

    public void Init(int itemCount)
    {
        // An index at or past the end of achievementData changes nothing, so the row keeps
        // whatever it showed before.
        if (itemCount < AchievementManager.achievementData.Length)
        {
            this.Init(AchievementManager.achievementData[itemCount]);
        }
    }

    public void Init(AchievementManager.AchievementData data)
    {
        //台紙色変更処理
        if (AchievementManager.Instance.IsReleaseAchievement(data.no))
        {
            trophySprite.color = Color.white;
            trophyBgImage.color = Color.white;
            titleBgImage.color = Color.white;
        }
        else
        {
            trophySprite.color = trophyDisableColor;
            trophyBgImage.color = trophyBgDisableColor;
            titleBgImage.color = titleBgDisableColor;
        }

        trophySprite.sprite = data.GetTrophySprite();
        this.titleText.text = data.title;
        this.detailText.text = data.GetLoclizeDetail();
    }
}
