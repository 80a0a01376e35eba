/*
 * Holds three static arrays of seven Chinese text entries each, and Getlist has an empty body.
 * Code that writes Config inside AchievementManager gets the nested AchievementManager.Config, not
 * this class.
 */
using UnityEngine;

public class Config 
{
   public static string[] ballList = new string[] { "总分累计达到500分" , "总分累计达到2000分"  , "总分累计达到5000分"  , "总分累计达到10000分"  , "累计融合相同颜色小球100次"  , "累计融合相同颜色小球300次"  , "累计融合相同颜色小球1000次"  };
    public static string[] tableList = new string[] {  "小球累计爆炸75次"  ,  "小球累计爆炸250次"  , "小球累计爆炸750次"  , "小球累计爆炸1500次"  , "单次分数100分以上"  , "单次分数300分以上"  , "单次分数600分以上" };
    public static string[] trailList = new string[] {  "进行15次游戏"  , "进行75次游戏"  , "进行150次游戏"  , "使用2次复活"  , "使用5次复活"  , "使用25次复活"  , "使用50次复活" };

    public void Getlist()
    {

    }
}
