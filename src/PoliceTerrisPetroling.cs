/*
 * Drives a NavMesh agent that wanders between objects tagged TerrisPos and pauses with an alert
 * animation near each one. Separately, it alternates between hiding and standing to fire, resizing
 * its box collider to match each pose. Start begins a once-per-second distance check. canHide and
 * canStand schedule each other, so once canHide is called the cycle repeats until cancelAll stops
 * it. StopchangeDestination halts wandering and turns the object to face the main camera.
 */
using UnityEngine;
using UnityEngine.AI;

public class PoliceTerrisPetroling : MonoBehaviour {

    GameObject[] positionObjects;

    NavMeshAgent agent;
    Animator anim;

    BoxCollider boxCollider;
    public GameObject muzzle;
    void Start () {
        // The explicit cast throws if the Collider returned is not a BoxCollider.
        boxCollider = (BoxCollider)GetComponent<Collider>();
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        positionObjects = GameObject.FindGameObjectsWithTag("TerrisPos");
        agent.destination = positionObjects[Random.Range(0, positionObjects.Length)].transform.position;
        InvokeRepeating("changeDestination", 0.0f, 1.0f);
    }
    void Update () {

    }
    public void canHide () {
        anim.SetBool("CanHide", true);
        muzzle.SetActive(true);
        boxCollider.center = new Vector3(0, 2.06f, 0);
        boxCollider.size = new Vector3(1.77f, 4.14f, 1.46f);
        // Random.Range(1, 4) gives 1, 2 or 3, so with the added 2 the switch to standing comes 3
        // to 5 seconds later.
        int hideTime = Random.Range(1, 4);
        Invoke("canStand", hideTime + 2);
    }
    void canStand () {
        muzzle.SetActive(true);
        anim.SetBool("CanHide", false);
        boxCollider.center = new Vector3(0, 3.46f, 0);
        boxCollider.size = new Vector3(1.77f, 8.02f, 1.46f);
        anim.SetTrigger("canStandFire");
        int hideTime = Random.Range(1, 4);
        Invoke("canHide", hideTime + 2);
    }
    public void cancelAll () {
        CancelInvoke("canStand");
        CancelInvoke("canHide");
    }
    void changeDestination () {
        if (agent.remainingDistance < 5.0f) {
            agent.Stop(true);
            agent.speed = 0;
            anim.SetTrigger("canAlert");
            if (agent.enabled) {
                Invoke("mayWalk", 1.0f);
            }
        }
    }
    void mayWalk () {
        agent.speed = 5.0f;
        agent.Resume();
        agent.destination = positionObjects[Random.Range(0, positionObjects.Length)].transform.position;
    }
    public void StopchangeDestination () {
        gameObject.transform.LookAt(Camera.main.transform.position);
        agent.speed = 0.0f;
        CancelInvoke("changeDestination");
        CancelInvoke("mayWalk");
    }
}
