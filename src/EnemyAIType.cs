using UnityEngine;

public class EnemyAIType : MonoBehaviour
{
    /// <summary>
    /// Public so it can be set per enemy in the Inspector; nothing in this class reads it.
    /// </summary>
    public bool onGroundMoving;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
