using UnityEngine;

public class Player : MonoBehaviour
{

    [HideInInspector]
    public bool facingRight = true;				// initial orientation

    public float maxSpeed = 5f;
    public float moveForce = 365f;

    public float life = 100;
    private float jumpForce = 600f;
    private bool grounded = true;
    public Animator anim;
    private Transform groundCheck;
    private int combo = 0;
    private float LastPress;
    private float Atime;
    private bool jump = false;
    private bool fire = false;
    public AudioClip hitSound;
    private float timer; 
    private static int idle = Animator.StringToHash("Base.Idle");
    private static int onehit = Animator.StringToHash("Base.OneHit");
    private static int secondhit = Animator.StringToHash("Base.SecondHit");
    // Use this for initialization
    void Start()
    {
        // Setting up references.
        anim = GetComponent<Animator>();
        Atime = 2f; 
        
    }

    // Update is called once per frame
    void Update()
    {
        // If the jump button is pressed and the player is grounded then the player should jump.
        if (Input.GetButtonDown("Jump") && grounded)
        {
            jump = true;

        }
        else
        {
            anim.SetBool("Jump", false);
        }
        if (Input.GetButtonDown("Fire1"))
            fire = true;
        
    }

    void FixedUpdate() 
    {

        timer = Time.timeSinceLevelLoad;
        // Cache the horizontal input.
        float h = Input.GetAxis("Horizontal");
        // The Speed animator parameter is set to the horizontal input.
       anim.SetFloat("Speed", h);
 
            // If the player is changing direction (h has a different sign to velocity.x) or hasn't reached maxSpeed yet...
            if (h * rigidbody2D.velocity.x < maxSpeed && anim.GetBool("Combo") == false)
                // ... add a force to the player.
                rigidbody2D.AddForce(Vector2.right * h * moveForce);

            // If the player's horizontal velocity is greater than the maxSpeed...
            if (Mathf.Abs(rigidbody2D.velocity.x) > maxSpeed)
                    // ... set the player's velocity to the maxSpeed in the x axis.
                rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x) * maxSpeed,
                                                rigidbody2D.velocity.y);

            // If the input is moving the player right and the player is facing left...
            if (h > 0 && !facingRight)
                // ... flip the player.
                Flip();
            // Otherwise if the input is moving the player left and the player is facing right...
            else if (h < 0 && facingRight)
                // ... flip the player.
                Flip();

        
            AnimatorStateInfo currentState = anim.GetCurrentAnimatorStateInfo(0);

            if (fire)
          {
                fire = false;
                LastPress = Time.timeSinceLevelLoad ;
                AudioSource.PlayClipAtPoint(hitSound, transform.position);
                // Hit goes 1,2,3 and then wraps back to 1. Combo turns on at the first press.
                combo ++;
                if (combo == 1)
                    anim.SetBool("Combo", true);
                else if (combo == 4)
                {
                    combo = 1;
                }
                anim.SetInteger("Hit", combo);
            }

         // Half a second without a press ends the combo. LastPress starts at 0, so this reset runs
         // every step until the first press.
         if (timer - LastPress > 0.5)
            {
                combo = 0;
                anim.SetInteger("Hit", combo);
                anim.SetBool("Combo", false);
            }
         if (jump)
         {
            
             // Grounding was checked when the press was latched, not here.
             rigidbody2D.AddForce(new Vector2(0, jumpForce));
             jump = false;
         }
      }
    
    void Flip()
    {
        // Switch the way the player is labelled as facing.
        facingRight = !facingRight;

        // No scale change
        anim.SetBool("FacingRight", facingRight);


    } 

    public void decreaseLife()
    {
        // No damage during a combo. It is called every physics step of contact, e.g. 0.1 × 50
        // steps = 5 life per second at a 0.02 s step.
        if (!anim.GetBool("Combo"))
        {
            life -= 0.1f;

            Debug.Log("Player's life: " + life);
        }
    }

   public void setGround(bool value)
    {
        grounded = value;
    }
     
}
