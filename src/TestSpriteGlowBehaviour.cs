using System.Collections;
using UnityEngine;
using SpriteGlow;

public class TestSpriteGlowBehaviour : MonoBehaviour
{
	/// <summary>
	/// Adds the effect, then changes one setting every half second, about four seconds in all, then
	/// removes it.
	/// </summary>
	IEnumerator Start()
	{
		// Setup
		SpriteGlowEffect spriteGlow = gameObject.AddComponent<SpriteGlowEffect>();
		yield return new WaitForSeconds( .5f );

		// Disable
		spriteGlow.enabled = false;
		yield return new WaitForSeconds( .5f );

		// Re-enable
		spriteGlow.enabled = true;
		yield return new WaitForSeconds( .5f );

		// Change Outline Width
		spriteGlow.OutlineWidth = 5;
		yield return new WaitForSeconds( .5f );

		// Draw outside
		spriteGlow.DrawOutside = true;
		yield return new WaitForSeconds( .5f );

		// Draw on the sprites itself
		spriteGlow.DrawOutside = false;
		yield return new WaitForSeconds( .5f );

		// Change line color
		spriteGlow.GlowColor = Color.red;
		yield return new WaitForSeconds( .5f );

		// Change brightness
		spriteGlow.GlowBrightness = 1.5f;
		yield return new WaitForSeconds( .5f );

		// Clean
		Destroy( spriteGlow );
	}
}
