// Stand-in for Unity navigation (UnityEngine.AI): an agent walks in a straight line to its destination;
// there is no navigation mesh.
namespace UnityEngine.AI;

/// <summary>Walks straight to its destination at speed, in scaled time, once per frame.</summary>
public class NavMeshAgent : Behaviour
{
    Vector3 target;
    bool hasTarget;
    public float speed = 3.5f;
    public bool isStopped;

    public Vector3 destination
    {
        get => target;
        set
        {
            target = value;
            hasTarget = true;
        }
    }

    public float remainingDistance => hasTarget ? Vector3.Distance(transform.position, target) : 0;

    public void Stop() => isStopped = true;
    public void Stop(bool stopUpdates) => isStopped = true;
    public void Resume() => isStopped = false;

    internal void Walk()
    {
        if (enabled && !isStopped && hasTarget && World.Live(gameObject))
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
    }
}
