using UnityEngine;

public class speedUP : MonoBehaviour
{ 
	public PlayerMovement move;

	// Use this for initialization
	void Start()
	{
		
	} 
	
	// Update is called once per frame
	void Update()
	{ 
	} 

	/// <summary>
	/// Any trigger contact at all removes the pickup; the collider is not checked.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collision)
	{
		Destroy(this.gameObject);
	}
}
