/*
 * Drives the player through a CharacterController: vertical input moves along the facing
 * direction, horizontal input turns about the up axis, and gravity accumulates in velocity.
 * Animator flags follow the input. Touching a collider named Head sets foundHead, which stops
 * input handling here and is read by the cat, head and game manager components.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour
{
    public CharacterController controller;
    public Transform groundcheck;
    public LayerMask groundMask;

    public float speed = 6f;
    public float gravity = -9.8f;
    public float groundDistance = 0.4f;
    public float jumpHeight = 3f;
    public float rotateSpeed = 100f;

    Vector3 velocity;
    bool isGrounded;
    public bool foundHead = false;

    public Animator animator;
    private bool isMoving;
    private bool movingForward;
    Rigidbody m_Rigidbody;

    // Use this for initialization
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!foundHead)
        {

            Move();
            Rotate();

            //Animation
            isMoving = (Input.GetAxis("Horizontal") != 0) || (Input.GetAxis("Vertical") != 0);
            animator.SetBool("IsMoving", isMoving);
            if (isMoving)
            {
                // Turning with no vertical input counts as moving forward.
                movingForward = (Input.GetAxis("Vertical") >= 0);
                animator.SetBool("MovingForward", movingForward);
            }
        }

        else
        {
            animator.SetBool("foundHead", foundHead);
        }
        
    }

    void Move()
    {
        isGrounded = Physics.CheckSphere(groundcheck.position, groundDistance, groundMask);
        if (isGrounded && velocity.y < 0)
        {
            // A small downward speed instead of zero keeps the controller pressed to the ground so
            // the next CheckSphere still finds it, and drops any fall speed built up in the air.
            velocity.y = -2f;
        }

        float move = Input.GetAxis("Vertical");
        Vector3 moveDir = transform.forward * move;
        controller.Move(moveDir * speed * Time.deltaTime);

        // Gravity is scaled by deltaTime here and velocity again in Move, which makes it an
        // acceleration.
        velocity.y += gravity * Time.deltaTime;
        controller.Move(velocity * Time.deltaTime);
        
    }

    void Rotate()
    {
        float turn = Input.GetAxis("Horizontal") * rotateSpeed * Time.deltaTime;
        transform.Rotate(Vector3.up * turn);
    }

    void OnAnimatorMove()
    {
        Vector3 movement = transform.forward * Input.GetAxis("Vertical");
        movement.Normalize();
        m_Rigidbody.MovePosition(transform.position + movement * animator.deltaPosition.magnitude);

    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.name == "Head")
        {
            foundHead = true;
        }
    }
}
