/*
 * While enabled, pitches the object each frame by the vertical mouse delta, keeps the pitch within
 * -89 to 89 degrees, and zeroes yaw and roll. It starts enabled.
 */
using UnityEngine;

public class LookVertical : MonoBehaviour
{
    public Player player;
    public float sensitivity;

    private bool _state;


    public void Enable()
    {
        _state = true;
    }

    public void Disable()
    {
        _state = false;
    }

    private void Start()
    {
        Enable();
    }

    private void Update()
    {
        if (_state)
        {
            var angle = transform.localEulerAngles.x;
            // localEulerAngles.x comes back in 0..360, so 350 becomes -10 before clamping; without
            // this, a slight upward look would clamp to 89.
            while (angle >= 180)
            {
                angle -= 360;
            }

            while (angle <= -180)
            {
                angle += 360;
            }
            angle -= Input.GetAxisRaw("Mouse Y") * sensitivity;
            angle = Mathf.Clamp(angle, -89, 89);
            transform.localEulerAngles = new Vector3(angle, 0, 0);
        }
    }
}
