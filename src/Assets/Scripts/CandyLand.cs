/*
 * A trigger area that plays the camera's switch sound and, when the Player enters, has every
 * object tagged background swap its sprite through SwitchBackground.
 */
using UnityEngine;


public class CandyLand : MonoBehaviour {
    private bool switchbg;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	   
	}

   void OnTriggerEnter2D(Collider2D other)
    {
        // switchbg is set only inside the loop, so until a Player entry finds a background, every
        // entering collider repeats the sound.
        if (!switchbg)
        {
            Debug.Log("SwitchBackground");
            GameObject targetCamera = GameObject.FindGameObjectWithTag("MainCamera");
            CameraFollow cameraPlayer = targetCamera.GetComponent<CameraFollow>();
            cameraPlayer.switchEffect();
            if (other.gameObject.tag == "Player")
            {
                Debug.Log("SwitchBackground to girl");
                GameObject[] target = GameObject.FindGameObjectsWithTag("background");
                foreach (GameObject p in target)
                {
                    SwitchBackground switcher = p.GetComponent<SwitchBackground>();
                    switcher.switchBG();
                    switchbg = true;
                }
            }
        }
    }
}    
