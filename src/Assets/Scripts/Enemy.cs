/*
 * Moves the enemy sideways by adding force along h, capped at maxSpeed, and turns h toward the
 * player's side. While it overlaps the player during a combo, each new "Hit" value costs one life.
 * At zero life it plays a sound, spawns effect and destroys me.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
  
	public int life =5;
    public GameObject me;
    private bool facingRight=false;
    public float maxSpeed = 1f;
    public float moveForce = 3f;
    private Animator anim;
    public GameObject effect;
    private int hitReceived = 0;
    public AudioClip hitReceivedSound;
    public AudioClip walkSound;
    private float timer;
    private float lastTime;
    private float h = 1f;
    // Use this for initialization
	void Start () {
       
            anim = GetComponent<Animator>();  
            lastTime = Time.timeSinceLevelLoad;
	}
	
	// Update is called once per frame
	void Update () {
        GameObject targetPlayer = GameObject.FindGameObjectWithTag("Player");
        // True when the player lies to the right of this enemy.
        facingRight = (targetPlayer.transform.position.x - transform.position.x) > 0;
        
     
            rigidbody2D.AddForce(Vector2.right * h * moveForce);
        
            // Check if max speed has been reached
            if (Mathf.Abs(rigidbody2D.velocity.x) > maxSpeed)
            {
                // If max speed has been reached, limit velocity to max speed
                rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x) * maxSpeed, rigidbody2D.velocity.y);
            }

            // If changing direction change 
            if ((h > 0 && !facingRight) || (h < 0 && facingRight))
            {
                // Example: h is 1 while the player is at x 2 and the enemy at x 5, so facingRight
                // is false; Flip makes h -1 and the force now pushes left.
                Flip();
            }
            timer = Time.timeSinceLevelLoad;
    }


    private void Flip()
    {
        Debug.Log("flip");
        // Switch the way enemy moves to the side it is labeled as facing
        h *= -1;
        anim.SetBool("FacingRightE", facingRight);
    }
    public void decreaseLife()
    {
        Debug.Log("Decreasing enemy's life");
        life--;
        // Exact comparison: with life 5 the fifth hit kills, and calls that drive life below zero
        // do not repeat the death.
        if (life == 0)
        {
            AudioSource.PlayClipAtPoint(hitReceivedSound, transform.position);
            Instantiate(effect, transform.position, Quaternion.identity);
            Destroy(me);
        }

    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameObject targetPlayer = GameObject.FindGameObjectWithTag("Player");
            Animator anim = targetPlayer.GetComponent<Animator>();

            if (anim.GetBool("Combo"))
            {
                // Player counts Hit 1, 2, 3 and wraps to 1. A value held over many frames counts
                // once, and each change counts as a new hit.
                if (hitReceived != anim.GetInteger("Hit"))
                {
                    hitReceived = anim.GetInteger("Hit");
                    decreaseLife();
                }
            }
            else
            {
                // Resetting lets the first hit of the next combo count even if the last counted
                // hit was 1.
                hitReceived = 0;
            }
        }

    }

}
