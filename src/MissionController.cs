using UnityEngine;

/// <summary>
/// The mission and level the player chose in the menu, and how far each mission is unlocked.
/// </summary>
public class MissionController : Singleton<MissionController>
{
    public int selectedMission;
    public int selectedLevel;

    void Awake()
    {
        selectedMission = PlayerPrefs.GetInt("selectedMission", 1);
        selectedLevel = PlayerPrefs.GetInt("selectedLevel", 1);
    }

    public void UnLockedNextLevel()
    {
        string key = "unlockedLevelsOfMission" + selectedMission;
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 1) + 1);
    }

    public int GetTotalUnlockedMissions()
    {
        return PlayerPrefs.GetInt("unlockedMissions", 1);
    }
}
