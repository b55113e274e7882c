/*
 * Swaps this object's sprite to bgToon, when CandyLand calls switchBG or each frame the right
 * mouse button is held. backToOriginBG restores bgOrigin.
 */
using UnityEngine;

public class SwitchBackground : MonoBehaviour {

    public Sprite bgOrigin;
    public Sprite bgToon;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Mouse1))
        {
            switchBG();
        }
	}

   public void switchBG()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        sr.sprite = bgToon;
    }

   public void backToOriginBG()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        sr.sprite = bgOrigin;
    }
}
