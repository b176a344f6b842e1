/*
 * Layer numbers passed as depth to Draw.draw, which uses them as z; wall and gas share 3.
 */
using UnityEngine;

public class DrawDepth
{
    #region 地图场景渲染层次
    public static int backGround = 6;
    public static int capture = 5;
    public static int sign = 4;
    public static int prop = 2;
    public static int player = 1;
    public static int wall = 3;
    public static int gas = 3;
    #endregion
}
