/*
 * Keeps this object at the target's position plus a fixed offset, both in play mode and in the
 * editor.
 */
using UnityEngine;


[ExecuteInEditMode]
public class Follow : MonoBehaviour
{
	public Transform target;
	public Vector3 offset;
	/// <summary>
	/// LateUpdate runs after all Update calls, so the target's position for this frame is used.
	/// </summary>
	void LateUpdate()
	{
		if (target)
		{
			transform.position = target.position + offset;
		}
	}
}
