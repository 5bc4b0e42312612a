/*
 * Moves the object straight down for timeup seconds once HealthScript.whetherMove5 is true, then
 * stops it and sets isstop, the flag the weapon scripts wait for before firing.
 */
using UnityEngine;

public class fly5 : MonoBehaviour
{
    public float timeup = 5f;
    public Vector2 speed = new Vector2(1, 1);
    public Vector2 direction = new Vector2(0f, 0f);
    public HealthScript move;
    public bool whethermove;
    public float fixedtimeup;
    public Vector2 movement;
    public bool isstop;
    // Use this for initialization
    void Start ()
    {
        fixedtimeup = timeup;
	}
	
	// Update is called once per frame
	void Update ()
    {
        whethermove = move.whetherMove5;
        // With the defaults movement is (0,-1) for 5 s of frames with the flag set; while the flag
        // is false the timer pauses and the last velocity stays.
        if (timeup > 0 && whethermove==true)
        {
            direction.x = 0f;
            direction.y = -1;
            timeup -= Time.deltaTime;
            movement = new Vector2(speed.x * direction.x, speed.y * direction.y);
        }
        else if (whethermove == true)
        {
            isstop = true;
            movement = new Vector2(0f, 0f);
        }
	}

    void FixedUpdate()
    {
        GetComponent<Rigidbody2D>().velocity = movement;
    }

}
