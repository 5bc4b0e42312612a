/*
 * Each frame, feeds target.x × factor.x to SpriteCycle1 as its scroll position and sets this
 * object's local y to target.y × factor.y. The target defaults to the main camera.
 */
using UnityEngine;
[ExecuteInEditMode]
[RequireComponent(typeof(SpriteCycle1))]
public class SpriteCycleParallax1 : MonoBehaviour 
{
	public Transform target;
	public Vector2 factor;

	private SpriteCycle1 spriteCicle;

	void Awake()
	{
		spriteCicle = GetComponent<SpriteCycle1>();
	}

	void Start()
	{
		// Only fills in the target when none was assigned and a main camera exists.
		if (!target && Camera.main)
		{
			target = Camera.main.transform;
		}
	}

	void Update()
	{
		if (target && spriteCicle)
		{
			spriteCicle.position = target.position.x * factor.x;
            var newlocalPos = transform.localPosition;
            newlocalPos.y = target.position.y * factor.y;
            transform.localPosition = newlocalPos;
        }
	}
}
