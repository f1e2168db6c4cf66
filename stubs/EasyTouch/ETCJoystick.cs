// Stand-in of Easy Touch Controls' joystick (ETCJoystick): src only keeps a reference to one.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
}
