/*
 * Turns the character left or right from horizontal input and drives the animator's Forward
 * parameter with the size of that input.
 */
using UnityEngine;


public class CharacterMotion : MonoBehaviour
{
	private Animator animator;

	void Start()
	{
		animator = GetComponent<Animator>();
	}

	void Update()
	{
		float t = Input.GetAxis("Horizontal");

		Vector3 euler = transform.localEulerAngles;
		// At zero input euler.y is left as it was, so the character keeps its last facing.
		if (t < 0f)
		{
			euler.y = 180f;
		}
		else if (t > 0f)
		{
			euler.y = 0f;
		}
		transform.localRotation = Quaternion.Euler(euler);

		animator.SetFloat("Forward", Mathf.Abs(t));
	}
}
