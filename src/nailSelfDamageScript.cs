using UnityEngine;

public class nailSelfDamageScript : MonoBehaviour
{
	/// <summary>
	/// Defaults to 99 and is only held here; nothing in this class reads or applies it.
	/// </summary>
	public int damage = 99;

	// Use this for initialization
	void Start()
	{
		
	} 
	
	// Update is called once per frame
	void Update()
	{
		
	} 
}
