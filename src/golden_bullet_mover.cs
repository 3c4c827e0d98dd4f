/*
 * Moves a golden bullet toward a target point in slow motion and, on arrival, passes the hit to a
 * behaviour on the target's root. The static is_golden_bullet flag is raised in Awake and cleared
 * on both exits from Update. The target point must be set before the first frame. A zero point
 * ends the bullet at once and sends hit to the target object. Time scale starts at 0.1 and eases
 * back toward 1, then dips toward 0.25 inside the last unit.
 */
using UnityEngine;

public class golden_bullet_mover : MonoBehaviour
{
    [HideInInspector]
    public GameObject target_object;
    public float speed = 20f;
    public GameObject blood_effect;
    public static bool is_golden_bullet = false;
    [HideInInspector]
    public Vector3 target_point = Vector3.zero;

    private GameObject RootObject;
    void Awake()
    {
        is_golden_bullet = true;
    }

    void Start()
    {
        Time.timeScale = 0.1f;
        transform.LookAt(target_point);
    }

    void Update()
    {
        if (target_point == Vector3.zero)
        {
            Time.timeScale = 1;
            is_golden_bullet = false;
            if (target_object != null)
            {
                target_object.SendMessage("hit", 0f);
            }
            print("*****destroy due to null*****");
            Destroy(gameObject);
            return;
        }
        transform.LookAt(target_point);

        // With speed 20 and a frame delta of 0.01, time scale rises by 0.2 per frame, stopping at
        // 1.
        Time.timeScale = Mathf.MoveTowards(Time.timeScale, 1f, speed * Time.deltaTime);
        float distance = Vector3.Distance(transform.position, target_point);
        if (distance >= 0.1f)
        {
            transform.position = Vector3.MoveTowards(transform.position, target_point, speed * Time.deltaTime);
            float newDist = Vector3.Distance(transform.position, target_point);
            // Inside the last unit, the scale is pulled toward 0.25 by one minus the remaining
            // distance. At 0.6 units, for example, it moves 40% of the way, which slows the
            // impact.
            if (newDist < 1f)
            {
                Time.timeScale = Mathf.Lerp(Time.timeScale, 0.25f, 1 - newDist);
            }
        }
        else
        {
            print("********************************");
			Time.timeScale = 1;
            is_golden_bullet = false;
            if (target_object != null)
            {
                // The root is cached on first arrival. The name or tag of the hit part picks which
                // behaviour on the root handles the hit, and the IdleCivil name is checked before
                // any tag.
                if (!RootObject)
                {
                    RootObject = target_object.transform.root.gameObject;
                }

                if (target_object.transform.name.Equals("IdleCivil"))
                {
                    RootObject.GetComponent<CivilBehavior>().IdlecivilResponse(target_object, RootObject);
                    Debug.Log("CIVIL HIT");
                }else if (target_object.transform.tag.Equals("IdleEnemy"))
                {
                    RootObject.GetComponent<EnemyBehavior>().pointingEnemyResponse(target_object, RootObject);
                    Debug.Log("IDLE ENEMY HIT");
                } else if (target_object.transform.tag.Equals("TerroristIncar") || target_object.transform.tag.Equals("TerroristCar"))
                {
                    RootObject.GetComponent<stopMovement>().canHitCar();
                    Debug.Log("DRIVER IS  HIT");
                }
                else if(target_object.transform.tag.Equals("Enemy"))
                {
                    print("************msg has been send*******");
                    RootObject.GetComponent<EnemyBehavior>().EnemyResponse(target_object, RootObject);
                    Debug.Log("ENEMY HIT");
                }
                else if (target_object.transform.tag.Equals("Civil"))
                {
                    RootObject.GetComponent<CivilBehavior>().CivilResponse(target_object, RootObject);
                    Debug.Log("CIVIL HIT");
                }
            }
            if (blood_effect != null)
            {
                // Blood spawns at the target point only when a prefab is assigned and the blood
                // setting is on.
                if (Constants.isBloodOn())
                {
                    Instantiate(blood_effect, target_point, Quaternion.identity);
                }
            }
            Destroy(gameObject);
        }

    }
}
