/*
 * Detonates on start: spawns the explosion effect, hides its own mesh and affects each collider
 * within 10 units. Cars tagged blastCar get a new Rigidbody with mass 10 and a strong upward push
 * and spin. Civilians are handed to their CivilBehavior response. Idle enemies die, and blood
 * appears under them three seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class breifcaseExplosion : MonoBehaviour {


    public GameObject bloodOnGround;
    public GameObject explosion;
    IEnumerator spreadBlood(GameObject civil)
    {
        yield return new WaitForSeconds(3f);
        Instantiate(bloodOnGround, civil.transform.position, civil.transform.rotation);
        StopCoroutine("spreadBlood");

    }
    // Use this for initialization
    void Start()
    {

        Instantiate(explosion, transform.position, transform.rotation);

        // Only the renderer is turned off, and the object is not destroyed, so the blood
        // coroutines started below keep running on this script.
        gameObject.GetComponent<MeshRenderer>().enabled = false;

        Collider[] hitColliders = Physics.OverlapSphere(transform.position, 10f);

        foreach (Collider col in hitColliders)
        {
            if (col.tag.Equals("blastCar"))
            {
                col.gameObject.AddComponent<Rigidbody>();
                col.gameObject.GetComponent<Rigidbody>().mass = 10f;
                col.gameObject.GetComponent<Rigidbody>().AddRelativeForce(0, 600, 0);
                col.gameObject.GetComponent<Rigidbody>().AddRelativeTorque(-90000, -20000, -2000);
            }

            if (col.tag.Equals("Civil"))
            {
                // Civilians without a CivilBehavior are skipped. The same object is passed as both
                // the hit part and the root.
                if (col.gameObject.GetComponent<CivilBehavior>() != null) {
                    col.gameObject.GetComponent<CivilBehavior>().CivilResponse(col.gameObject, col.gameObject);
                }
            }

            if (col.tag.Equals("IdleEnemy"))
            {
                col.GetComponent<Animator>().SetBool("canDie", true);
                StartCoroutine(spreadBlood(col.gameObject));
            }

            if (col.name.Equals("camera"))
            {

            }

        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
