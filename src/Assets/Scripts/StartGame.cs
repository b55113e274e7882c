/*
 * Title screen. A left click sets the Fadeout animator flag and stamps the time, and Level1 loads
 * 2.5 s later. Level1 also loads when the animator reaches the StartGame state, or when a click
 * ray hits a collider tagged Start.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
    private Animator anim;
    private static int startState = Animator.StringToHash("Base.StartGame");
    private float LastPress;
    private float timer;
	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
        anim.SetBool("Fadeout", false);
	}
    
	
	// Update is called once per frame
	void Update () {

        // GetKey stays true while held, so LastPress keeps moving and the count starts at release.
        if (Input.GetKey(KeyCode.Mouse0))
        {
            Debug.Log("Click start: " + anim.GetBool("Fadeout"));
            anim.SetBool("Fadeout", true);
            LastPress = Time.timeSinceLevelLoad ;
        }
        timer = Time.timeSinceLevelLoad;     
       
        Debug.Log("timer: " + timer + " - LastPress: " + LastPress);
            // LastPress 0 means no press yet. Example: released at 3.0, the level loads once timer
            // passes 5.5.
            if (LastPress > 0 && timer - LastPress > 2.5)
            {
                Application.LoadLevel("Level1");
            }



     
        

	   if (anim.GetCurrentAnimatorStateInfo(0).nameHash == startState )
        {
            Application.LoadLevel("Level1"); 
        }


    }

    /// <summary>
    /// Unity calls this only when the click lands on this object's collider.
    /// </summary>
    void OnMouseDown()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit = new RaycastHit();
        
            if (Physics.Raycast(ray, out hit) && hit.collider.tag == "Start")
            {
                        Application.LoadLevel("Level1");
            }
    }
}
