/*
 * Reports contact between this trigger and ground-tagged colliders to the Player on me, which
 * allows jumping only while grounded.
 */
using UnityEngine;

public class Grounded : MonoBehaviour {

    public GameObject me;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	   
	}

    /// <summary>
    /// Stay fires every physics step while overlapping, so grounded is set true again after any
    /// exit.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "ground")
        {
            Player player = me.GetComponent<Player>();
            player.setGround(true);
        }
    }

    void OnTriggerExit2D (Collider2D other)
    {
        if (other.gameObject.tag == "ground")
        {
            Player player = me.GetComponent<Player>();
            player.setGround(false);
        }

    }
}
