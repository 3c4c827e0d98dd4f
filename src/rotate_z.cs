using UnityEngine;

public class rotate_z : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Spins 3000 degrees around local Z every frame, whatever the frame time.
        transform.Rotate(Vector3.forward * 3000f);
    }
}
