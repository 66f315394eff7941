/*
 * Moves a CharacterController each physics step from SJoystick axis input and SButtonCS jump
 * input. Steering is relative to the main camera, and gravity is applied every step. Horizontal
 * control and jumping happen only while the previous Move reported ground contact.
 */
using UnityEngine;

[System.Serializable]
public class PlayerController : MonoBehaviour
{
    public SJoystick moveJoystick;
    public SButtonCS button;
    public float speed;
    public float jumpSpeed;
    public float gravity;
    private Vector3 moveDirection;
    private bool grounded;

    public PlayerController()
    {
        speed = 6.0f;
        jumpSpeed = 8.0f;
        gravity = 20.0f;
        moveDirection = Vector3.zero;
    }

    public virtual void Update()
    {
    }

    public virtual void FixedUpdate()
    {
        Vector2 joy = moveJoystick.GetAxis();
        bool isJump = button.isButtonDown();
        if (grounded)
        {
            // Input is scaled by deltaTime times 30 here, then by speed, and again by deltaTime
            // inside Move.
            moveDirection = new Vector3(joy.x * Time.deltaTime * 30, 0, joy.y * Time.deltaTime * 30);
            moveDirection = Camera.main.transform.TransformDirection(moveDirection);
            moveDirection *= speed;
            if (isJump)
                moveDirection.y = jumpSpeed;
        }
        moveDirection.y -= gravity * Time.deltaTime;
        CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
        CollisionFlags flags = controller.Move(moveDirection * Time.deltaTime);
        // Grounded is only recomputed after each move, so it lags one step. While airborne,
        // moveDirection keeps its last horizontal value.
        grounded = (flags & CollisionFlags.CollidedBelow) != 0;
    }

    public virtual void Main() { }
}
