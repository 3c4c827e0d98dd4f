// Stand-in for an ad service: no ad is shown; each call only writes a log line.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    /// <summary>The manager in the scene (set in Awake), or null.</summary>
    public static AdsManager Instance;

    void Awake() => Instance = this;

    public void OnHomeButton() => Debug.Log("AdsManager: OnHomeButton");
    public void OnReplayButton() => Debug.Log("AdsManager: OnReplayButton");
    public void OnGamePause() => Debug.Log("AdsManager: OnGamePause");
    public void OnExitScreen() => Debug.Log("AdsManager: OnExitScreen");
    public void OnGameComplete() => Debug.Log("AdsManager: OnGameComplete");
    public void OnNextButton() => Debug.Log("AdsManager: OnNextButton");
    public void SetEvent(string e) => Debug.Log("AdsManager: SetEvent " + e);
}
