/*
 * Runs three boss scenarios on the Host and Scene helpers. Each test builds its objects and wires
 * their fields by hand, advances simulated time with Host.Run, Host.Frame and Host.Frames, and
 * then checks positions, flags, bullet counts and collider points at fixed moments. The first
 * follows the laser stage from the player reaching it to the boss's hp hitting zero. The second
 * calls the beam's phase methods in turn, and the third wakes the final boss through trigger1.
 */
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>The laser boss stage and the final boss.</summary>
public class BossTests : SceneTest
{
    [Fact]
    public void LaserBossLocksThePlayerWakesFollowsAndFiresOnce()
    {
        var p = Scene.Reimu();
        var camera = Host.Make("LaserCamera");
        camera.transform.position = new Vector3(10, 0, 0);
        var boss = Host.Make("LaserBoss", null, typeof(Rigidbody2D), typeof(laserMove), typeof(XiaoguaiHealthScript));
        // With no gravity on the boss, the asserts that it holds (12, 3, 0) and its later heights
        // depend on its scripts alone.
        boss.GetComponent<Rigidbody2D>().gravityScale = 0;
        boss.transform.position = new Vector3(12, 3, 0);
        var gun = Host.Make("gun", boss.transform, typeof(laserWeapon)).GetComponent<laserWeapon>();
        var stage = Host.Make("laserCamera", null, typeof(laserCameraContral)).GetComponent<laserCameraContral>();
        stage.Reimu = p.transform;
        stage.LaserCamera = camera.transform;
        stage.laserTriger = Host.Make("laserTriger");
        stage.contral = p.movement;
        stage.ttt = boss.GetComponent<XiaoguaiHealthScript>();
        stage.ttt.hp = 5;
        var move = boss.GetComponent<laserMove>();
        move.Remu = p.transform;
        move.Boss = boss.transform;
        move.show = stage;
        move.t = gun;
        // laserMove and laserWeapon refer to each other, so both links are set before any frame
        // runs.
        gun.ttt = move;
        gun.shotPrefab = Host.Prefab("laser").transform;
        boss.AddComponent<XiaoguaiEnmyScipt>();

        // For a second the stage must stay idle. After the player moves to (6, 0.5), it must start
        // within one frame and take control away.
        Host.Run(1f);
        Assert.False(stage.ismove);
        p.transform.position = new Vector3(6, 0.5f, 0);
        Host.Frame();
        Assert.True(stage.ismove);
        Assert.False(p.movement.canmove);
        // While right is held, the player must stay at x = 6 and the boss at its start for 1.9 s.
        // During the next second the boss moves to about x = 11.1 at the same height.
        Host.Axis("Horizontal", 1);
        Host.Run(1.9f);
        Assert.Equal(6f, p.transform.position.x, 2);
        Assert.Equal(new Vector3(12, 3, 0), boss.transform.position);
        Host.Run(1f);
        Assert.Equal(11.1f, boss.transform.position.x, 1);
        Assert.Equal(3f, boss.transform.position.y, 2);
        // After 0.2 s more, control is back and the boss has begun to sink below y = 2.9, but it
        // cannot shoot yet.
        Host.Run(0.2f);
        Assert.True(p.movement.canmove);
        Assert.True(boss.transform.position.y < 2.9f);
        Assert.False(move.canshot);
        Host.Axis("Horizontal", 0);
        // By 2.1 s later the boss has settled between y = 0.5 and 1.2 and fired. Exactly one laser
        // clone exists, within 0.1 of the gun.
        Host.Run(2.1f);
        var y = boss.transform.position.y;
        Assert.InRange(y, 0.5f, 1.2f);
        Assert.True(move.canshot);
        var laser = Assert.Single(Host.All<Transform>(), t => t.name == "laser(Clone)");
        Assert.True((gun.transform.position - laser.position).magnitude < 0.1f);
        // With the ground raised and the player above it, the boss keeps its height for 10 s. It
        // then climbs more than 0.5 within a second without firing a second laser.
        Host.Find("ground").transform.position = new Vector3(0, 3.5f, 0);
        p.transform.position = new Vector3(6, 4.5f, 0);
        Host.Run(10f);
        Assert.Equal(y, boss.transform.position.y, 2);
        Host.Run(1f);
        Assert.True(boss.transform.position.y > y + 0.5f);
        Assert.Single(Host.All<Transform>(), t => t.name == "laser(Clone)");
        Assert.True(stage.laserTriger);
        // laserTriger must read as false within two frames, which relies on a destroyed Object
        // comparing equal to null.
        stage.ttt.hp = 0;
        Host.Frames(2);
        Assert.False(stage.laserTriger);
    }

    [Fact]
    public void LaserSpawnersAndTheBeamColliderPhases()
    {
        var spawner = Host.Make("laserScript", null, typeof(laserScript)).GetComponent<laserScript>();
        spawner.transform.position = new Vector3(2, 1, 0);
        spawner.laser = Host.Prefab("laser").transform;
        var second = Host.Make("laser2Shot", null, typeof(laser2Shot)).GetComponent<laser2Shot>();
        second.laser2 = Host.Prefab("laser2").transform;
        second.ShotPoint = Host.Make("ShotPoint").transform;
        second.ShotPoint.position = new Vector3(0, 2, 0);
        var beam = Host.Make("beam", spawner.transform, typeof(PolygonCollider2D), typeof(laserChangeScript)).GetComponent<laserChangeScript>();
        var collider = beam.GetComponent<PolygonCollider2D>();
        // One frame is enough for laser2 to be cloned at ShotPoint and for the beam collider to
        // hold 12 points, starting at (-6, 0.15).
        Host.Frame();
        Assert.Equal(new Vector3(0, 2, 0), Host.Find("laser2(Clone)").transform.position);
        Assert.Equal(12, collider.points.Length);
        Assert.Equal(new Vector2(-6, 0.15f), collider.points[0]);
        // The first laser clone appears between 1.9 s and 2.0 s, at the spawner's position.
        Host.Run(1.9f);
        Assert.Null(Host.Find("laser(Clone)"));
        Host.Run(0.1f);
        Assert.Equal(new Vector3(2, 1, 0), Host.Find("laser(Clone)").transform.position);
        Host.Frame();
        Assert.True(beam.isShot);

        // Each phase is followed by enough frames to show its effect. Prompt and explosion switch
        // the collider off and back on. Concentrated brings the end points to y = 0, Attack holds
        // them there, divergence restores 0.15, and suspension pushes them below 0 before x stops
        // changing.
        beam.prompt();
        Host.Frame();
        Assert.False(collider.enabled);
        beam.explosion();
        Host.Frame();
        Assert.True(collider.enabled);
        beam.concentrated();
        Host.Frames(240);
        Assert.Equal(0f, collider.points[0].y, 2);
        Assert.Equal(0f, collider.points[11].y, 2);
        beam.Attack();
        Host.Frames(10);
        Assert.Equal(0f, collider.points[0].y, 2);
        beam.divergence();
        Host.Frames(240);
        Assert.Equal(0.15f, collider.points[0].y, 2);
        beam.suspension();
        Host.Frames(40);
        Assert.True(collider.points[0].y < 0);
        float x3 = collider.points[3].x;
        Host.Frames(10);
        Assert.Equal(x3, collider.points[3].x);
        beam.destroy();
        Host.Frame();
        // The implicit bool conversion turns false once the destroyed beam compares equal to null.
        Assert.False(beam);
    }

    [Fact]
    public void FinalBossWakesOnTrigger1AndRunsItsPattern()
    {
        var player = Host.Make("Reimu", null, typeof(HealthScript));
        player.transform.position = new Vector3(3, -3, 0);
        var health = player.GetComponent<HealthScript>();
        var bossObject = Host.Make("Boss", null, typeof(BossMove), typeof(Boss));
        var boss = bossObject.GetComponent<Boss>();
        // BossMove and Boss share the one HealthScript whose BossActive flag wakes them.
        bossObject.GetComponent<BossMove>().ttt = boss.ttt = health;
        boss.Reimu = player.transform;
        boss.bulletTemplate = Scene.Bullet();
        boss.bullet1 = Scene.Bullet();
        boss.bullet2 = Scene.Bullet();
        boss.bullet3 = Scene.Bullet();
        boss.firPoint = bossObject.transform;
        boss.self = Host.Make("body", bossObject.transform);
        boss.move = bossObject.GetComponent<BossMove>();
        // For 6 s before trigger1 is touched, the boss stays at the origin and fires nothing.
        Host.Run(6f);
        Assert.Equal(Vector3.zero, bossObject.transform.position);
        Assert.Empty(Host.All<bulletMover>());

        Scene.Touch(health, Scene.Thing("trigger1", typeof(BoxCollider2D)).transform);
        Host.Frame();
        Assert.True(health.BossActive);
        Host.Run(2f);
        Assert.Equal(-2f, bossObject.transform.position.x, 1);
        // After 5.9 s, 90 bullets exist. The first heads (-1, -1, 0), and the next one is 30
        // degrees away.
        Host.Run(5.9f);
        var sweep = Host.All<bulletMover>();
        Assert.Equal(90, sweep.Count);
        Assert.Equal(new Vector3(-1, -1, 0), sweep[0].dir);
        Assert.Equal(30f, Scene.Angle(sweep[0].dir, sweep[1].dir), 0);
        Host.Run(1.4f);
        Assert.Equal(174, Host.All<bulletMover>().Count);
        Host.Run(2.2f);
        Assert.Equal(-2f, bossObject.transform.position.x, 1);
        // Skip(174) keeps the bullets past the first 174 in Host.All's order. There must be 18 of
        // them, each with speed 1.5 and 1 unit from the boss.
        var ring = Host.All<bulletMover>().Skip(174).ToList();
        Assert.Equal(18, ring.Count);
        Assert.All(ring, b => Assert.Equal(1.5f, b.speed));
        Assert.All(ring, b => Assert.Equal(1f, (b.transform.position - bossObject.transform.position).magnitude, 2));
        Host.Run(0.5f);
        Assert.All(ring, b => Assert.True(b.isMove));

        // Destroying the body object must remove every bulletMover within two frames.
        Object.Destroy(boss.self);
        Host.Frames(2);
        Assert.Empty(Host.All<bulletMover>());
    }
}
