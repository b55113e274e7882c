using UnityEngine;

public class PlayerCollision : MonoBehaviour
{

    public GameObject me;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // Runs every physics step while overlapping, so damage scales with contact time.
        if (other.gameObject.tag == "Enemy")
        {
            Player player = me.GetComponent<Player>();
            player.decreaseLife();
        }
    }
}
