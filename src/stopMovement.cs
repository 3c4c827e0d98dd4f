using UnityEngine;

/// <summary>
/// On a car's root: a shot at its driver stops the car and kills the driver.
/// </summary>
public class stopMovement : MonoBehaviour
{
    public void canHitCar()
    {
        GetComponent<hoMove>().enabled = false;
        EnemyBehavior driver = GetComponentInChildren<EnemyBehavior>();
        driver.EnemyResponse(driver.gameObject, driver.gameObject);
    }
}
