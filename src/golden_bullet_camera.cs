/*
 * Drives the camera that rides along with a golden bullet. It reads the target point and object
 * from the golden_bullet_mover on its root and plays its follow animation at half speed. Once it
 * is within one unit of the target, it detaches, sets time scale to 0.05 and drifts toward the
 * up_child position while turning to face the target. A coroutine then waits four seconds, sets
 * the camera depth of a golden_bullet_camera object to 1 and restores normal time.
 */
using UnityEngine;
using System.Collections;

public class golden_bullet_camera : MonoBehaviour
{
    public Transform start_pos;
    public Transform end_pos;
    bool is_child;
    public Transform up_child;
    public Vector3 up_pos;
    bool is_moving_up;
    float lerper;
    GameObject enemy_obj;
    // Use this for initialization
    Vector3 bullet_target_point = Vector3.zero;
    void Start()
    {
        bullet_target_point = transform.root.GetComponent<golden_bullet_mover>().target_point;
        enemy_obj = transform.root.GetComponent<golden_bullet_mover>().target_object;
        is_child = true;
		GetComponent<Animation>() ["cam_follow_anim"].speed = 0.5f;
    }

    // Update is called once per frame
    void Update()
    {
		

        // The lerp factor starts at zero and grows by 0.01 each frame, so the first frame doesn't
        // move and the drift toward up_pos speeds up over time.
        if (is_moving_up)
        {
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, up_pos, lerper * Time.deltaTime);
            lerper += 0.01f;

            gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, Quaternion.LookRotation(bullet_target_point - gameObject.transform.position), 2f * Time.deltaTime);
        }

        // Stops here when no target was set or after detaching, so the arrival branch below runs
        // only once.
        if (bullet_target_point == Vector3.zero || !is_child)
        {
            return;
        }
        if ((Vector3.Distance(gameObject.transform.position, bullet_target_point) < 1f)) { 
            print("not calling");
            GetComponent<Animation>().Stop();
            is_child = false;
            gameObject.transform.parent = null;
            gameObject.transform.LookAt(bullet_target_point);
            is_moving_up = true;
            up_pos = up_child.position;
            Time.timeScale = 0.05f;
            StartCoroutine(finish());
        }

    }

    public IEnumerator finish() { 
    
        Debug.Log("Finish Co Routine at Start  -----  Evlevik");
        yield return new WaitForSeconds(4f);
        Debug.Log("Finish Co Routine at Start after wait -----  Evlevik");
        GameObject camObj = FindObjectOfType<golden_bullet_camera>().gameObject;
        if (camObj != null)
        {
            camObj.GetComponent<Camera>().depth = 1;

            Debug.Log("Found bullet camera ...");
	    }
        else{
            Debug.Log("bullet camera not found with type....");
        }
        Time.timeScale = 1;
        Debug.Log("After Time Scale is set to ONE -----  Evlevik");
        StopCoroutine(finish());
    }

}
