// Stand-in for the EasyJoystick on-screen stick: its anchor, offset and speed, and the axis that
// DualJoystickMovement reads. There is no touch screen: the host sets the input.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public enum JoystickAnchor { LowerLeft, LowerRight }

    public JoystickAnchor JoyAnchor;
    public Vector2 JoystickPositionOffset;
    public Vector2 speed = new Vector2(1, 1);

    /// <summary>
    /// Where the stick is pushed, from -1 to 1 on each axis.
    /// </summary>
    public Vector2 input;

    public Vector2 JoystickAxis
    {
        get { return new Vector2(input.x * speed.x, input.y * speed.y); }
    }
}
