// Stand-ins for two outside libraries that no registry here serves: SpriteGlow and DOTween.
// They are not those libraries: only what the game's scripts name.
using UnityEngine;

namespace SpriteGlow
{
    /// <summary>The glow effect's settings, kept as state.</summary>
    public class SpriteGlowEffect : MonoBehaviour
    {
        public Color GlowColor = Color.white;
        public float GlowBrightness = 2f;
        public int OutlineWidth = 1;
        public bool DrawOutside;
    }
}

namespace DG.Tweening
{
    /// <summary>Named by laserMove's using only.</summary>
    public static class DOTween { }
}
