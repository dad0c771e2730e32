/*
 * Drives a first-person character each frame. Mouse input pitches the main camera and turns the
 * body. Movement input is read only while grounded and becomes a horizontal velocity; a kept
 * vertical component and constant gravity are then added before a single CharacterController.Move
 * call. Gravity and jump speed are derived once in Start, so later edits to jump height or apex
 * time take no effect. Footstep, jump and landing sounds share one AudioSource.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(CharacterController))]
public class PrimeraPersona : MonoBehaviour
{
    float rotationX;

    [Header("Cam Stads")]
    [Space(10)]
    [Range(0,10)]
    [SerializeField] float sensibilty = 1;
    [Range(0, 90)]
    [SerializeField] float lookXLimit = 45f;

    [Header("Player Stads")]
    [Space(10)]
    [SerializeField] float WalkSpeed = 2f;
    [SerializeField] float RunSpeed = 4f;
    [SerializeField] float JumpRate;
    [Range(1, 10)]
    [SerializeField] float Aceleration = 2f;
    [SerializeField] float jumpHeight = 2.0f;
    [SerializeField] float timeToJumpApex = .4f;

    float CurrentSpeed;
    float gravity;
    float jumpVelocity;
    float GroundCheckDistance;
    float GroundedTime;

    [Header("Audio Config ")]
    [Space(10)]
    [SerializeField] AudioClip[] Steps;
    [SerializeField] AudioClip JumpSound;
    [SerializeField] AudioClip LandSound;

    AudioSource AudioSource;

    CharacterController Player;
    Transform Player_Camera;

    Vector3 movement;

    float Horizontal;
    float Vertical;

    bool LastFrameAirborn;

    void Start()
    {
        Player_Camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        Player = GetComponent<CharacterController>();
        AudioSource = GetComponent<AudioSource>();

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        GroundCheckDistance = ((Player.height / 2) + .01f + Player.skinWidth) * gameObject.transform.localScale.y; 

        movement = Vector3.zero;
        // With jumpHeight 2 and timeToJumpApex 0.4, gravity is -4 / 0.16 = -25 and jumpVelocity is
        // 25 * 0.4 = 10.
        gravity = -(2 * jumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        jumpVelocity = Mathf.Abs(gravity) * timeToJumpApex;

        LastFrameAirborn = false;
    }

    void Update()
    {
        MouseMov();
        // In the air the last horizontal velocity is kept unchanged, since input is read only
        // here.
        if (IsGrounded())
        {
            Horizontal = Input.GetAxis("Horizontal");
            Vertical = Input.GetAxis("Vertical");

            float targetSpeed = Input.GetKey(KeyCode.LeftShift) ? RunSpeed : WalkSpeed;
            // The speed eases toward the target: at 60 fps with Aceleration 2, each frame closes
            // about 3.3% of the gap.
            CurrentSpeed = Mathf.Lerp(CurrentSpeed, targetSpeed, Time.deltaTime * Aceleration);

            movement = transform.TransformDirection(new Vector3(Horizontal, 0, Vertical) * CurrentSpeed);

            // The timer resets on each jump, so JumpRate is the minimum time spent grounded
            // between jumps.
            GroundedTime += Time.deltaTime;
            if (Input.GetButton("Jump") && GroundedTime > JumpRate)
            {
                GroundedTime = 0;
                movement.y = jumpVelocity;
                AudioSource.PlayOneShot(JumpSound);

            }
            if (Horizontal != 0 || Vertical != 0)
            {
                // A new random step plays only once the source is idle, so steps do not overlap.
                if (!AudioSource.isPlaying && Steps.Length > 0)
                {
                    Vector2 CompletedMovement = new Vector2(Horizontal, Vertical);
                    // Full diagonal input has a magnitude of about 1.41, which goes above the 0 to
                    // 1 volume range.
                    AudioSource.volume = CompletedMovement.magnitude;
                    AudioSource.clip = Steps[Random.Range(0, Steps.Length)];

                    AudioSource.Play();
                }
            }

            // The landing sound plays on the first grounded frame after any airborne frame.
            if (LastFrameAirborn)
            {
                AudioSource.PlayOneShot(LandSound);
            }

            LastFrameAirborn = false;
        }
        else
        {
            LastFrameAirborn = true;
        }

        // Gravity is applied even when grounded, which keeps a downward push so the controller
        // stays grounded.
        movement.y += gravity * Time.deltaTime;
        Player.Move(movement * Time.deltaTime);
    }

    void MouseMov()
    {
        rotationX -= Input.GetAxis("Mouse Y") * sensibilty;
        // Subtracting makes mouse-up look up, and the clamp keeps the pitch within ±lookXLimit
        // degrees.
        rotationX = Mathf.Clamp(rotationX, -lookXLimit, lookXLimit);

        Player_Camera.transform.localRotation = Quaternion.Euler(rotationX, 0, 0);

        transform.rotation *= Quaternion.Euler(0, Input.GetAxis("Mouse X") * sensibilty, 0);
    }
    bool IsGrounded()
    {
        return Player.isGrounded;
    }
}
