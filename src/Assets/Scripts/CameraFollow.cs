/*
 * Keeps the camera behind and above target each frame. It eases its yaw and height toward the
 * target's, then aims at it. Start spawns a fadeOut copy at the camera. switchEffect plays
 * switchSound there and is called by CandyLand's trigger.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

    public Transform target;
    public float distance = 10.0f;
    public float height = 3.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public GameObject fadeOut;
    public AudioClip switchSound;
    private float startTime;	// the time when game started
    private float timer; 
	// Use this for initialization
	void Start () {
        Instantiate(fadeOut, transform.position, Quaternion.identity);
        startTime = Time.timeSinceLevelLoad;
	}
	
	// Update is called once per frame
    void LateUpdate()
    {
        // LateUpdate runs after every Update, so the target has already moved this frame.
        if (!target)
            return;
        Debug.Log(distance);
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Each frame closes part of the gap: with rotationDamping 3 and a 0.02 s frame, 6% of the
        // remaining angle; LerpAngle takes the shorter way round.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Yaw 0 with distance 10 puts the camera at the target's z minus 10; only y is then
        // replaced by the eased height.
        this.transform.position = target.position;

        this.transform.position -= currentRotation*Vector3.forward*distance;
        Vector3 position = transform.position;
        position.y = currentHeight;
        this.transform.position = position;
        this.transform.LookAt(target);
        if (startTime > 1)
        {
            Destroy(fadeOut);
        }

    }

    public void switchEffect()
    {
        AudioSource.PlayClipAtPoint(switchSound, transform.position); 
    }


}
