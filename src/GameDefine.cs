/*
 * Groups static tuning switches and counts read by other code with the Layer helper, which maps a
 * ball colour to a physics layer index by layer name. For example, GameState_GamePlay checks
 * Banner_Switch before showing a banner, and GameState_Reborn adds Reborn_Ball_Num balls.
 */
using UnityEngine;

class GameDefine
{
    internal static bool Evaluate_Switch = false;
    internal static string DebugTest = "1.2";

    internal static bool Banner_Switch = true;
    internal static bool Video_Switch = true;
    internal static bool Black_Switch = true;
    internal static int black_Num = 6;
    internal static bool Colour_Switch = true;
    internal static int colour_Num = 8;
    internal static bool Leave_Ball_Switch = true;
    internal static int boom_Num = 4;
    internal static int boom_Ball_Num = 2;
    internal static int Leave_Ball_Num = 2;
    internal static int Reborn_Ball_Num = 5;
    public class Layer
    {
        internal const string BALL_COLOUR = "BALL_COLOUR";
        internal const string BALL_BLUE = "BALL_BLUE";
        internal const string BALL_GREEN = "BALL_GREEN";
        internal const string BALL_PURPLE = "BALL_PURPLE";
        internal const string BALL_RED = "BALL_RED";
        internal const string BALL_YELLOW = "BALL_YELLOW";

        /// <summary>
        /// LayerMask.NameToLayer returns -1 for a name not defined in the project's layer list.
        /// Black and any colour not listed fall back to the Default layer.
        /// </summary>
        public static int GetLayer(BallColor color)
        {
            switch (color)
            {
                case BallColor.red:
                    return LayerMask.NameToLayer(BALL_RED);//从名字得到索引
                case BallColor.yellow:
                    return LayerMask.NameToLayer(BALL_YELLOW);
                case BallColor.blue:
                    return LayerMask.NameToLayer(BALL_BLUE);
                case BallColor.green:
                    return LayerMask.NameToLayer(BALL_GREEN);
                case BallColor.purple:
                    return LayerMask.NameToLayer(BALL_PURPLE);
                case BallColor.black:
                    return LayerMask.NameToLayer("Default");
                case BallColor.colour:
                    return LayerMask.NameToLayer(BALL_COLOUR);
                default:
                    return LayerMask.NameToLayer("Default");
            }
        }
    }
}
