/*
 * Moves the object back and forth horizontally on a four-phase timer. It goes left for timeup
 * seconds, pauses for waittimeup, goes right for timedown and pauses for waittimedown, then
 * refills all four countdowns and repeats. Update picks the current phase and stores the velocity
 * in movement; FixedUpdate writes that field to the Rigidbody2D, so the field is the only link
 * between the two.
 */
using UnityEngine;
public class KickboardMove : MonoBehaviour
{

	public float timeup = 1.0f;
    public float timedown = 1.0f;
    public float waittimeup = 3.0f;
    public float waittimedown=3.0f;
	public float fixedtimeup;
	public float fixedtimedown;
	public float fixedwaittimeup;
	public float fixedwaittimedown;
	public Vector2 speed = new Vector2(1, 1);
	public Vector2 direction = new Vector2(0, 0);
	public Vector2 movement;


    /// <summary>
    /// The fixed copies must be taken before the first Update, because the live countdowns are
    /// spent to zero and refilled from these values each cycle.
    /// </summary>
    void Start()
	{
		fixedtimeup = timeup;
	    fixedtimedown = timedown;
	    fixedwaittimeup = waittimeup;
	    fixedwaittimedown = waittimedown;
	}

    void Update()
    {
	    if (timeup > 0)
	    {
		    direction=new Vector2(-1,0);
		    timeup -= Time.deltaTime;
		    movement = new Vector2(
			    speed.x * direction.x,
			    speed.y * direction.y);
		    return;
	    }

	    if (waittimeup > 0)
	    {
		    waittimeup -= Time.deltaTime;
		    movement = new Vector2(0,0);
		    return;
	    }
	    
	    
	    if (timedown > 0)
	    {
		    direction=new Vector2(1,0);
		    timedown -= Time.deltaTime;
		    movement = new Vector2(
			    speed.x * direction.x,
			    speed.y * direction.y);
		    return;
	    }
	    if (waittimedown > 0)
	    {
		    waittimedown -= Time.deltaTime;
		    movement = new Vector2(0,0);;
		    return;
	    }
	    // Reached only when all four countdowns are at or below zero; this frame sets no new
	    // movement, so the previous frame's velocity carries over for one frame before the cycle
	    // restarts.
	    timeup = fixedtimeup;
	    waittimeup = fixedwaittimeup;
	    timedown = fixedtimedown;
	    waittimedown = fixedwaittimedown;
    }

	void FixedUpdate()
	{
		// Apply movement to the rigidbody
		GetComponent<Rigidbody2D>().velocity = movement;
	}

}
