using UnityEngine;

public class Sniper3DTutorialPreferenceManager
{
    public static bool GetHasBeenThroughGamePlayTutorial()
    {
        // True only when the stored int is exactly 1. An unset key gives false.
        return PlayerPrefs.GetInt("GamePlayTutorial", 0) == 1;
    }
}
