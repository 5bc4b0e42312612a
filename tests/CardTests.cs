/*
 * Drives a spell-card deck built by Scene.Deck through key taps, a held Fire2 and simulated time,
 * then checks what each card summons and how long it locks the deck. The tests fix the card order:
 * Q steps back and E steps forward, both wrapping, so from card 0 a Q gives 2 and an E then
 * returns to 0. Card 0 raises a shield with a 30-second cooldown. Card 1 releases the clearing
 * field after about three seconds of charge, with a 40-second cooldown. Card 2 summons the helper,
 * with a 20-second cooldown. Further tests cover a hit cancelling a charge, the shield's stages,
 * the field's lifetime and the helper's aim.
 */
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>Spell cards, the shield, the clearing field and the helper.</summary>
public class CardTests : SceneTest
{
    [Fact]
    public void CardsChargeFireAndCoolDown()
    {
        var (p, cards, xuli) = Scene.Deck();
        var helper = Host.Prefab("liaoji");
        // Assigning liaojis here makes the later card-2 summon produce a child named
        // "liaoji(Clone)".
        xuli.liaojis = helper;
        Scene.Tap(KeyCode.Q);
        Assert.Equal(2, cards.useCard());
        // The expected false, false, true means only the selected card's prefab is shown, here the
        // third.
        Assert.Equal(new[] { false, false, true }, cards.cardPrefabs.Select(c => c.activeSelf));
        Scene.Tap(KeyCode.E);
        Assert.Equal(0, cards.useCard());
        Assert.True(cards.cardPrefabs[0].activeSelf);

        Host.Press("Fire2");
        // Holding Fire2 for 1.1 seconds is enough to fire card 0 and spawn the shield as a child
        // of the player.
        Host.Run(1.1f);
        var shield = Assert.Single(p.transform.children());
        Assert.Equal("Shield(Clone)", shield.name);
        // The range 29.5 to 30 leaves room for the part of the 1.1 seconds that ran after the card
        // fired.
        Assert.InRange(xuli.cd, 29.5f, 30f);
        float charge = xuli.nowTimer[0];
        Host.Run(5f);
        // While the cooldown runs, keeping Fire2 held must not move the charge timer at all.
        Assert.Equal(charge, xuli.nowTimer[0]);
        Host.Release("Fire2");
        // With 25 more seconds the time since firing passes 30, so the next charge can fire.
        Host.Run(25f);

        Scene.Tap(KeyCode.Q);
        Host.Press("Fire2");
        Host.Run(1.1f);
        var summoned = p.transform.children().Single(t => t.name == "liaoji(Clone)");
        // The helper is placed 0.3 above the player and parented to it; alive turns true and the
        // fly clip plays.
        Assert.Equal(p.transform.position + new Vector3(0, 0.3f, 0), summoned.position);
        Assert.True(xuli.alive);
        Assert.Same(xuli.fly, p.music.clip);
        Assert.InRange(xuli.cd, 19.5f, 20f);
    }

    [Fact]
    public void AHitThrowsAwayThePartialCharge()
    {
        var (p, cards, xuli) = Scene.Deck();
        Host.Press("Fire2");
        Host.Run(0.6f);
        // After 0.6 seconds of charging, nowTimer[0] is below 0.5. An onHit state puts it back to
        // 1, and no shield is spawned.
        Assert.True(xuli.nowTimer[0] < 0.5f);
        Host.Play(p.anim, "onHit");
        Host.Frames(2);
        Assert.Equal(1f, xuli.nowTimer[0]);
        Assert.DoesNotContain(p.transform.children(), t => t.name == "Shield(Clone)");
    }

    [Fact]
    public void ShieldLosesAStagePerFiveShotsAndBreaksAfterThirtySeconds()
    {
        // The shield is wired by hand with its Animator, AudioSource and broken clip, then given
        // one frame before any shot arrives.
        var shield = Host.Make("Shield", null, typeof(Animator), typeof(AudioSource), typeof(defend)).GetComponent<defend>();
        shield.shieldAnim = shield.GetComponent<Animator>();
        shield.music = shield.GetComponent<AudioSource>();
        shield.broken = Host.Clip("broken");
        Host.Frame();
        // Five shots empty shieldHp[0], fire the "1to2" trigger and are all consumed; a sixth
        // leaves 4 in shieldHp[1].
        for (int i = 0; i < 5; i++) Scene.Touch(shield, Object.Instantiate(Scene.Shot()));
        Host.Frame();
        Assert.True(Host.Triggered(shield.shieldAnim, "1to2"));
        Assert.Empty(Host.All<ShotScript>());
        Assert.Equal(0, shield.shieldHp[0]);
        Scene.Touch(shield, Object.Instantiate(Scene.Shot()));
        Assert.Equal(4, shield.shieldHp[1]);
        // The shield breaks between 29.5 and 30.1 seconds and leaves the broken clip on its
        // AudioSource.
        Host.Run(29.5f);
        Assert.True(shield);
        Host.Run(0.6f);
        Assert.False(shield);
        Assert.Same(shield.broken, shield.music.clip);
    }

    [Fact]
    public void ClearingFieldGrowsEatsShotsAndGoesAtScaleThirty()
    {
        var field = Host.Make("xiaochu", null, typeof(kuosan));
        Host.Frame();
        // After one frame the scale is 1.05, compared to four decimal places.
        Assert.Equal(1.05f, field.transform.localScale.x, 4);
        var shot = Object.Instantiate(Scene.Shot());
        Scene.Touch(field.GetComponent<kuosan>(), shot);
        Host.Frame();
        Assert.False(shot);
        // Counting every frame, the field is still there after 70 frames and gone after 73.
        Host.Frames(68);
        Assert.True(field);
        Host.Frames(3);
        Assert.False(field);
    }

    [Fact]
    public void HelperFollowsReimuShootsWhatItsEyeSeesAndGoesWhenDead()
    {
        var (p, cards, xuli) = Scene.Deck();
        // With the player at the origin and the helper at (1, 2), both velocity parts must turn
        // negative as the helper closes in.
        p.go.AddComponent<GetReimupo>().Reimu = p.transform;
        var helper = Host.Make("liaoji", p.transform, typeof(Rigidbody2D), typeof(Liaoji), typeof(LiaojiMove));
        helper.GetComponent<Rigidbody2D>().gravityScale = 0;
        helper.transform.position = new Vector3(1, 2, 0);
        var eye = Host.Make("eye", helper.transform, typeof(LiaojiEye)).GetComponent<LiaojiEye>();
        var gun = helper.GetComponent<Liaoji>();
        gun.Eye = eye;
        gun.firPoint = helper.transform;
        gun.bulletTemplate = Scene.Bullet();
        Host.Frames(2);
        Assert.True(helper.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.True(helper.GetComponent<Rigidbody2D>().velocity.y < 0);

        var enemy = Host.Make("Enemy", null, typeof(BoxCollider2D));
        enemy.tag = "Enemy";
        enemy.transform.position = new Vector3(5, 2, 0);
        // Entering the eye's trigger fires one bullet pointing from helper to enemy within 0.1.
        // Staying fires none, and only a fresh enter after an exit fires the second.
        Scene.Touch(eye, enemy.transform);
        Host.Frame();
        var bullet = Assert.Single(Host.All<bulletMover>());
        Assert.True((bullet.dir - (enemy.transform.position - helper.transform.position).normalized).magnitude < 0.1f);
        Scene.Touch(eye, enemy.transform, "OnTriggerStay2D");
        Host.Frame();
        Assert.Single(Host.All<bulletMover>());
        Scene.Touch(eye, enemy.transform, "OnTriggerExit2D");
        Host.Frame();
        Scene.Touch(eye, enemy.transform);
        Host.Frame();
        Assert.Equal(2, Host.All<bulletMover>().Count);

        // Setting Dead on the charge component removes the helper within two frames.
        xuli.Dead = true;
        Host.Frames(2);
        Assert.False(helper);
    }

    [Fact]
    public void XuliAttackChargesAndFiresTheCardChangeCardSelected()
    {
        var (p, cards, xuli) = Scene.Deck();
        Host.Put("Prefabs/xiaochu", Host.Prefab("xiaochu"));
        Scene.Tap(KeyCode.E);
        Assert.Equal(1, cards.useCard());
        Host.Press("Fire2");
        // The player crouches while charging. At 1 second no field exists; by 3.1 seconds one
        // does, the qingchu clip plays, crouch has ended and the cooldown sits near 40.
        Host.Run(1f);
        Assert.True(p.movement.crouch);
        Assert.DoesNotContain(Host.All<Transform>(), t => t.name == "xiaochu(Clone)");
        Host.Run(2.1f);
        Assert.Single(Host.All<Transform>(), t => t.name == "xiaochu(Clone)");
        Assert.Same(xuli.qingchu, p.music.clip);
        Assert.False(p.movement.crouch);
        Assert.InRange(xuli.cd, 39.5f, 40f);
    }
}

static class TransformExtensions
{
    /// <summary>
    /// Lists a transform's direct children except any named "GroundCheck", so checks on spawned
    /// children are not thrown off by that child.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<Transform> children(this Transform t) =>
        Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.name != "GroundCheck");
}
