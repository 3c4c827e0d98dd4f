using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// On the hostage, disabled until its captor is shot: then it runs to a "CivillionTarget".
/// </summary>
public class IdleRun : MonoBehaviour
{
    void Start()
    {
        GetComponent<Animator>().SetBool("canRun", true);
        NavMeshAgent nav = GetComponent<NavMeshAgent>();
        nav.enabled = true;
        nav.speed = 0.7f;
        nav.destination = GameObject.FindGameObjectWithTag("CivillionTarget").transform.position;
    }
}
