/*
 * Treats fixedValue as UI width: 960 on a 960x640 screen gives height 640.
 */
using UnityEngine;

public class UIFixedWidthRoot : UIFixedRoot
{
    protected override float FixedHeight
    {
        get { return fixedValue * (float)Screen.height / Screen.width; }
    }
}
