using UnityEngine;

/// <summary>
/// The guns from Resources/Guns; the selected one is the id the store saved as "selectedGun".
/// </summary>
public class WeaponsController : Singleton<WeaponsController>
{
    [System.Serializable]
    public class GunList
    {
        public GunModel[] guns;
    }

    public GunModel GetGunModel()
    {
        int selected = PlayerPrefs.GetInt("selectedGun", 0);
        TextAsset data = (TextAsset)Resources.Load("Guns");
        foreach (GunModel gun in JsonUtility.FromJson<GunList>(data.text).guns)
        {
            if (gun.id == selected)
            {
                return gun;
            }
        }
        return null;
    }
}
