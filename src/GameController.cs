using UnityEngine;

/// <summary>
/// The saved level to play, and the GamePlay scene's level organiser.
/// </summary>
public class GameController : Singleton<GameController>
{
    public MissionOrganiser ref_missionOrganiser;

    public int getSelectedLevel()
    {
        return PlayerPrefs.GetInt("selectedLevel", 1);
    }

    public void setNextLevel()
    {
        PlayerPrefs.SetInt("selectedLevel", getSelectedLevel() + 1);
    }
}
