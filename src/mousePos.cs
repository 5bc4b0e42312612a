/*
 * Copies the screen-space mouse position into mousePosition each frame and logs it while the left
 * button is held.
 */
using UnityEngine;

public class mousePos : MonoBehaviour
{
	public Vector2 mousePosition;

	private void Start()
	{
	}

	private void Update()
	{
		this.mousePosition = Input.mousePosition;
		if (Input.GetMouseButton(0))
		{
			Debug.Log(this.mousePosition);
		}
	}
}
