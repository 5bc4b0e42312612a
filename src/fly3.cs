/*
 * Runs a one-way sortie gated by the HealthScript flag whetherMove3, read anew each frame. While
 * the flag is true, the object moves down-right for timeup seconds, pauses, moves up-left for
 * timedown seconds and pauses again, then destroys itself. Update chooses the phase and writes
 * movement, and FixedUpdate applies it to the Rigidbody2D. The public isstop and moveback flags
 * are read by weapon3 to allow or block firing.
 */
using UnityEngine;

public class fly3 : MonoBehaviour
{
    
	public HealthScript move;
    public bool whethermove=false;
	public float timeup = 5f;
    public float timedown = 5f;
    public float waittimeup = 0f;
    public float waittimedown=0f;
	public float fixedtimeup;
	public float fixedtimedown;
	public float fixedwaittimeup;
	public float fixedwaittimedown;
	public Vector2 speed = new Vector2(1, 1);
	public Vector2 direction = new Vector2(0, 0);
	public Vector2 movement;

    public bool moveback = false;
    public bool isstop = false;

    // Use this for initialization
    void Start()
	{
		fixedtimeup = timeup;
		fixedtimedown = timedown;
		fixedwaittimeup = waittimeup;
		fixedwaittimedown = waittimedown;
	} 
	
	// Update is called once per frame
	void Update()
	{
	    whethermove = move.whetherMove3;
	    if (timeup > 0 && whethermove)
	    {
		    direction=new Vector2(1,-1);
		    timeup -= Time.deltaTime;
		    movement = new Vector2(
			    speed.x * direction.x,
			    speed.y * direction.y);
		    return;
	    }

	    if (waittimeup > 0 && whethermove)
	    {
		    // isstop is set on entering the pause and is never cleared, so it stays true through
		    // the return leg as well.
		    isstop = true;
		    waittimeup -= Time.deltaTime;
		    movement = new Vector2(0,0);
		    return;
	    }
	    
	    
	    if (timedown > 0&&whethermove)
	    {
		    // moveback stays true once set; weapon3 reads it to stop shooting, and it is the
		    // condition for destruction below.
		    moveback = true;
		    direction=new Vector2(-1,1);
		    timedown -= Time.deltaTime;
		    movement = new Vector2(
			    speed.x * direction.x,
			    speed.y * direction.y);
		    return;
	    }
	    if (waittimedown > 0&&whethermove)
	    {
		    waittimedown -= Time.deltaTime;
		    movement = new Vector2(0,0);;
		    return;
	    }

	    // Every phase check also requires whethermove, so clearing the flag after the return leg
	    // has begun reaches this line and destroys the object at once.
	    if (moveback)
	    {
		    Destroy(this.gameObject);
	    }
	} 

	void FixedUpdate()
	{
		// Apply movement to the rigidbody
		GetComponent<Rigidbody2D>().velocity = movement;
	}
}
