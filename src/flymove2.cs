/*
 * Drives a single out-and-back flight controlled by the HealthScript flag whetherMove2. As long as
 * the flag holds, the object travels down-right for timeup seconds, stops for waittimeup, comes
 * back up-left for timedown seconds, stops for waittimedown, and then destroys itself. Velocity is
 * chosen in Update and handed to the Rigidbody2D in FixedUpdate through movement. xiaoguaiweapon2
 * reads isstop and moveback to decide when it may fire.
 */
using UnityEngine;

public class flymove2 : MonoBehaviour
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
	    whethermove = move.whetherMove2;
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
		    // isstop becomes true on reaching the first pause and is never reset, so it marks that
		    // the outbound leg is over.
		    isstop = true;
		    waittimeup -= Time.deltaTime;
		    movement = new Vector2(0,0);
		    return;
	    }
	    
	    
	    if (timedown > 0&&whethermove)
	    {
		    // moveback is raised on the way back and never lowered; it blocks xiaoguaiweapon2 from
		    // shooting and later triggers destruction.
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

	    // With whetherMove2 false, Update skips every phase, so a mover already on its return leg
	    // is destroyed here immediately.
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
