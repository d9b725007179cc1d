using UnityEngine;

/// <summary>
/// In dual-joystick mode one stick moves the player right and left, the other up and down.
/// </summary>
public class DualJoystickMovement : MonoBehaviour
{
    public EasyJoystick rightLeftJoystick;
    public EasyJoystick upDownJoystick;

    private void Update()
    {
        if (PlayerStats.instance.canMove)
        {
            float step = PlayerStats.instance.speed * Time.deltaTime;
            transform.position += new Vector3(rightLeftJoystick.JoystickAxis.x * step, upDownJoystick.JoystickAxis.y * step, 0);
        }
    }
}
