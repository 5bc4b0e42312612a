/*
 * Shapes a beam's 12-point PolygonCollider2D through a series of phases. The public methods
 * prompt, explosion, concentrated, Attack, divergence and suspension each clear the previous
 * phase's flag and set the next, so the phase logic follows that order; destroy removes the beam.
 * Every FixedUpdate rebuilds the polygon from the y0–y11 and x3, x4, x7, x8 fields. It then moves
 * those vertices by a fixed step for the current phase, so shape changes happen once per physics
 * step.
 */
using UnityEngine;

public class laserChangeScript : MonoBehaviour
{
    private laserScript[] Shot;
    float promptTime = 2;
    float explosionTime = 2;
    float concentratedTime = 1.6f;
    float AttackTime = 3;
    float divergenceTime = 1.6f;
    float suspensionTime = 0.4f;
    public Vector2[] points;
    /// <summary>
    /// Over 240 physics steps, reduction1 takes y0 from 0.15 to 0, and reduction2 moves y2 by 0.09,
    /// from 0.13 to 0.04.
    /// </summary>
    float reduction1 = 0.15f / 240;
    float reduction2 = 0.09f / 240;
    float reduction3 = 0.005f;
    float reduction4 = 0.025f / 10;
    float reduction5 = 0.03f;
    float reduction6 = 0.015f;
    public bool isShot = false;
    bool isPrompt = false;
    bool isExplosion = false;
    bool isConcentrated = false;
    bool isAttack = false;
    bool isDivergence = false;
    bool isSuspension = false;
    float y0, y1, y2, y3, y4, y5, y6, y7, y8, y9, y10, y11, x3, x4, x5, x6, x7, x8;
    int k;
    PolygonCollider2D beamCollider;

    private void Awake()
    {
        // Collects the laserScript components on this object and all its ancestors; their isShot
        // values are copied on each physics step.
        Shot = GetComponentsInParent<laserScript>();
    }
    void Start()
    {
        y0 = 0.15f;
        y1 = 0.15f;
        y2 = 0.13f;
        x3 = 4.7f;
        y3 = 0.1f;
        x4 = 5.4f;
        y4 = 0.25f;
        y5 = 0.15f;
        y6 = -0.15f;
        x7 = 5.4f;
        y7 = -0.25f;
        x8 = 4.7f;
        y8 = -0.1f;
        y9 = -0.13f;
        y10 = -0.15f;
        y11 = -0.15f;
        beamCollider = gameObject.GetComponent<PolygonCollider2D>();
    }

    void FixedUpdate()
    {
        // Vertices run along the top edge from x = -6 to x = 6 and back along the bottom edge, so
        // index i mirrors index 11 - i.
        points = new Vector2[12] { new Vector2(-6, y0), new Vector2( 3, y1), new Vector2( 4, y2), new Vector2(x3, y3), new Vector2(x4, y4), new Vector2( 6, y5),
            new Vector2( 6, y6), new Vector2(x7, y7), new Vector2(x8, y8), new Vector2( 4, y9), new Vector2( 3, y10), new Vector2(-6, y11) };
        beamCollider.points = points;
        foreach (laserScript Sho in Shot)
        {
            // With several laserScripts, the last one in the array decides isShot.
            isShot = Sho.isShot;
        }
        if (isPrompt == true)
        {
            // The collider stays off during the prompt phase and comes back on once explosion
            // runs.
            beamCollider.enabled = false;
        }
        if (isPrompt == false && isExplosion == true)
        {
            beamCollider.enabled = true;
        }
        if (isConcentrated == true && isExplosion == false)
        {
            // Each step narrows the beam's section from x = -6 to x = 4 toward the centre line;
            // divergence below widens it by the same amounts.
            y0 = y0 - reduction1;
            y1 = y1 - reduction1;
            y11 = y11 + reduction1;
            y10 = y10 + reduction1;
            y9 = y9 + reduction2;
            y2 = y2 - reduction2;
        }
        if (isAttack == false && isDivergence == true)
        {
            y0 = y0 + reduction1;
            y1 = y1 + reduction1;
            y11 = y11 - reduction1;
            y10 = y10 - reduction1;
            y9 = y9 - reduction2;
            y2 = y2 + reduction2;
        }
        // Collapses the whole polygon toward y = 0 by 0.005 per step while y0 is not negative,
        // which takes about 30 steps from 0.15. Meanwhile x3 and x8 slide 0.03 to the right per
        // step, and x4 and x7 slide 0.015.
        if (isDivergence == false && isSuspension == true && y0 >= 0)
        {
            y0 = y0 - reduction3;
            y1 = y1 - reduction3;
            y2 = y2 - reduction3;
            y3 = y3 - reduction3;
            y4 = y4 - reduction3;
            y5 = y5 - reduction4;
            y6 = y6 + reduction4;
            y7 = y7 + reduction3;
            y8 = y8 + reduction3;
            y9 = y9 + reduction3;
            y10 = y10 + reduction3;
            y11 = y11 + reduction3;
            x3 = x3 + reduction5;
            x4 = x4 + reduction6;
            x7 = x7 + reduction6;
            x8 = x8 + reduction5;
        }
    }

    public void prompt()
    {
        isPrompt = true;
    }
    public void explosion()
    {
        isPrompt = false;
        isExplosion = true;
    }
    public void concentrated()
    {
        isExplosion = false;
        isConcentrated = true;
    }
    public void Attack()
    {
        isConcentrated = false;
        isAttack = true;
    }
    public void divergence()
    {
        isAttack = false;
        isDivergence = true;
    }
    public void suspension()
    {
        isDivergence = false;
        isSuspension = true;
    }
    public void destroy()
    {
        Destroy(gameObject);
    }
}
