using UnityEngine;

/// <summary>
/// On the pointing enemy: the hostage it shoots.
/// </summary>
public class EnemyShootingCivilan : MonoBehaviour
{
    public GameObject civil;
}
