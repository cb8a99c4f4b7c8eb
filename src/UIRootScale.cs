/*
 * Sets the UI root's manual height from the screen's width-to-height ratio, at start and on each
 * resume. Squarer screens get taller heights and wider screens get lower ones.
 * GetScreenProportionsId sorts the ratio into buckets, and CheckResolution maps each bucket to a
 * height.
 */
using UnityEngine;

public class UIRootScale : MonoBehaviour
{
    public UIRoot Root;

	private void Start () 
    {
        CheckResolution();
	}

    private void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus)
            return;

        CheckResolution();
    }
    private void CheckResolution()
    {
        // A ratio of 6 or more gives pOther, which matches no case, so the height stays as it was.
        switch (GetScreenProportionsId())
        {
            case -2:
                Root.manualHeight = 500;
                break;
            case -1:
                Root.manualHeight = 580;
                break;
            case (int)Utils.ScreenProportions.p4X3:
                Root.manualHeight = 960;
                break;
            case (int)Utils.ScreenProportions.p3X2:
                Root.manualHeight = 850;
                break;
            case (int)Utils.ScreenProportions.p16X10:
                Root.manualHeight = 800;
                break;
            case (int)Utils.ScreenProportions.p16X9:
                Root.manualHeight = 720;
                break;
            
        }
    }


    private static int GetScreenProportionsId()
    {
        // The width is cast before dividing; otherwise integer division would turn 1920/1080 into
        // 1.
        var curProportions = (float)Screen.width / Screen.height;
        //4x3 - 1.33333
        //3x2 - 1.5
        //1610 - 1.6
        //16x9 - 1.77778
        //2.0x1 - 2.0
        //19x9 - 2.11
        if (curProportions < 1.34f)
        {
            return (int) Utils.ScreenProportions.p4X3;
        }
        if (curProportions < 1.51f)
        {
            return (int)Utils.ScreenProportions.p3X2;
        }
        if (curProportions < 1.61f)
        {
            return (int)Utils.ScreenProportions.p16X10;
        }
        if (curProportions < 1.78f)
        {
            return (int)Utils.ScreenProportions.p16X9;
        }
        // -1 and -2 are extra-wide buckets outside the enum; for example, 2340x1080 gives 2.17 and
        // so a height of 580.
        if(curProportions<2.5f)
        {
            return -1;
        }
        if(curProportions<6f)
        {
            return -2;
        }

        return (int)Utils.ScreenProportions.pOther;
    }
}
