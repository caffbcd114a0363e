/*
 * Holds game-wide constants and mutable static settings that scenes read and write, plus helpers
 * for building scene names.
 */
using UnityEngine;


public class GameConfig : MonoBehaviour
{
    public const int LEVELMAX = 3;
    public const int LEVEL_ThisVersion = 1;

    public const int CARMAX = 4;

    public const bool nLoadBytes = true; //是否读取二进制数据


    public static Language nLanguage = Language.CHINESE;

    public static int nLevel = 0;
    public static int nCar = 0;
    public static uint nProp = 0;

    public static int nCrashCar = 0;

    public static float damage = 1f;
    public static float forward_coefficient  = 0.2f;
    public static float body_coefficient= 0.6f;
    public static float tail_coefficient = 0.4f;
    public static float top_coefficient= 0.6f;

    public static uint nHour = 4;
	public static bool PropInUse(PropType proptype)
    {
        // Each PropType value is a bit position in nProp. With nProp 5 (binary 101) and a prop
        // valued 2, 1<<2 is 4 and 5&4 is 4, so that prop counts as in use.
        if ((nProp & (1<<(int)proptype)) != 0)
        {
            return true;
        }
        return false;
    }
}
public struct SceneName
{
    public const string nSplash = "SplashScene";
    public const string nMain = "MainScene";
    public const string nLevelScene = "LevelScene";
    public const string nLoading = "LoadingScene";
    public const string nGame = "Level";//level01~10
    /// <summary>
    /// The index is zero-based and padded to two digits, so 0 gives Level01 and 9 gives Level10.
    /// </summary>
    public static string LevelName(int index) { return nGame + (index + 1).ToString("D2"); }
}
