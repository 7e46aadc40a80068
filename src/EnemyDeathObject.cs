/*
 * Plays an enemy's death as two halves flying apart. SetAngle maps a z angle to one of eight 45°
 * sectors and applies the same fill method, fill origin and rotation to both half images. Create
 * gives both halves the enemy sprite, spins them in opposite directions and launches them up-left
 * and up-right under gravity. It then starts their fade tweens and destroys the whole object after
 * 0.75 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class EnemyDeathObject : MonoBehaviour
{
    public GameObject deathImageLeftObj;
    public GameObject deathImageRightObj;

    float moveForce = 120f;
    float rotateVal = 120f;

	public void Create(Sprite deathEnemy)
	{
        deathImageLeftObj.GetComponent<Image>().sprite = deathEnemy;
        deathImageRightObj.GetComponent<Image>().sprite = deathEnemy;

        // The halves turn 120° in opposite z directions, the left one negative and the right one
        // positive.
        iTween.RotateAdd(deathImageLeftObj, iTween.Hash("islocal", true, "z", -this.rotateVal, "speed", 10f));
        deathImageLeftObj.GetComponent<Rigidbody>().useGravity = true;
        // (left + up) * 120 is (-120, 120, 0) as an acceleration, so each half flies diagonally up
        // and out before gravity pulls it down.
        deathImageLeftObj.GetComponent<Rigidbody>().AddForce((Vector3.left + Vector3.up) * moveForce, ForceMode.Acceleration);
        deathImageLeftObj.GetComponent<uTweenAlpha>().enabled = true;

        iTween.RotateAdd(deathImageRightObj, iTween.Hash("islocal", true, "z", this.rotateVal, "speed", 10f));
        deathImageRightObj.GetComponent<Rigidbody>().useGravity = true;
        deathImageRightObj.GetComponent<Rigidbody>().AddForce((Vector3.right + Vector3.up) * moveForce, ForceMode.Acceleration);
        deathImageRightObj.GetComponent<uTweenAlpha>().enabled = true;

        // Destroying the parent after 0.75 seconds also removes both halves.
        Destroy(gameObject, 0.75f);
	}

    public void SetAngle(Vector3 angle)
    {
        Image leftImage = this.deathImageLeftObj.GetComponent<Image>();
        Image rightImage = this.deathImageRightObj.GetComponent<Image>();
        AnglePattern anglePattern = AnglePattern.Bottom;
        // Angles below 22.5 match this test. Angles from 337.5 upward match no branch and keep the
        // Bottom default, so both ends of the circle map to Bottom.
        if (angle.z <= 360f - 22.5f && angle.z < 22.5)
        {
            anglePattern = AnglePattern.Bottom;
        }
        else if (22.5f <= angle.z && angle.z < 67.5f)
        {
            // Example: an angle.z of 100 falls in the 67.5–112.5 branch and becomes Left, which
            // gives Radial360, origin 3 and a rotation of 90.
            anglePattern = AnglePattern.BottomLeft;
        }
        else if (67.5f <= angle.z&& angle.z < 112.5f)
        {
            anglePattern = AnglePattern.Left;
        }
        else if (112.5f <= angle.z&& angle.z < 157.5f)
        {
            anglePattern = AnglePattern.TopLeft;
        }
        else if (157.5f <= angle.z&& angle.z < 202.5f)
        {
            anglePattern = AnglePattern.Top;
        }
        else if (202.5f <= angle.z&& angle.z < 247.5f)
        {
            anglePattern = AnglePattern.TopRight;
        }
        else if (247.5f <= angle.z&& angle.z < 292.5f)
        {
            anglePattern = AnglePattern.Right;
        }
        else if (292.5f <= angle.z&& angle.z < 337.5f)
        {
            anglePattern = AnglePattern.BottomRight;
        }

        // These defaults are the Bottom settings, which also cover angles that fall through every
        // branch.
        var leftImageFillMethod = Image.FillMethod.Radial360;
        var leftImageFillOrigin = 0;
        var localEulerAngle = Vector3.zero;
        // Straight sectors use Radial360, where origins 0, 1, 2 and 3 are Bottom, Right, Top and
        // Left. Diagonal sectors use Radial90, where 0 to 3 are BottomLeft, TopLeft, TopRight and
        // BottomRight. The rotation is 45° times the sector's step counterclockwise from Bottom.
        switch (anglePattern)
        {
            case AnglePattern.Bottom:
                leftImageFillMethod = Image.FillMethod.Radial360;
                leftImageFillOrigin = 0;
                localEulerAngle = new Vector3(0, 0, 0);
                break;
            case AnglePattern.BottomLeft:
                leftImageFillMethod = Image.FillMethod.Radial90;
                leftImageFillOrigin = 0;
                localEulerAngle = new Vector3(0, 0, 45);
                break;
            case AnglePattern.Left:
                leftImageFillMethod = Image.FillMethod.Radial360;
                leftImageFillOrigin = 3;
                localEulerAngle = new Vector3(0, 0, 90);
                break;
            case AnglePattern.TopLeft:
                leftImageFillMethod = Image.FillMethod.Radial90;
                leftImageFillOrigin = 1;
                localEulerAngle = new Vector3(0, 0, 135);
                break;
            case AnglePattern.Top:
                leftImageFillMethod = Image.FillMethod.Radial360;
                leftImageFillOrigin = 2;
                localEulerAngle = new Vector3(0, 0, 180);
                break;
            case AnglePattern.TopRight:
                leftImageFillMethod = Image.FillMethod.Radial90;
                leftImageFillOrigin = 2;
                localEulerAngle = new Vector3(0, 0, 225);
                break;
            case AnglePattern.Right:
                leftImageFillMethod = Image.FillMethod.Radial360;
                leftImageFillOrigin = 1;
                localEulerAngle = new Vector3(0, 0, 270);
                break;
            case AnglePattern.BottomRight:
                leftImageFillMethod = Image.FillMethod.Radial90;
                leftImageFillOrigin = 3;
                localEulerAngle = new Vector3(0, 0, 315);
                break;
        }
        leftImage.fillMethod = leftImageFillMethod;
        leftImage.fillOrigin = leftImageFillOrigin;
        this.deathImageLeftObj.transform.localEulerAngles = localEulerAngle;

        // Both halves get identical fill settings and rotation; Create gives them different
        // motion.
        rightImage.fillMethod = leftImageFillMethod;
        rightImage.fillOrigin = leftImageFillOrigin;
        this.deathImageRightObj.transform.localEulerAngles = localEulerAngle;
    }

    /// <summary>
    /// Only the names are used, in the mapping above; the enum's numeric order is not relied on.
    /// </summary>
    enum AnglePattern
    {
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        BottomLeft,
        Left,
        TopLeft,
    }
}
