using System;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;
/// <summary>
/// Walks between randomly picked targets, pausing two seconds at each with the waiting animation.
/// </summary>
public class CivillionAI : MonoBehaviour
{
    #region MemberVariables
    public GameObject[] target;
    private NavMeshAgent nav;
    private Vector3 targetPos;
    private int pos;
    private bool canUpdate;
    private bool startUpdate;
    private int nextTarget;
    Animator anim;
    #endregion
    private void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("canWalk", true);
        canUpdate = true;
        startUpdate = false;
        nav = GetComponent<NavMeshAgent>();
        pos = UnityEngine.Random.Range(0, target.Length);
        targetPos = target[pos].transform.position;
        transform.LookAt(targetPos);
        nav.destination = targetPos;

        // start Update
        Invoke("StartUpdate", 1);
    }
    private void StartUpdate()
    {
        startUpdate = true;
    }
    private void Update()
    {
        if (startUpdate)
        {
            if (canUpdate)
            {
                if (nav.enabled)//-----------------------NAVMESH ENABLED
                {
                    // Counts as arrival within 0.3 units. Both flags are cleared so this fires
                    // once per stop until changeTargetNow and StartUpdate reopen it.
                    if (nav.remainingDistance < 0.3) //---if Reached Destination
                    {
                        AssignNewPos();
                        canUpdate = false;
                        startUpdate = false;
                        nav.Stop(true);
                        anim.SetTrigger("canWait");//---------------Play Waiting Animation
                        Invoke("changeTargetNow", 2);//----------We wait for 2sec before Moving to Next Destinatio

                    }

                }
            }
        }


    }

    ///<summary>Internal Functions
    /// This Function resumes walking to the next target after the 2 sec wait at the current one
    /// </summary>
    private void changeTargetNow()
    {
        canUpdate = true;
        nav.Resume();
        nav.destination = target[nextTarget].transform.position;
        // Delaying the check keeps the old near-zero remaining distance from counting as arrival
        // at the new target.
        Invoke("StartUpdate",2);

    }

    private void AssignNewPos()
    {
        // Int Range excludes the max, so this draws 0..Length-1. A draw equal to pos is bumped by
        // one with wraparound; for example, with 4 targets, pos 2 and a draw of 2, the result is
        // 3.
        nextTarget = Random.Range(0, target.Length);
        if (pos == nextTarget)
        {
            nextTarget++;
            nextTarget = nextTarget % target.Length;
            pos = nextTarget;
        }
        else if (pos != nextTarget)
        {
            pos = nextTarget;
        }
    }
}
