using UnityEngine;

/// <summary>
/// The player's settings, kept in PlayerPrefs; each is on until the player turns it off.
/// </summary>
public class Constants
{
    public static bool isAudioOn()
    {
        return PlayerPrefs.GetInt("isAudioOn", 1) == 1;
    }

    public static bool isMusicOn()
    {
        return PlayerPrefs.GetInt("isMusicOn", 1) == 1;
    }

    public static bool isBloodOn()
    {
        return PlayerPrefs.GetInt("isBloodOn", 1) == 1;
    }
}
