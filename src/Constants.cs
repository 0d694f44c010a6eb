using UnityEngine;

public class Constants
{
    public class WeaponInfo
    {
        public int id;
    }

    public static bool SNIPER_3D_GAMEPLAY_TUTORIAL;
    public static string Level_Message = "";
    /// <summary>
    /// The weapon on promotion, or null when there is none.
    /// </summary>
    public static WeaponInfo discountedWeaponInfo;
    public static bool shouldShowPromoWeapon;
    public static bool hasPlayedWithPromo;
    public static bool DoubleFoldBegin;
    public static bool ZoomPressed;
    public static int Bullet_Fired;
    public static int HeadShots;
    public static bool IsKilledByPlayer;
    public static string EventTutorialString = "";
    public static string EventFlowString2 = "";
    public static bool DontPause;
    public static bool BeginPressed;
    public static int Selected_Level = 1;
    public static string LevelType = "Campaign";
    public static int killBonus;
    public static int kill_count_rocket;
    public static int kill_count_copter;
    public static int kill_count_tank;
    public static int kill_count_soldier;
    public static int totalSpawn;
    public static bool CivillianWasCop;

    /// <summary>
    /// Wraps the text at word boundaries into lines of at most lineLength characters, as a TextMesh
    /// does not wrap. A longer word stands on a line of its own.
    /// </summary>
    public static string ResolveTextSize(string text, int lineLength)
    {
        string result = "";
        string line = "";
        foreach (string word in text.Split(' '))
        {
            if (line.Length > 0 && line.Length + 1 + word.Length > lineLength)
            {
                result += line + "\n";
                line = word;
            }
            else
            {
                line = line.Length > 0 ? line + " " + word : word;
            }
        }
        return result + line;
    }

    public static bool getIsGunUnLocked(int id)
    {
        return PlayerPrefs.GetInt("GunUnlocked" + id, id == 1 ? 1 : 0) == 1;
    }

    /// <summary>
    /// The AudioSource of that name under the scene's object tagged "AudioContainer".
    /// </summary>
    public static AudioSource getAudioFromContainer(string name)
    {
        Transform sound = GameObject.FindGameObjectWithTag("AudioContainer").transform.FindChild(name);
        return sound == null ? null : sound.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Writes the analytics event to the log, in place of the analytics service.
    /// </summary>
    public static void LogGAEvent(string gaEvent)
    {
        Debug.Log("GA event: " + gaEvent);
    }

    /// <summary>
    /// When s contains the given text, appends to s and logs it.
    /// </summary>
    public static void AppendIfContainsAndLog(ref string s, string append, string contains)
    {
        if (s.Contains(contains))
        {
            s += append;
            LogGAEvent(s);
        }
    }
}
