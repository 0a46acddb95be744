// Stand-in for the Simple Waypoint System package (namespace SWS). A PathManager's waypoints are its
// children in order; splineMove walks its object along them in straight lines at a fixed speed.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour { }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public bool moveToPath, reverse;
        public float speed = 5;
        int next = -1;

        /// <summary>Starts at the first waypoint (the last when reverse): walked to when moveToPath, else put there.</summary>
        public void StartMove()
        {
            next = 0;
            if (!moveToPath)
                transform.position = Waypoint(next++);
        }

        Vector3 Waypoint(int i) => pathContainer.transform.GetChild(reverse ? pathContainer.transform.childCount - 1 - i : i).position;

        void Update()
        {
            if (next < 0 || next >= pathContainer.transform.childCount) return;
            transform.position = Vector3.MoveTowards(transform.position, Waypoint(next), speed * Time.deltaTime);
            if (transform.position.Equals(Waypoint(next))) next++;
        }
    }
}
