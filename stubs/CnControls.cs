// Stand-in for the CnControls on-screen joystick: the flag the scripts set to let it go.
using UnityEngine;

namespace CnControls
{
    public class SimpleJoystick : MonoBehaviour
    {
        public bool joystickUp;
    }
}
