/*
 * Sends cars onto a second path when they reach this trigger. When an object tagged "Target"
 * enters, it turns off this object's BoxCollider, makes the target's Rigidbody kinematic, and
 * starts a delayed reset. After the delay, the target parent's hoMove gets RuntimePath2, is set to
 * point 0 and is restarted. The delay is 5 seconds when canCarWait is true and 1 second otherwise.
 */
using UnityEngine;
using System.Collections;

public class CollisionHandler : MonoBehaviour {

    public SWS.PathManager RuntimePath2;
    GameObject car;

    void OnCollisionEnter(Collision collision)
    {
    }
    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "Target")
        {
            car = collision.gameObject;
            print("STATUS OF CAR" + car.transform.parent.GetComponent<hoMove>().canCarWait);
            if (car.transform.parent.GetComponent<hoMove>().canCarWait)
            {
                GetComponent<BoxCollider>().enabled = false;
                collision.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                Debug.Log("oncollis" + collision.gameObject.tag);
                StartCoroutine(TargetMoveToNextPath(collision.gameObject));

            }
            else {
                print("it must Speed up");
                GetComponent<BoxCollider>().enabled = false;
                collision.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                StartCoroutine(ImmidiateTargetMoveToNextPath(collision.gameObject));
            }
           
        }
    }

    IEnumerator ImmidiateTargetMoveToNextPath(GameObject Target)
    {
        yield return new WaitForSeconds(1);
        ResetValue(Target);
     
    }
    IEnumerator TargetMoveToNextPath(GameObject Target)
    {
        yield return new WaitForSeconds(5);
        ResetValue(Target);
    }

    void ResetValue(GameObject Target)
    {

        // The target can be destroyed during the wait; Unity's overloaded null check then skips
        // the reset.
        if (Target != null)
        {
            Target.transform.parent.GetComponent<hoMove>().pathContainer = RuntimePath2;
            // Point 0 is set before StartMove so the car starts from the first waypoint of the new
            // path.
            Target.transform.parent.GetComponent<hoMove>().currentPoint = 0;
            Target.transform.parent.GetComponent<hoMove>().StartMove();
        }
    }
}
