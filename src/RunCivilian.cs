/*
 * Sends a NavMeshAgent civilian toward one randomly chosen object tagged CivillionTarget, but only
 * if the EnemyBehavior on the object named Enemy is not dead when the delay ends. Update halts the
 * agent once it is within 0.3 of its destination and clears both flags, so the arrival check fires
 * once per leg. AssignNewPos and changeTargetNow pick a different target index and start another
 * leg.
 */
using UnityEngine;

public class RunCivilian : MonoBehaviour {
    private GameObject[] target;
    private UnityEngine.AI.NavMeshAgent nav;
    private Vector3 targetPos;
	private int pos;
	private bool canUpdate;
	private bool startUpdate;
	private int nextTarget;
	private Animator anim;
	
    // Use this for initialization
    void Start() {
		
		anim = GetComponent<Animator>();
		canUpdate = true;
		startUpdate = false;
        nav = GetComponent<UnityEngine.AI.NavMeshAgent>();
        target = GameObject.FindGameObjectsWithTag("CivillionTarget");
		// No targets means an index error.
		pos = UnityEngine.Random.Range(0,target.Length);
		targetPos = target[pos].transform.position;
        
		// The run starts at 33.5 seconds; Update checks for arrival from a second after that.
		Invoke ("canRun", 33.5f);
        
    }
	
	private void canRun()
	{
		if(GameObject.Find("Enemy").GetComponent<EnemyBehavior>().isDied == false)
		{
		
			transform.LookAt(targetPos);
	        nav.destination = targetPos;
	        nav.speed = 0.17f;
			anim.SetBool("canRun",true);
			Invoke("StartUpdate",1.0f);
		}
	}
	private void StartUpdate()
	{
		startUpdate = true;
	}
    // Update is called once per frame
    void Update() {
		if(startUpdate == true && canUpdate == true && nav.enabled == true)
		{
			if(nav.remainingDistance < 0.3)
			{
				canUpdate = false;
				startUpdate = false;
				nav.speed = 0;
				nav.Stop(true);
			}
		}
	}
	/// <summary>
	/// Reads nextTarget, so AssignNewPos must run first. The arrival check is rearmed two seconds
	/// later.
	/// </summary>
	private void changeTargetNow()
	{
		canUpdate = true;
		nav.Resume();
		nav.speed = 0.17f;
		nav.destination = target[nextTarget].transform.position;
		Invoke("StartUpdate",2.0f);
	}
	private void AssignNewPos()
	{
		nextTarget = UnityEngine.Random.Range(0,target.Length);
		// A repeated roll steps to the next index. With 4 targets, pos 3 and a roll of 3 give
		// (3+1)%4 = 0.
		if(pos == nextTarget)
		{
			nextTarget = nextTarget + 1;
			nextTarget = nextTarget % target.Length;
			pos = nextTarget;
		}
		else
		{
			if(pos != nextTarget)
			{
				pos = nextTarget;
			}
		}
	}
}
