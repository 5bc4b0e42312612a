/*
 * Covers visual and utility behaviours: wrapping parallax background strips, two camera followers,
 * self-destroying and spinning objects, sprite glow, a wheel controller and a room-transition
 * logger. Strip builds each background inactive, wires it through Host.Set and only then activates
 * it, so its start-up code sees the sprite list. Each later step moves the camera, runs one frame
 * and reads rounded sprite positions. The other tests advance Host time in steps chosen to land
 * just either side of a lifetime or switch point.
 */
using System.Linq;
using SpriteGlow;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>Scrolling backgrounds, camera follow, short-lived objects, glow, the wheel and the room log.</summary>
public class EffectTests : SceneTest
{
    /// <summary>A strip of two 10-wide sprites, wired before it wakes, as a scene load does.</summary>
    static (GameObject strip, Transform[] sprites) Strip(System.Type cycle, System.Type parallax)
    {
        var strip = Host.Make("strip");
        // Staying inactive while spriteRenderers is set keeps the components from waking before
        // they are wired.
        strip.SetActive(false);
        var renderers = Enumerable.Range(0, 2).Select(i => Host.Make("bg" + i, strip.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>()).ToList();
        foreach (var r in renderers) r.sprite = Host.Sprite("bg", 10, 5);
        strip.AddComponent(parallax);
        Host.Set(strip.GetComponent(cycle), "spriteRenderers", renderers);
        strip.SetActive(true);
        return (strip, renderers.Select(r => r.transform).ToArray());
    }

    /// <summary>
    /// Rounds to three decimals so wrapped positions compare exactly despite float error.
    /// </summary>
    static float[] Xs(Transform[] sprites) => sprites.Select(t => (float)System.Math.Round(t.localPosition.x, 3)).ToArray();

    [Fact]
    public void BackgroundStripsWrapAndFollowTheCameraByTheirFactors()
    {
        var camera = Host.Make("Main Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        var (strip, sprites) = Strip(typeof(SpriteCycle), typeof(SpriteCycleParallax));
        var (strip1, sprites1) = Strip(typeof(SpriteCycle1), typeof(SpriteCycleParallax1));
        Assert.Equal(new[] { 0f, 10f }, Xs(sprites));
        foreach (var s in new Component[] { strip.GetComponent<SpriteCycleParallax>(), strip1.GetComponent<SpriteCycleParallax1>() })
            Host.Set(s, "factor", new Vector2(0.5f, 0.25f));
        // With factor (0.5, 0.25), a camera at (46, 2) gives a vertical shift of 2 × 0.25 = 0.5
        // and a horizontal shift of 23. The expected 3 and 13 are 23 less the 20 units of two
        // 10-wide sprites.
        camera.transform.position = new Vector3(46, 2, 0);
        Host.Frame();
        // The parallax picks up the tagged main camera as its target on the first frame.
        Assert.Equal(camera.transform, strip.GetComponent<SpriteCycleParallax>().target);
        Assert.Equal(new[] { 3f, 13f }, Xs(sprites));
        Assert.Equal(new[] { 3f, 13f }, Xs(sprites1));
        Assert.Equal(0.5f, strip.transform.localPosition.y);
        Assert.Equal(0.5f, strip1.transform.localPosition.y);
        // A camera at 30 gives a shift of 15. The first sprite is expected at 15 and the second at
        // 5, that is 25 less 20.
        camera.transform.position = new Vector3(30, 0, 0);
        Host.Frame();
        Assert.Equal(new[] { 15f, 5f }, Xs(sprites));
        camera.transform.position = new Vector3(-30, 0, 0);
        Host.Frame();
        Assert.Equal(new[] { 5f, -5f }, Xs(sprites1));
        // Setting offset and position takes effect without a frame: offset 0.5 at position 0 puts
        // the sprites at -10 and 0.
        strip.GetComponent<SpriteCycle>().offset = 0.5f;
        strip.GetComponent<SpriteCycle>().position = 0;
        Assert.Equal(new[] { -10f, 0f }, Xs(sprites));
    }

    [Fact]
    public void FollowersKeepTheirOffset()
    {
        var target = Host.Make("Reimu");
        var follow = Host.Make("camera", null, typeof(Follow)).GetComponent<Follow>();
        var pinned = Host.Make("camera2", null, typeof(follownew)).GetComponent<follownew>();
        follow.target = pinned.target = target.transform;
        follow.offset = pinned.offset = new Vector3(1, 2, -10);
        target.transform.position = new Vector3(5, 3, 0);
        Host.Frame();
        // Follow adds the whole offset, (5, 3) + (1, 2) = (6, 5). follownew adds only x and z and
        // keeps y at the offset's 2.
        Assert.Equal(new Vector3(6, 5, -10), follow.transform.position);
        Assert.Equal(new Vector3(6, 2, -10), pinned.transform.position);
    }

    [Fact]
    public void ShortLivedObjectsGoAndSpinnersTurn()
    {
        var second = Host.Make("flash", null, typeof(Destroy));
        var bullet = Host.Make("bullet", null, typeof(bulltDestory));
        var spinner = Host.Make("r", null, typeof(r));
        var slow = Host.Make("zhuan", null, typeof(zhuan));
        Host.Frames(5);
        // Over five frames, r turns to 108 degrees and zhuan to 18, six times slower.
        Assert.Equal(108f, spinner.transform.eulerAngles.z, 1);
        Assert.Equal(18f, slow.transform.eulerAngles.z, 1);
        // Destroy removes its object between 0.9 and 1.1 seconds. bulltDestory removes its object
        // between 4.9 and 5.1 seconds of total time.
        Host.Run(0.9f);
        Assert.True(second);
        Host.Run(0.2f);
        Assert.False(second);
        Host.Run(3.8f);
        Assert.True(bullet);
        Host.Run(0.2f);
        Assert.False(bullet);

        var shot = Host.Make("shot", null, typeof(Destroyparticle)).GetComponent<Destroyparticle>();
        shot.transform.position = new Vector3(2, 3, 0);
        shot.explosion = Host.Prefab("explosion");
        // A wall contact spawns nothing. An Enemy contact spawns the explosion at the shot's
        // position and leaves the shot alive.
        Scene.Touch(shot, Scene.Thing("wall", typeof(BoxCollider2D)).transform);
        Assert.Null(Host.Find("explosion(Clone)"));
        Scene.Touch(shot, Scene.Thing("Enemy", typeof(BoxCollider2D)).transform);
        Assert.Equal(new Vector3(2, 3, 0), Host.Find("explosion(Clone)").transform.position);
        Assert.True(shot);
    }

    [Fact]
    public void GlowTakesARandomColourWhenEnabledAndTheTestBehaviourStepsThroughItsSettings()
    {
        var glow = Host.Make("glow", null, typeof(SpriteRenderer), typeof(GlowColorRandomizer));
        // Adding the randomizer brings an enabled SpriteGlowEffect with brightness between 2 and
        // 4. Disabling and re-enabling the randomizer switches the effect off and on and picks a
        // new colour.
        var effect = glow.GetComponent<SpriteGlowEffect>();
        Assert.NotNull(effect);
        Assert.True(effect.enabled);
        Assert.InRange(effect.GlowBrightness, 2f, 4f);
        var colour = effect.GlowColor;
        glow.GetComponent<GlowColorRandomizer>().enabled = false;
        Assert.False(effect.enabled);
        glow.GetComponent<GlowColorRandomizer>().enabled = true;
        Assert.True(effect.enabled);
        Assert.NotEqual(colour, effect.GlowColor);

        var test = Host.Make("test", null, typeof(SpriteRenderer), typeof(TestSpriteGlowBehaviour));
        Host.Frame();
        var added = test.GetComponent<SpriteGlowEffect>();
        Assert.True(added.enabled);
        // The test behaviour changes one setting every half second, in order: off, on, outline
        // width 5, draw outside on, then off, red, brightness 1.5, and finally removal of the
        // effect.
        Host.Run(0.5f);
        Assert.False(added.enabled);
        Host.Run(0.5f);
        Assert.True(added.enabled);
        Host.Run(0.5f);
        Assert.Equal(5, added.OutlineWidth);
        Host.Run(0.5f);
        Assert.True(added.DrawOutside);
        Host.Run(0.5f);
        Assert.False(added.DrawOutside);
        Host.Run(0.5f);
        Assert.Equal(Color.red, added.GlowColor);
        Host.Run(0.5f);
        Assert.Equal(1.5f, added.GlowBrightness);
        Host.Run(0.5f);
        Assert.Null(test.GetComponent<SpriteGlowEffect>());
    }

    [Fact]
    public void WheelSpinsUpToItsCapAndDrivesTheMotionMaterial()
    {
        var wheel = Host.Make("wheel", null, typeof(Rigidbody), typeof(ExampleWheelController));
        var blur = Host.Make("blur", null, typeof(Renderer)).GetComponent<Renderer>();
        var controller = wheel.GetComponent<ExampleWheelController>();
        controller.acceleration = 50;
        controller.motionVectorRenderer = blur;
        int motion = Shader.PropertyToID("_MotionAmount");
        // Holding Up for 0.2 seconds gives about -9 angular x and a motion amount near 0.09. By
        // 3.2 seconds the spin holds at the -100 cap and the amount at 0.25.
        Host.Press(KeyCode.UpArrow);
        Host.Run(0.2f);
        Assert.Equal(-9f, wheel.GetComponent<Rigidbody>().angularVelocity.x, 1);
        Assert.Equal(0.09f, blur.material.GetFloat(motion), 2);
        Host.Run(3f);
        Assert.Equal(-100f, wheel.GetComponent<Rigidbody>().angularVelocity.x, 1);
        Assert.Equal(0.25f, blur.material.GetFloat(motion));
        Host.Release(KeyCode.UpArrow);
        // Holding Down for 2.6 seconds reverses the spin past 25 and flips the amount to -0.25.
        Host.Press(KeyCode.DownArrow);
        Host.Run(2.6f);
        Assert.True(wheel.GetComponent<Rigidbody>().angularVelocity.x > 25f);
        Assert.Equal(-0.25f, blur.material.GetFloat(motion));
    }

    [Fact]
    public void RoomTransitionsLogCurrentAndPreviousRoom()
    {
        var rooms = Host.Make("rooms", null, typeof(RoomsEventsExample)).GetComponent<RoomsEventsExample>();
        // Each callback logs one line, with the current room first and the previous room second.
        rooms.StartedRoomTransition(2, 1);
        rooms.FinishedRoomTransition(2, 1);
        Assert.Equal(new[] { "Started Room Transition - Current Room:2 - Previous Room:1", "Finished Room Transition - Current Room:2 - Previous Room:1" }, Host.Log);
    }
}
