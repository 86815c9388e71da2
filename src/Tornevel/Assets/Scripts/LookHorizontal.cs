/*
 * While enabled, yaws the object each frame by the raw horizontal mouse delta times sensitivity
 * and forces the x and z rotation to zero. It starts enabled.
 */
using UnityEngine;

public class LookHorizontal : MonoBehaviour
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
            var angle = transform.localEulerAngles.y;
            angle += Input.GetAxisRaw("Mouse X") * sensitivity;
            transform.localEulerAngles = new Vector3(0, angle, 0);
        }
    }
}
