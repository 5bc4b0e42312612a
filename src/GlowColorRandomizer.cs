/*
 * Each time the object is enabled, the sprite glow is switched on with a random color and a
 * brightness between 2 and 4. It is switched off when the object is disabled.
 */
using UnityEngine;
using SpriteGlow;

[RequireComponent(typeof(SpriteGlowEffect))]
public class GlowColorRandomizer : MonoBehaviour
{
	private SpriteGlowEffect spriteGlow;

	/// <summary>
	/// Awake runs before OnEnable, so the reference is set before its first use.
	/// </summary>
	void Awake()
	{
		spriteGlow = GetComponent<SpriteGlowEffect>();
	}

	void OnEnable()
	{
		spriteGlow.enabled = true;
		spriteGlow.GlowColor = Random.ColorHSV();
		spriteGlow.GlowBrightness = Random.Range(2f, 4f);
	}

	void OnDisable()
	{
		spriteGlow.enabled = false;
	}
}
