/*
 * Integer codes for nine banner anchor spots on a three-by-three grid, numbered row by row from
 * top-left 0 to bottom-right 8.
 */
using UnityEngine;

public class AdUnionBannerPos
{
    public const int POS_LEFT_TOP = 0;
    public const int POS_MID_TOP = 1;
    public const int POS_RIGHT_TOP = 2;

    public const int POS_LEFT_MID = 3;
    public const int POS_MID_MID = 4;
    public const int POS_MID_RIGHT = 5;

    public const int POS_LEFT_BOTTOM = 6;
    public const int POS_MID_BOTTOM = 7;
    public const int POS_RIGHT_BOTTOM = 8;
}
