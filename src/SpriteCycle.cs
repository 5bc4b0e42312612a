/*
 * Lays a list of sprites end to end and scrolls them sideways as a wrapping strip. Setting
 * position shifts every sprite, and pieces pushed off one end reappear at the other. It also runs
 * in the editor, and it resets to position 0 on Awake and whenever inspector values change.
 */
using System.Collections.Generic;
using UnityEngine;


[ExecuteInEditMode]
public class SpriteCycle : MonoBehaviour
{
	[Range(0, 1)]
	public float offset;
	public List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>();
	private float totalWidth = 1f;

	private float mPosition;
	public float position
	{
		get
		{
			return mPosition;
		}
		set
		{
			// Dividing by the x scale turns the value into local units; for example, 6 with scale
			// 2 gives 3. A scale of zero or below leaves the value unchanged.
			float scale = transform.localScale.x;
			mPosition = value;
			if (scale > 0f)
			{
				mPosition /= scale;
			}
			Vector3 cursor = Vector3.zero;
			totalWidth = 0f;
			for (int i = 0, imax = spriteRenderers.Count; i < imax; ++i)
			{
				SpriteRenderer sr = spriteRenderers[i];
				if (sr && sr.sprite)
				{
					sr.transform.localPosition = cursor;
					cursor.x += sr.sprite.bounds.size.x;
					totalWidth += sr.sprite.bounds.size.x;
				}
			}
			// The modulo keeps the shift within one strip width. For example, two sprites 4 wide
			// give totalWidth 8, and a position of 19 gives p = 3.
			float p = mPosition % totalWidth;
			for (int i = 0, imax = spriteRenderers.Count; i < imax; ++i)
			{
				SpriteRenderer sr = spriteRenderers[i];
				if (sr && sr.sprite)
				{
					Vector3 pos = sr.transform.localPosition + Vector3.right * p;
					// A sprite pushed fully past the left edge wraps to the right end, and one
					// past the right end wraps to the left. A negative p gives a negative
					// remainder, so the left case handles it.
					if (pos.x <= -sr.sprite.bounds.size.x)
					{
						pos.x += totalWidth;
					}
					else if (pos.x > totalWidth)
					{
						pos.x -= totalWidth;
					}
					// The offset, from 0 to 1, shifts the whole strip left by that fraction of its
					// width.
					pos.x -= offset * totalWidth;
					sr.transform.localPosition = pos;
				}
			}
		}
	}

	void Awake()
	{
		position = 0f;
	}

	void OnValidate()
	{
		position = 0f;
	}
}
