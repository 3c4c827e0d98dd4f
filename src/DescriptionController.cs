using UnityEngine;

/// <summary>
/// Reads the level descriptions from Resources/LevelDescriptions and hands them out by level.
/// </summary>
public class DescriptionController : Singleton<DescriptionController>
{
    [System.Serializable]
    public class DescriptionList
    {
        public DescriptionModel[] levels;
    }

    DescriptionModel[] levels;

    public void Start()
    {
        TextAsset data = (TextAsset)Resources.Load("LevelDescriptions");
        levels = JsonUtility.FromJson<DescriptionList>(data.text).levels;
    }

    /// <summary>
    /// Levels are counted from 1.
    /// </summary>
    public DescriptionModel getDescModel(int level)
    {
        if (levels == null)
        {
            Start();
        }
        return levels[level - 1];
    }

    public static void Instantiate()
    {
        if (FindObjectOfType<DescriptionController>() == null)
        {
            new GameObject("DescriptionController").AddComponent<DescriptionController>();
        }
    }
}
