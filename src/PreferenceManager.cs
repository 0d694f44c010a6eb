using UnityEngine;

/// <summary>
/// The player's saved choices and the guns' upgrades, by gun index.
/// </summary>
public class PreferenceManager
{
    public static int getSelectedGun()
    {
        // Gun 1 is selected when nothing is saved.
        return PlayerPrefs.GetInt("SelectedGun", 1);
    }

    public static float getAirGunCapacity(int gun)
    {
        // Keys are the name plus the gun index, so gun 3 reads "AirGunCapacity3".
        return PlayerPrefs.GetFloat("AirGunCapacity" + gun, 5);
    }

    public static float getAirGunZoom(int gun)
    {
        return PlayerPrefs.GetFloat("AirGunZoom" + gun, 4);
    }

    public static float getAirGunDamage(int gun)
    {
        return PlayerPrefs.GetFloat("AirGunDamage" + gun, 50);
    }

    /// <summary>
    /// From 0 to 100.
    /// </summary>
    public static float getAirGunStability(int gun)
    {
        return PlayerPrefs.GetFloat("AirGunStability" + gun, 50);
    }

    /// <summary>
    /// Seconds from one shot to the next.
    /// </summary>
    public static float getAirGunRateOfFire(int gun)
    {
        return PlayerPrefs.GetFloat("AirGunRateOfFire" + gun, 1);
    }

    public static int getAirGunRate1()
    {
        // The four rates are shared by all guns, not kept per gun. Each defaults to 50.
        return PlayerPrefs.GetInt("AirGunRate1", 50);
    }

    public static int getAirGunRate2()
    {
        return PlayerPrefs.GetInt("AirGunRate2", 50);
    }

    public static int getAirGunRate3()
    {
        return PlayerPrefs.GetInt("AirGunRate3", 50);
    }

    public static int getAirGunRate4()
    {
        return PlayerPrefs.GetInt("AirGunRate4", 50);
    }

    public static bool getStoreTutorialShown()
    {
        // These flags are true only when the stored int is exactly 1. An unset key gives false.
        return PlayerPrefs.GetInt("StoreTutorialShown", 0) == 1;
    }

    public static bool getLevel5TutorialShowin()
    {
        return PlayerPrefs.GetInt("Level5TutorialShown", 0) == 1;
    }

    public static bool getLevel3TutorialShowin()
    {
        return PlayerPrefs.GetInt("Level3TutorialShown", 0) == 1;
    }
}
