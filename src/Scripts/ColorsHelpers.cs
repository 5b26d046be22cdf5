/*
 * Maps sets of color flags to Unity layer indices and camera culling masks; both use a block of
 * layers starting at 8.
 */
using UnityEngine;
public static class ColorsHelpers
{
    public static int ToLayerId(this Colors colors)
    {
        return 8 + (int)(colors & Colors.All);
    }

    public static int ToCullingMask(this Colors visibleColors)
    {
        int res = 0;
        if ((visibleColors & Colors.Red)!=0)
        {
            res |= 1 << 1;
            res |= 1 << 3;
            res |= 1 << 5;
            res |= 1 << 7;
        }

        if ((visibleColors & Colors.Green) != 0)
        {
            res |= 1 << 2;
            res |= 1 << 3;
            res |= 1 << 6;
            res |= 1 << 7;
        }
        if ((visibleColors & Colors.Blue) != 0)
        {
            res |= 1 << 4;
            res |= 1 << 6;
            res |= 1 << 5;
            res |= 1 << 7;
        }
        // Red sets offsets 1,3,5,7, Green 2,3,6,7 and Blue 4,5,6,7; shifting by 8 puts Red alone
        // on layers 9,11,13,15, giving mask 0xAA00.
        return res << 8;
    }
}
