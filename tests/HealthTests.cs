/*
 * Exercises the player's HealthScript through trigger contacts with shots, items and tagged stage
 * objects. Damage is gated by the animator: a shot during the onHit state does nothing, while one
 * in the Remu state lands. Level loads are read from Host.Levels, and the health bar's fill
 * follows hp out of four.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

/// <summary>Reimu's health, the health bar and the stage triggers.</summary>
public class HealthTests : SceneTest
{
    [Fact]
    public void EnemyShotsHurtUntilDeathAsksForTheDeathScene()
    {
        var p = Scene.Reimu();
        var bar = Host.Make("HealthBar", null, typeof(Image), typeof(HealthBar));
        bar.GetComponent<HealthBar>().es = p.health;
        Host.Frame();
        var shot = Object.Instantiate(Scene.Shot());
        Scene.Touch(p.health, shot);
        // hitted turns true on contact before any frame runs. The hp loss, shot removal and onHit
        // trigger show after one frame.
        Assert.True(p.health.hitted);
        Host.Frame();
        Assert.Equal(3, p.health.hp);
        Assert.False(shot);
        Assert.True(Host.Triggered(p.anim, "onHit"));
        // A fill of 0.75 is hp 3 of 4.
        Assert.Equal(0.75f, bar.GetComponent<Image>().fillAmount);

        // While onHit plays no damage applies, so hp stays at 3.
        Host.Play(p.anim, "onHit");
        Host.Frame();
        Scene.Touch(p.health, Object.Instantiate(Scene.Shot()));
        Assert.Equal(3, p.health.hp);

        Host.Play(p.anim, "Remu");
        Host.Frame();
        var bullet = Object.Instantiate(Scene.Bullet());
        // Damage 3 takes hp from 3 to 0, which sets Die, loads "Death" and empties the bar.
        bullet.damage = 3;
        Scene.Touch(p.health, bullet);
        Host.Frame();
        Assert.Equal(0, p.health.hp);
        Assert.False(bullet);
        Assert.True(p.anim.GetBool("Die"));
        Assert.Equal(new[] { "Death" }, Host.Levels);
        Assert.Equal(0f, bar.GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void StageTriggersSetTheirFlagsAndVanish()
    {
        var p = Scene.Reimu();
        Host.Frame();
        // Pairs each trigger tag with the flag it must set. Every flag starts false and turns true
        // after contact and one frame, and the trigger is destroyed.
        var flags = new (string tag, System.Func<bool> flag)[]
        {
            ("trigger1", () => p.health.BossActive), ("trigger2", () => p.health.whetherMove2), ("trigger3", () => p.health.whetherMove3),
            ("trigger4", () => p.health.whetherMove4), ("trigger5", () => p.health.whetherMove5), ("trigger6", () => p.health.whetherMove6),
            ("trigger7", () => p.health.whetherMove7), ("trigger8", () => p.health.whetherMove8), ("trigger9", () => p.health.showTime),
        };
        foreach (var (tag, flag) in flags)
        {
            var trigger = Scene.Thing(tag, typeof(BoxCollider2D));
            Assert.False(flag());
            Scene.Touch(p.health, trigger.transform);
            Host.Frame();
            Assert.True(flag());
            Assert.False(trigger);
        }
        // The end and back triggers load "end" and then "StartMenu", in contact order.
        Scene.Touch(p.health, Scene.Thing("end", typeof(BoxCollider2D)).transform);
        Scene.Touch(p.health, Scene.Thing("back", typeof(BoxCollider2D)).transform);
        Assert.Equal(new[] { "end", "StartMenu" }, Host.Levels);
    }

    [Fact]
    public void HealingOnlyBelowFullAndNailsAndHairBallsHurt()
    {
        var p = Scene.Reimu();
        Host.Frame();
        var heart = Scene.Thing("hp+", typeof(BoxCollider2D));
        // At full hp of 4 a heart heals nothing and is left in place.
        Scene.Touch(p.health, heart.transform);
        Host.Frame();
        Assert.Equal(4, p.health.hp);
        Assert.True(heart);

        var hairBall = Scene.Thing("hairBall", typeof(BoxCollider2D), typeof(hairBallSelfDamage));
        // A hair ball takes 2 hp, from 4 to 2, and is destroyed. The same heart then heals 1 and
        // is removed.
        Scene.Touch(p.health, hairBall.transform);
        Host.Frame();
        Assert.Equal(2, p.health.hp);
        Assert.False(hairBall);
        Scene.Touch(p.health, heart.transform);
        Host.Frame();
        Assert.Equal(3, p.health.hp);
        Assert.False(heart);

        var nail = Scene.Thing("nail", typeof(BoxCollider2D), typeof(nailSelfDamageScript));
        // A nail drops hp to zero or below without being destroyed, and Death is loaded exactly
        // once.
        Scene.Touch(p.health, nail.transform);
        Host.Frame();
        Assert.True(p.health.hp <= 0);
        Assert.True(nail);
        Assert.Equal("Death", Host.Levels.Single());
    }
}
