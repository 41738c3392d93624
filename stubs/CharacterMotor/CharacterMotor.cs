// Replacement for the character motor script (outside code that can't be had here): walks its
// CharacterController by inputMoveDirection, with gravity, and jumps on inputJump from the ground.
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour
{
    public Vector3 inputMoveDirection = Vector3.zero;
    public bool inputJump = false;
    public float walkSpeed = 3f;
    public float gravity = 10f;
    public float jumpSpeed = 5f;

    CharacterController controller;
    Vector3 velocity;

    void Awake()
    {
        controller = GetComponent<CharacterController>();
    }

    void Update()
    {
        velocity.x = inputMoveDirection.x * walkSpeed;
        velocity.z = inputMoveDirection.z * walkSpeed;
        if (controller.isGrounded)
        {
            velocity.y = inputJump ? jumpSpeed : 0f;
        }
        velocity.y -= gravity * Time.deltaTime;
        controller.Move(velocity * Time.deltaTime);
    }

    public bool IsGrounded()
    {
        return controller.isGrounded;
    }
}
