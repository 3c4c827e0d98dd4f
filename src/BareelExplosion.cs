/*
 * On start, applies a one-shot blast to each collider within 10 units. Cars tagged blastCar get a
 * new Rigidbody and are pushed up and spun. Idle enemies and civilians play their death animation,
 * and a blood decal appears under them three seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BareelExplosion : MonoBehaviour{

    public GameObject bloodOnGround;

    /// <summary>
    /// Spawns the blood prefab three seconds after death begins, using the victim's position and
    /// rotation at that moment.
    /// </summary>
    IEnumerator spreadBlood(GameObject civil)
    {
        yield return new WaitForSeconds(3f);
        Instantiate(bloodOnGround, civil.transform.position, civil.transform.rotation);
        StopCoroutine("spreadBlood");
    }
	// Use this for initialization
	void Start () {

        Collider[] hitColliders = Physics.OverlapSphere(transform.position, 10f);

        foreach (Collider col in hitColliders)
        {
            if (col.tag.Equals("blastCar"))
            {
                col.gameObject.AddComponent<Rigidbody>();
                col.gameObject.GetComponent<Rigidbody>().AddRelativeForce(0, 150, 0);
                col.gameObject.GetComponent<Rigidbody>().AddRelativeTorque(-900, -200, -200);
            }

            if (col.tag.Equals("IdleEnemy"))
            {
                col.GetComponent<Animator>().SetBool("canDie", true);
                StartCoroutine(spreadBlood(col.gameObject));
            }

            if (col.tag.Equals("Civil")) {
                // The agent is halted and its speed zeroed only while it is enabled, so the dying
                // civilian stops walking before the death animation plays.
                if (col.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled)
                {
                    col.GetComponent<UnityEngine.AI.NavMeshAgent>().Stop(true);
                    col.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0;
                }
                col.GetComponent<Animator>().SetBool("canDie", true);
                StartCoroutine(spreadBlood(col.gameObject));
            }

            if (col.name.Equals("camera"))
            {

            }

        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
