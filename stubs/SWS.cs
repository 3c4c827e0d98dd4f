// Stand-in for Simple Waypoint System (SWS): a path of waypoints, and hoMove, which walks its transform
// along the path in straight lines at constant speed.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }
}

public class hoMove : MonoBehaviour
{
    public SWS.PathManager pathContainer;
    public int currentPoint;
    public float speed = 5;
    /// <summary>The game's own flag: true = the car may wait at a checkpoint.</summary>
    public bool canCarWait = true;
    bool moving;

    /// <summary>Walks from waypoint currentPoint on, in scaled time, and stops at the last one.</summary>
    public void StartMove() => moving = true;

    void Update()
    {
        if (!moving || pathContainer == null) return;
        var points = pathContainer.waypoints;
        float budget = speed * Time.deltaTime;
        while (moving)
        {
            if (currentPoint < 0 || currentPoint >= points.Length)
            {
                moving = false;
                return;
            }
            var target = points[currentPoint].position;
            float distance = Vector3.Distance(transform.position, target);
            if (distance > budget)
            {
                transform.position = Vector3.MoveTowards(transform.position, target, budget);
                return;
            }
            transform.position = target;
            budget -= distance;
            if (currentPoint == points.Length - 1) moving = false;
            else currentPoint++;
        }
    }
}
