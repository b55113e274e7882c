/*
 * On entry of a Player-tagged collider, plays a sound and, if the player's animator has Combo set,
 * takes one life from the linked enemy.
 */
using UnityEngine;

public class EnemyTrigger : MonoBehaviour {

    public GameObject enemy;
    public AudioClip hitReceivedSound;
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("OnTriggerEnter Decreasing enemy's life");
        if(other.tag == "Player")
        {
            // The sound plays on every Player entry, combo or not.
            AudioSource.PlayClipAtPoint(hitReceivedSound, transform.position);
            GameObject targetPlayer = GameObject.FindGameObjectWithTag("Player");
            Animator anim = targetPlayer.GetComponent<Animator>();

            if (anim.GetBool("Combo"))
            {
                Enemy enemyScript = enemy.GetComponent<Enemy>();
                enemyScript.decreaseLife();
            }
            

        }
        
    }
}
