/*
 * Lays the listed sprites end to end and scrolls them as one looping strip, driven by the position
 * property. The layout is rebuilt on every assignment, and edit mode is included.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class SpriteCycle1 : MonoBehaviour
{
    public List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>();
    [Range(0, 1)]
    public float offset;
    /// <summary>
    /// Summed width of all valid sprites, recomputed on every position set.
    /// </summary>
    float totalWidth = 1;

    private float mPosition;
    
    /// <summary>
    /// The setter divides by a positive x scale, puts sprites back at 0, w1, w1+w2, … and shifts
    /// all of them by position mod totalWidth. A sprite pushed past either end wraps by totalWidth.
    /// Example: three sprites 2 wide, position 7, scale 1 gives posMod 1 and x = 1, 3, 5. Position
    /// -7 gives posMod -1 (C# % keeps the sign) and x = -1, 1, 3.
    /// </summary>
    public float position
    {
        get
        {
            return mPosition;
        }
        set
        {
            float scale = transform.localScale.x;
            mPosition = value;
            if (scale > 0) mPosition /= scale;
            Vector3 currPosition = Vector3.zero;
            totalWidth = 0;

            for (int i = 0; i < spriteRenderers.Count; ++i)
            {
                SpriteRenderer sr = spriteRenderers[i];
                // Entries that are null or have no sprite are skipped. With none valid, totalWidth
                // stays 0 and nothing is moved.
                if (sr && sr.sprite)
                {
                    sr.transform.localPosition = currPosition;
                    currPosition.x += sr.sprite.bounds.size.x;
                    totalWidth += sr.sprite.bounds.size.x;
                }
            }

            float posMod = mPosition % totalWidth;
            for (int i = 0; i < spriteRenderers.Count; ++i)
            {
                SpriteRenderer sr = spriteRenderers[i];
                if (sr && sr.sprite)
                {
                    Vector3 pos = sr.transform.localPosition + Vector3.right * posMod;
                    if (pos.x <= -sr.sprite.bounds.size.x)
                    {
                        pos.x += totalWidth;
                    }
                    else if (pos.x > totalWidth)
                    {
                        pos.x -= totalWidth;
                    }
                    // Offset is a 0–1 fraction of the strip's width that shifts every sprite left.
                    pos.x -= offset * totalWidth;
                    sr.transform.localPosition = pos;
                }
            }
        }
    }

    void Awake()
    {
        // Awake and OnValidate re-run the layout at position 0, so Inspector edits rebuild it.
        position = 0;
    }

    void OnValidate()
    {
        position = 0;
    }
}
