using UnityEngine;

/// <summary>
/// Every level lives in the GamePlay scene: LevelMetas holds one entry per level number, with the
/// level's root objects, and only the selected level's objects are shown.
/// </summary>
public class MissionOrganiser : MonoBehaviour
{
    [System.Serializable]
    public class LevelMeta
    {
        public GameObject[] levelObjects;
        public Transform[] fakeHidingPOS;
    }

    public LevelMeta[] LevelMetas;
    public LevelMeta currentLevelMeta;

    void Awake()
    {
        Singleton<GameController>.Instance.ref_missionOrganiser = this;
        int level = Singleton<GameController>.Instance.getSelectedLevel();
        currentLevelMeta = LevelMetas[level];
        for (int i = 0; i < LevelMetas.Length; i++)
        {
            foreach (GameObject levelObject in LevelMetas[i].levelObjects)
            {
                levelObject.SetActive(i == level);
            }
        }
    }
}
