/*
 * Drives a rigidbody character from input. Update samples the axes and buttons and latches jump
 * presses. FixedUpdate turns these into velocity changes: full control while the grounded checker
 * overlaps something, and only a small push in the air. It also moves the torso and feet colliders
 * to zero local position for crouching, and raises them again only while the crouch checker is
 * clear.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public float walkSpeed;
    public float runSpeed;
    public float crouchSpeed;
    public float jumpStrength;

    public CapsuleCollider torso;
    public CapsuleCollider feet;

    public OverlapChecker grounded;
    public OverlapChecker crouchCheck;

    private Rigidbody _rigidbody;

    private float _vertical;
    private float _horizontal;

    private bool _jump;
    private bool _crouching;
    private bool _running;
    private float _crouchState;

    private Vector3 _torsoStartPos;
    private Vector3 _feetStartPos;

    private float _footstepTimer;


    private void Start()
    {
        _rigidbody = GetComponent<Rigidbody>();

        _vertical = 0;
        _horizontal = 0;

        _jump = false;
        _crouching = false;
        _crouchState = 0;

        _torsoStartPos = torso.transform.localPosition;
        _feetStartPos = feet.transform.localPosition;

        _footstepTimer = 0;
    }

    private void Update()
    {
        _vertical = Input.GetAxis("Vertical");
        _horizontal = Input.GetAxis("Horizontal");
        // Any nonzero input is scaled to unit length, so diagonals are not faster and partial
        // stick input gives full speed: (0.3, 0.4) becomes (0.6, 0.8).
        var magnitude = Mathf.Sqrt(_vertical * _vertical + _horizontal * _horizontal);
        if (magnitude > 0)
        {
            _vertical /= magnitude;
            _horizontal /= magnitude;
        }

        // The press is kept until FixedUpdate consumes it, since GetButtonDown is true for one
        // frame only and FixedUpdate may not run in that frame.
        if (Input.GetButtonDown("Jump"))
        {
            _jump = true;
        }

        _crouching = Input.GetButton("Crouch");

        _running = Input.GetButton("Run");
    }

    private void FixedUpdate()
    {
        var jump = _jump;
        _jump = false;

        if (grounded.IsOverlapping())
        {
            float speed;
            // Crouching takes priority over running.
            if (_crouching)
            {
                speed = crouchSpeed;
            }
            else if (_running)
            {
                speed = runSpeed;
            }
            else
            {
                speed = walkSpeed;
            }

            // Each physics step moves 17.5% of the way from the current velocity toward the
            // target. The current vertical speed is placed in the target, so y is not pulled
            // toward zero. Starting from rest with walkSpeed 4, the first step adds 0.7.
            var velocity = _rigidbody.velocity + (transform.TransformVector(_horizontal * speed, _rigidbody.velocity.y, _vertical * speed) - _rigidbody.velocity) * 0.175f;

            if (jump)
            {
                velocity.y = jumpStrength;
                if (_crouching)
                {
                    // A crouched jump is 75% as strong; for example, 8 becomes 6.
                    velocity.y *= 0.75f;
                }
            }

            _rigidbody.velocity = velocity;

            velocity.y = 0;
            // The timer runs down in proportion to horizontal speed and restarts at 0.6 whenever
            // it runs out.
            _footstepTimer -= Time.deltaTime * velocity.magnitude * 0.5f;
            if (_footstepTimer <= 0)
            {
                _footstepTimer = 0.6f;
            }
        }
        else
        {
            // In the air, input only nudges velocity by 0.035 per step in the facing directions,
            // with no speed target.
            _rigidbody.velocity += transform.TransformVector(_horizontal, 0, _vertical) * 0.035f;
            _footstepTimer = 0;
        }

        if (_crouching)
        {
            _crouchState = 1;
            torso.transform.localPosition = Vector3.zero;
            feet.transform.localPosition = Vector3.zero;
        }
        else
        {
            if (_crouchState > 0)
            {
                if (!crouchCheck.IsOverlapping())
                {
                    // Standing up pauses while crouchCheck overlaps something, and otherwise takes
                    // half a second.
                    _crouchState = Mathf.Clamp01(_crouchState - Time.deltaTime * 2);
                }
                
                // Cubing the state makes the colliders rise fastest at first: at state 0.5 they
                // are already 87.5% of the way back to their start positions.
                torso.transform.localPosition = Vector3.Lerp(_torsoStartPos, Vector3.zero, _crouchState * _crouchState * _crouchState);
                feet.transform.localPosition = Vector3.Lerp(_feetStartPos, Vector3.zero, _crouchState * _crouchState * _crouchState);
            }
        }
    }
}
