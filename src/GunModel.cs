[System.Serializable]
public class GunModel
{
    public int id;
    public string name;
    public int clipSize;

    public int GetGunClipSize()
    {
        return clipSize;
    }
}
