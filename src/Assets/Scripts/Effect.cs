using UnityEngine;

public class Effect : MonoBehaviour {

    private float timer;
    private float born; 
    public GameObject me;
	// Use this for initialization
	void Start () {
        born = Time.timeSinceLevelLoad;
	}
	
	// Update is called once per frame
    void Update()
    {
        timer = Time.timeSinceLevelLoad;
        // Destroys "me" once more than one second has passed since Start.
        if (timer - born > 1)
        {
            Destroy(me);
        }

    }
}
