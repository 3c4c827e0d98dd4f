using UnityEngine;

/// <summary>
/// On RunTimePanelsShow: tells the player the gems don't cover the price.
/// </summary>
public class NotEnoughJems : MonoBehaviour
{
    public GameObject jemsPanel;

    public void InitializeJemsPanel()
    {
        jemsPanel.SetActive(true);
    }
}
