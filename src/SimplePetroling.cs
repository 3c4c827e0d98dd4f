/*
 * Walks a NavMesh agent among objects tagged EnemyTarget. When it is within 5 units of its target,
 * it stops, plays a wait animation, and two seconds later heads to a different randomly chosen
 * target. The canUpdate and startUpdate flags keep Update from handling the same arrival twice.
 * startUpdate is set only by a delayed StartUpdate call, which gives remainingDistance time to
 * reflect the new destination.
 */
using UnityEngine;
using UnityEngine.AI;
public class SimplePetroling : MonoBehaviour {
    GameObject[] target;
    NavMeshAgent nav;
    Vector3 targetPos;
    int pos;
    bool canUpdate;
    bool startUpdate;
    int nextTarget;
    Animator anim;
    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        anim.SetBool("canWalk", true);
        canUpdate = true;
        startUpdate = false;
        nav = GetComponent<NavMeshAgent>();
        target = GameObject.FindGameObjectsWithTag("EnemyTarget");
        
        pos = Random.Range(0, target.Length);
        targetPos = target[pos].transform.position;
        print("StartingPos" + target[pos].name);
        transform.LookAt(targetPos);
        nav.destination = targetPos;

        Invoke("StartUpdate", 1.0f);

    }
    void StartUpdate() {
        startUpdate = true;
    }
    // Update is called once per frame
    void Update () {
        if (startUpdate && canUpdate && nav.enabled && nav.remainingDistance < 5) {
            AssignNewPos();
            canUpdate = false;
            startUpdate = false;
            nav.Stop(true);
            anim.SetTrigger("canWait");
            Invoke("changeTargetNow", 2.0f);
        }
    }
    void changeTargetNow() {
        canUpdate = true;
        nav.Resume();
        nav.destination = target[nextTarget].transform.position;
        Invoke("StartUpdate", 2.0f);
    }
    void AssignNewPos(){
        nextTarget = Random.Range(0, target.Length);
        print("PreviousPos" + target[pos].name);
        print("NextPos" + target[nextTarget].name);
        // If the random pick repeats the current target, the code steps to the next index and
        // wraps with modulo. For example, with 4 targets, a repeated pick of 3 becomes 0. With a
        // single target, it stays at 0.
        if (pos == nextTarget) {
            nextTarget = nextTarget + 1;
            nextTarget = nextTarget % target.Length;
            pos = nextTarget;
            print("AfterInc" + target[pos].name);

        } else if (pos != nextTarget) {
            print("NormalNex" + target[pos].name);
            pos = nextTarget;
        }
    }
}
