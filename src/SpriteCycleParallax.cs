/*
 * Makes a parallax layer from the target's position. It sets the sibling SpriteCycle's position to
 * the target's x times factor.x and its own local y to the target's y times factor.y. When no
 * target is assigned, the main camera is used.
 */
using UnityEngine;


[ExecuteInEditMode]
[RequireComponent(typeof(SpriteCycle))]
public class SpriteCycleParallax : MonoBehaviour
{
	public Transform target;
	public Vector2 factor;
	private SpriteCycle spriteCicle;

	void Awake()
	{
		spriteCicle = GetComponent<SpriteCycle>();
	}

	void Start()
	{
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
			Vector3 pos = transform.localPosition;
			pos.y = target.position.y * factor.y;
			transform.localPosition = pos;
		}
	}
}
