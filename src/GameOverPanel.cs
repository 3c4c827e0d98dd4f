using UnityEngine;

/// <summary>
/// On the game-over panel: shows why the mission failed.
/// </summary>
public class GameOverPanel : MonoBehaviour
{
    public UILabel failedText;

    void setFailedText(string text)
    {
        failedText.text = text;
    }
}
