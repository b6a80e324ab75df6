/*
 * Shared static tuning values for rhythm mode. The check and miss areas are derived once from
 * BallDiameter; with 54 they are 70.2 on the right, 64.8 on the left and 108 for the miss area.
 */
using UnityEngine;
public class CRhythmMode
{
    public static float BallShowScale = 1.0f;
    public static float BallDiameter = 54f;
    public static float CheckAreaRight = BallDiameter * 1.3f;
    public static float CheckAreaLeft = BallDiameter * 1.2f;
    public static float MissAreaRight = BallDiameter * 2f;
    public static int BeatCountMax = 16; //一轮最大拍击次数
    public static int OperatorFingerMax = 2; //最大可操作手指数
    public static float DownDirection_OffsetRadian = 90 * 0.5f; //二分之一方向，分半到各个极限方向
    public static float SlantDirection_OffsetRadian = 30; //变态斜,分的弧度范围
}
