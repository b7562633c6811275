/*
 * Drives a 2D player from Input System callbacks: Move stores input, Jump and Dash set Rigidbody
 * velocity, and FixedUpdate applies horizontal speed and footstep sounds. Update checks a circle
 * at the feet for ground. Being grounded refills the jump window, re-allows an air dash, picks a
 * ground type from the collider's tag and swaps both particle sprites to match. Dash coroutines
 * suspend gravity and normal movement for dashTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField]
    private float moveSpeed = 5f;
    [SerializeField]
    private float jumpHeight = 10f;
    [SerializeField]
    private float gravity = 7f;
    [SerializeField]
    private Rigidbody2D rb;
    [SerializeField]
    private bool isGrounded;
    [SerializeField]
    private LayerMask groundMask;
    [SerializeField]
    private Transform feetPos;
    [SerializeField]
    private float hangTime;
    [SerializeField]
    private float hangCounter;

    //Particle Effecting a Player.
    [SerializeField]
    private ParticleSystem dustParticle;
    [SerializeField]
    private ParticleSystem.EmissionModule dustEmission;
    [SerializeField]
    private ParticleSystem impactParticle;
    [SerializeField]
    private List<Sprite> particleSprites;

    [SerializeField]
    private bool wasGrounded;

    // Start is called before the first frame update
    void Start()
    {
        dustEmission = dustParticle.emission;
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }
    private Vector2 moveDirection = Vector2.zero;

    //Comparison the Player With the Ground.
    private enum GroundType
    {
        /// <summary>
        /// The enum value indexes particleSprites, so that list must hold the Land, Rock and
        /// SandStone sprites at indices 0, 1 and 2.
        /// </summary>
        Land,
        Rock,
        SandStone
    }
    [SerializeField]
    private Animator anim;
    [SerializeField]
    private SpriteRenderer spriteRenderer;

    [SerializeField]
    private float dashTime;
    [SerializeField]
    private float dashSpeed;
    private Vector2 dashDirection;
    private bool isDashing, hasDashed, hasAirDashed;
    IEnumerator DashCooldown()
    {
        // Started when the dash starts, so hasDashed clears half a second after the dash begins.
        // hasAirDashed stays set until the player is grounded again.
        yield return new WaitForSeconds(0.5f);
        hasDashed = false;
    }
    private bool isJumping;
    private GroundType groundType;
    public Vector2 GetMoveDirection()
    {
        return moveDirection;
    }


    void Update()
    {
        isGrounded = Physics2D.OverlapCircle(feetPos.position, 0.3f, groundMask);
        // Repeats the circle query to read the ground's tag. The 0.3 radius matches the gizmo
        // drawn in OnDrawGizmos.
        Collider2D groundCollider = Physics2D.OverlapCircle(feetPos.position, 0.3f, groundMask);
        if(isGrounded == true)
        {
            //We Use String/Tag File to indicating the Ground Type.
            if (groundCollider.transform.tag == GroundType.Land.ToString())
            {
                groundType = GroundType.Land;
            }

            else if (groundCollider.transform.tag == GroundType.Rock.ToString())
            {
                groundType = GroundType.Rock;
            }

            else
            {
                // Any tag other than Land or Rock, including untagged ground, counts as SandStone.
                groundType = GroundType.SandStone;
            }

            //Change the impactParticle.
            impactParticle.textureSheetAnimation.SetSprite(0, particleSprites[(int)groundType]);
            //Change the Dust.
            dustParticle.textureSheetAnimation.SetSprite(0, particleSprites[(int)groundType]);

            // Refilled on every grounded frame and drained by deltaTime in the air. Jump accepts
            // input while it is above zero, so with hangTime 0.2 a jump still works up to 0.2
            // seconds after walking off a ledge.
            hangCounter = hangTime;
            hasAirDashed = false;
            isJumping = false;
        }
        else
        {
            hangCounter -= Time.deltaTime;
        }
        //Check if the Player is Moving on the Ground.
        if (moveDirection != Vector2.zero && isGrounded)
        {
            dustEmission.rateOverTime = 35;
        }
        else
        {
            dustEmission.rateOverTime = 0;
        }
        //Turn on the ImpactParticle When Player Lands.
        if (wasGrounded == false && isGrounded == true)
        {
            impactParticle.gameObject.SetActive(true);
            impactParticle.Stop();
            impactParticle.Play();
            FindObjectOfType<AudioManager>().Play("PlayerImpact");
        }
        // Updated only after the landing check, so a false-to-true change between frames plays the
        // impact effect and sound once per landing.
        wasGrounded = isGrounded;

        //Flip the Image of The Player
        if(moveDirection.x < 0)
        {
            spriteRenderer.flipX = true;
        }
        else if (moveDirection.x > 0)
        {
            spriteRenderer.flipX = false;
        }

        anim.SetFloat("Speed", Mathf.Abs(rb.velocity.x));
        anim.SetBool("Grounded", isGrounded);
    }
    private void FixedUpdate()
    {
        if (!isDashing)
        {
            // Horizontal velocity is overwritten on every physics step except during a dash, so
            // the speed set in Dash survives until isDashing clears.
            rb.velocity = new Vector2(moveDirection.x * moveSpeed, rb.velocity.y);
            if (rb.velocity.x > 0 || rb.velocity.x < 0)
            {
                // Moving in the air neither starts nor stops footsteps, so any footstep sound
                // already playing is left untouched.
                if (isGrounded == true)
                {
                    //Add AudioPlayer.
                    if (FindObjectOfType<AudioManager>().IsPlaying("PlayerFootsteps") == false)
                    {
                        FindObjectOfType<AudioManager>().Play("PlayerFootsteps");
                    }
                }
            }
            else if(rb.velocity.x == 0 && FindObjectOfType<AudioManager>().IsPlaying("PlayerFootsteps"))
            {
                FindObjectOfType<AudioManager>().Stop("PlayerFootsteps");
            }
        }
    }
    public void Move(InputAction.CallbackContext context)
    {
        moveDirection = context.ReadValue<Vector2>();
        // Only nonzero horizontal input updates dashDirection, so releasing the stick keeps the
        // last direction. Vertical input is kept too: (1, 1) normalizes to about (0.71, 0.71), a
        // diagonal dash. Before any horizontal input the direction is zero and a dash adds no
        // velocity.
        if (moveDirection.x > 0 || moveDirection.x < 0)
        {
            dashDirection = moveDirection;
        }
    }
    public void Jump(InputAction.CallbackContext context)
    {
        // isJumping blocks a second jump within the same hang window until grounding clears it.
        if (context.performed && hangCounter > 0f && !isJumping) //Jumped
        {
            isJumping = true;
            rb.velocity = new Vector2(rb.velocity.x, jumpHeight);
            FindObjectOfType<AudioManager>().Play("PlayerJump");
        }
        else if (context.canceled && rb.velocity.y > 0) //Released the Jumped Key
        {
            isJumping = true;
            // Keeps 20% of the rising speed, so 5 becomes 1 and the jump is lower. A fall is not
            // cut.
            rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y * 0.2f); // Cut the Velocity of Y Axis to Shorten the Jump.
        }
    }
    public void Dash(InputAction.CallbackContext context)
    {
        // On the ground hasAirDashed is cleared every frame, so dashes there are limited only by
        // the 0.5 second cooldown. In the air one dash is allowed until landing.
        if(context.performed && !hasDashed && !hasAirDashed)
        {
            rb.velocity = Vector2.zero;
            rb.velocity += dashDirection.normalized * dashSpeed;
            //HasDashed is Reset in the DashCooldown Coroutine.
            hasAirDashed = true;
            hasDashed = true;
            anim.SetBool("Dashing", true);
            FindObjectOfType<AudioManager>().Play("Dash");
            StartCoroutine(Dash());
        }
    }
    IEnumerator Dash()
    {
        StartCoroutine(DashCooldown());
        isDashing = true;
        // Gravity is off and drag raised for dashTime. Afterwards gravityScale is set to the
        // gravity field, not to the value it had before the dash.
        rb.gravityScale = 0;
        rb.drag = 5;
        //dashTime is the Time of Dashing.
        yield return new WaitForSeconds(dashTime);
        rb.drag = 0;
        rb.gravityScale = gravity;
        isDashing = false;
        anim.SetBool("Dashing", false);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(feetPos.position, 0.3f);
    }
}
