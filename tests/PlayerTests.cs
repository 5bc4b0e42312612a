/*
 * Drives Reimu's controller, movement, health and attack scripts, plus the smaller PlayerCtrl,
 * CharacterMotion and display scripts, by holding axes, buttons and keys on Host and running time.
 * Scene.Reimu builds a grounded Reimu with her scripts wired to one another. The tests then read
 * velocity, gravity scale, facing, animator parameters and triggers, the audio clip and spawned
 * shots. Animator states are forced with Host.Play, so each combo step and the hit state can be
 * entered directly.
 */
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>Running, jumping, crouching, the simple controllers and the attack combo.</summary>
public class PlayerTests : SceneTest
{
    [Fact]
    public void ReimuRunsFlipsJumpsAndCrouches()
    {
        var p = Scene.Reimu();
        int landed = 0;
        var crouched = new System.Collections.Generic.List<bool>();
        // The listeners count landings and record each crouch change in order.
        p.controller.OnLandEvent.AddListener(() => landed++);
        p.controller.OnCrouchEvent.AddListener(crouched.Add);
        var crouchCollider = Host.Make("CrouchCollider", p.transform, typeof(BoxCollider2D));
        // m_CrouchDisableCollider is set by name; crouching should disable it.
        Host.Set(p.controller, "m_CrouchDisableCollider", crouchCollider.GetComponent<BoxCollider2D>());
        Host.Frame();
        // The first frame finds the ground under the check point and raises the land event once.
        Assert.True(p.controller.m_Grounded);
        Assert.Equal(1, landed);

        Host.Axis("Horizontal", 1);
        Host.Run(1f);
        // The run speed is 4 units/s, and after a second x has passed 2.
        Assert.Equal(4f, p.body.velocity.x, 2);
        Assert.True(p.transform.position.x > 2f);
        Assert.True(p.anim.GetBool("Remu2RunRight"));
        Assert.Same(p.movement.run, p.music.clip);
        Assert.True(p.music.isPlaying);

        Host.Axis("Horizontal", -1);
        Host.Run(0.1f);
        // Reversing the axis flips facing and the x scale within 0.1 s.
        Assert.False(p.controller.m_FacingRight);
        Assert.True(p.transform.localScale.x < 0);

        Host.Axis("Horizontal", 0);
        Host.Press("Jump");
        Host.Frame();
        // On the jump frame gravity is off and vy is 5; gravity stays 0 for at least 0.2 s and is
        // back to 3 by 0.3 s.
        Assert.Equal(0f, p.body.gravityScale);
        Assert.Equal(5f, p.body.velocity.y, 3);
        Assert.Same(p.movement.Aujump, p.music.clip);
        Host.Run(0.2f);
        Assert.Equal(0f, p.body.gravityScale);
        Host.Run(0.1f);
        Assert.Equal(3f, p.body.gravityScale);
        Host.Release("Jump");
        Host.Run(1f);
        Assert.True(p.controller.m_Grounded);
        // After release and a second of falling, Reimu has landed a second time.
        Assert.Equal(2, landed);

        // With a 0.01 s frame, a 0.3 s held jump, a landing and a fresh press checked over four
        // frames, gravity again starts at 0; afterwards the frame time goes back to 0.02.
        Host.frameTime = 0.01f;
        Host.Press("Jump");
        Host.Run(0.3f);
        Host.Release("Jump");
        Host.Frame();
        Host.Run(1f);
        Host.Press("Jump");
        Host.Frames(4);
        Assert.Equal(0f, p.body.gravityScale);
        Host.Release("Jump");
        Host.frameTime = 0.02f;
        Host.Run(1f);

        Host.Press("Crouch");
        Host.Axis("Horizontal", 1);
        Host.Run(1f);
        // Crouching scales run speed by 0.36: 4 × 0.36 = 1.44 units/s.
        Assert.Equal(4f * 0.36f, p.body.velocity.x, 2);
        Assert.False(crouchCollider.GetComponent<BoxCollider2D>().enabled);
        Host.Release("Crouch");
        Host.Run(0.1f);
        Assert.True(crouchCollider.GetComponent<BoxCollider2D>().enabled);
        // One event fires on entering the crouch (true) and one on leaving it (false).
        Assert.Equal(new[] { true, false }, crouched);
    }

    [Fact]
    public void GroundCheckCountsOnlyTheGroundLayers()
    {
        var p = Scene.Reimu();
        // Layer 0 is outside the mask 1 << 8, so the check finds nothing and the airborne jump
        // trigger fires.
        Host.Find("ground").layer = 0;
        Host.Frame();
        Assert.False(p.controller.m_Grounded);
        Assert.True(Host.Triggered(p.anim, "Remu2Jump"));
        // With isPlayer off and no animator, one more frame must pass without a script error,
        // which SceneTest's Dispose checks.
        p.controller.isPlayer = false;
        p.controller.m_Anim = null;
        Host.Frame();
    }

    [Fact]
    public void WhileHitInputIsIgnoredAndTheHitSoundPlaysOnce()
    {
        var p = Scene.Reimu();
        Host.Frame();
        // Forces the onHit state for 0.5 s.
        Host.Play(p.anim, "onHit", 0.5f);
        Host.Axis("Horizontal", 1);
        // While hit, input is ignored: x stays 0, and the hit clip has played exactly once over
        // 0.4 s of frames.
        Host.Run(0.4f);
        Assert.True(p.movement.ifOnHit);
        Assert.Equal(0f, p.transform.position.x, 3);
        Assert.Same(p.movement.hit, p.music.clip);
        Assert.Equal(1, Host.Plays(p.music));
        Host.Run(0.2f);
        // When the state ends, notOnHit fires; back in Remu, ifOnHit clears and input moves Reimu
        // again.
        Assert.True(Host.Triggered(p.anim, "notOnHit"));
        Host.Play(p.anim, "Remu");
        Host.Run(0.5f);
        Assert.False(p.movement.ifOnHit);
        Assert.True(p.transform.position.x > 0.5f);
    }

    [Fact]
    public void DisplayShowsItsSpriteWhileCrouchIsHeld()
    {
        var mark = Host.Make("mark", null, typeof(SpriteRenderer));
        Host.Make("display", null, typeof(display)).GetComponent<display>().tttt = mark.transform;
        Host.Frame();
        // The mark's renderer is off until Crouch is held, and off again one frame after release.
        Assert.False(mark.GetComponent<SpriteRenderer>().enabled);
        Host.Press("Crouch");
        Host.Frames(3);
        Assert.True(mark.GetComponent<SpriteRenderer>().enabled);
        Host.Release("Crouch");
        Host.Frame();
        Assert.False(mark.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void PlayerCtrlWalksTheWayOfTheArrowAndUpAddsForce()
    {
        var go = Host.Make("Reimu", null, typeof(Rigidbody2D), typeof(Animator));
        go.GetComponent<Rigidbody2D>().gravityScale = 0;
        var ctrl = go.AddComponent<PlayerCtrl>();
        ctrl.m_Anim = go.GetComponent<Animator>();
        Host.Press(KeyCode.RightArrow);
        Host.Run(1f);
        // PlayerCtrl walks at 2 units/s: 1 s right reaches x 2, and 0.5 s left returns to 1 with
        // the body turned 180° about y.
        Assert.Equal(2f, go.transform.position.x, 2);
        Assert.True(ctrl.m_Anim.GetBool("Remu2Run"));
        Host.Release(KeyCode.RightArrow);
        Host.Frame();
        Assert.False(ctrl.m_Anim.GetBool("Remu2Run"));
        Host.Press(KeyCode.LeftArrow);
        Host.Run(0.5f);
        Assert.Equal(180f, go.transform.eulerAngles.y, 2);
        Assert.Equal(1f, go.transform.position.x, 2);
        Host.Release(KeyCode.LeftArrow);
        Host.Press(KeyCode.UpArrow);
        Host.Run(0.1f);
        // Up adds upward force, so vy passes 2 within 0.1 s.
        Assert.True(go.GetComponent<Rigidbody2D>().velocity.y > 2f);
    }

    [Fact]
    public void CharacterMotionFacesByTheAxisSign()
    {
        var go = Host.Make("Character", null, typeof(Animator), typeof(CharacterMotion));
        Host.Axis("Horizontal", -0.5f);
        Host.Frame();
        // Facing follows the sign of the axis and Forward gets its magnitude (0.5 for -0.5); an
        // axis of 0 keeps the last facing.
        Assert.Equal(180f, go.transform.localEulerAngles.y, 2);
        Assert.Equal(0.5f, go.GetComponent<Animator>().GetFloat("Forward"));
        Host.Axis("Horizontal", 0);
        Host.Frame();
        Assert.Equal(180f, go.transform.localEulerAngles.y, 2);
        Host.Axis("Horizontal", 1);
        Host.Frame();
        Assert.Equal(0f, go.transform.localEulerAngles.y, 2);
        Assert.Equal(1f, go.GetComponent<Animator>().GetFloat("Forward"));
    }

    /// <summary>
    /// One full Fire1 press: a frame down, then a frame up.
    /// </summary>
    static void Fire()
    {
        Host.Press("Fire1");
        Host.Frame();
        Host.Release("Fire1");
        Host.Frame();
    }

    /// <summary>Reimu with her attack combo and her gun.</summary>
    static Player Armed()
    {
        var p = Scene.Reimu();
        // The combo script shares Reimu's animator, and the gun targets her own transform, so
        // shots start at her position.
        p.go.AddComponent<remuShootScript>().m_Anim = p.anim;
        var gun = p.go.AddComponent<WeaponScript>();
        gun.shotPrefab = Scene.Shot("playerShot");
        gun.target = p.transform;
        return p;
    }

    [Fact]
    public void Fire1ChainsTheComboAndShootsAlongTheFacing()
    {
        // The clips are stored under the names the combo looks up, so the played clip can be
        // checked by name.
        Host.Put("shot1", Host.Clip("shot1"));
        Host.Put("shot2", Host.Clip("shot2"));
        var p = Armed();
        Host.Frame();

        Fire();
        Assert.True(Host.Triggered(p.anim, "Attack1"));
        Assert.Equal("shot1", p.music.clip.name);
        // The first attack spawns exactly one shot at Reimu, and two frames later it moves right
        // at 15 units/s.
        var shot = Assert.Single(Host.All<ShotScript>());
        Assert.Equal(p.transform.position, shot.transform.position);
        Host.Frames(2);
        Assert.Equal(new Vector2(15, 0), shot.GetComponent<Rigidbody2D>().velocity);

        // Each combo step is entered by forcing its animator state: in attack1, Fire1 gives
        // Attack2 with shot2 and no new shot; a second later in attack2, Attack3 fires a second
        // shot.
        Host.Play(p.anim, "attack1");
        Fire();
        Assert.True(Host.Triggered(p.anim, "Attack2"));
        Assert.Equal("shot2", p.music.clip.name);
        Assert.Single(Host.All<ShotScript>());
        Host.Run(1f);
        Host.Play(p.anim, "attack2");
        Fire();
        Assert.True(Host.Triggered(p.anim, "Attack3"));
        Assert.Equal(2, Host.All<ShotScript>().Count);
        Host.Play(p.anim, "attack3");
        // In attack3, with Attack1 reset so its check starts clear, Fire1 restarts the combo at
        // Attack1.
        p.anim.ResetTrigger("Attack1");
        Fire();
        Assert.True(Host.Triggered(p.anim, "Attack1"));
        Host.Run(4f);
        // Four seconds later the first shot has been destroyed.
        Assert.False(shot);
    }

    [Fact]
    public void ShotsFlyLeftWhenReimuFacesLeftAndAFinishedAttackReturnsToIdle()
    {
        var p = Armed();
        // A negative x scale means facing left, so the shot flies at -15 and is mirrored.
        p.transform.localScale = new Vector3(-1, 1, 1);
        Fire();
        Host.Frames(2);
        var shot = Assert.Single(Host.All<ShotScript>());
        Assert.Equal(new Vector2(-15, 0), shot.GetComponent<Rigidbody2D>().velocity);
        Assert.True(shot.transform.localScale.x < 0);
        // Once attack1 plays out its 0.3 s, the Attack2Remu trigger fires.
        Host.Play(p.anim, "attack1", 0.3f);
        Host.Run(0.3f);
        Assert.True(Host.Triggered(p.anim, "Attack2Remu"));
    }
}
