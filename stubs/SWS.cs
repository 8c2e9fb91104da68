// Stand-in for the SWS waypoint mover: StartMove sets it moving along its path.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public bool moving;

        public void StartMove()
        {
            moving = true;
        }
    }
}
