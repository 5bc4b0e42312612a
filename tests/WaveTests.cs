/*
 * Tests that build enemy prefabs and EnvMove triggers, and touch each trigger to move a ground
 * segment. They then advance frames and check what the wave generators spawned under their parent
 * objects: how many enemies, where they stand, their health and their D values. The last test also
 * checks that EnvMove1 moves its segment only when the player faces left.
 */
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>Level streaming and the wave generators.</summary>
public class WaveTests : SceneTest
{
    /// <summary>An enemy prefab: health, an eye, and its guns aimed from its own position.</summary>
    static GameObject EnemyPrefab(string name, params System.Type[] guns)
    {
        // The prefab root carries the health and audio components, and the eye is parented under
        // it so that every gun added below shares that one EyeCheck.
        var enemy = Host.Prefab(name, null, typeof(XiaoguaiHealthScript), typeof(AudioSource));
        var eye = Host.Prefab("eye", enemy.transform, typeof(EyeCheck)).GetComponent<EyeCheck>();
        foreach (var type in guns)
        {
            var gun = enemy.AddComponent(type);
            Host.Set(gun, "Eye", eye);
            // Each field is set only when the gun type declares a public field with that name, so
            // a gun without firPoint or bulletTemplate is left untouched.
            foreach (var (field, value) in new (string, object)[] { ("self", enemy), ("firPoint", enemy.transform), ("bulletTemplate", Scene.Bullet()), ("shotPrefab", Scene.Shot()) })
                if (type.GetField(field) != null) Host.Set(gun, field, value);
        }
        return enemy;
    }

    static EnvMove Trigger(Player p, Transform segment)
    {
        // The BoxCollider2D lets Scene.Touch fire the trigger, and x = 10 is the starting point
        // against which the shift to 9.7 is checked.
        var env = Host.Make("EnvMove", null, typeof(BoxCollider2D), typeof(EnvMove)).GetComponent<EnvMove>();
        env.E1 = segment;
        // The tests flip m_FacingRight on this controller to choose which way the trigger moves
        // the segment.
        env.Reimu = p.controller;
        env.transform.position = new Vector3(10, 0, 0);
        return env;
    }

    static Transform At(float x) { var t = Host.Make("at").transform; t.position = new Vector3(x, 0, 0); return t; }

    [Fact]
    public void ARightwardJumpMovesTheGroundAheadAndRaisesAWave()
    {
        var p = Scene.Reimu(10);
        var check = Scene.Thing("check", typeof(BoxCollider2D));
        var segment = At(0);
        var env = Trigger(p, segment);
        var wave = Host.Make("generate", null, typeof(generate)).GetComponent<generate>();
        wave.EM = env;
        wave.enemy1 = EnemyPrefab("F1", typeof(F1));
        wave.enemy2 = EnemyPrefab("F2", typeof(F2));
        wave.enemy3 = EnemyPrefab("G1", typeof(G1));
        wave.EnemyGen1 = Host.Make("EnemyGen1");
        wave.EnemyGen2 = Host.Make("EnemyGen2");
        wave.EnemyGen3 = Host.Make("EnemyGen3");
        wave.EnemyGen1.transform.position = new Vector3(1, 0, 0);
        wave.Trigger = At(20);
        // One frame runs before the first touch, so the scene has updated once before the trigger
        // fires.
        Host.Frame();

        Scene.Touch(env, check.transform);
        // A touch while facing right moves the segment from x 0 to 39.9 and the trigger from 10 to
        // 9.7, and IsShow stays set until the next frame.
        Assert.Equal(39.9f, segment.position.x, 3);
        Assert.Equal(9.7f, env.transform.position.x, 3);
        Assert.True(env.IsShow);
        // On the next frame IsShow is cleared and generate spawns its wave, leaving D at 2.
        Host.Frame();
        Assert.False(env.IsShow);
        Assert.Equal(2, wave.D);
        var f1 = wave.EnemyGen1.GetComponentsInChildren<F1>();
        Assert.Equal(2, f1.Length);
        Assert.Equal(new Vector3(26, -1, 0), f1[0].transform.position);
        Assert.Equal(new Vector3(31, -1, 0), f1[1].transform.position);
        // Enemies in this first wave have D 1 and hp 4, while G1 in EnemyGen3 gets hp 5.
        Assert.All(f1, e => Assert.Equal(1, e.D));
        Assert.All(f1, e => Assert.Equal(4, e.GetComponent<XiaoguaiHealthScript>().hp));
        Assert.Equal(2, wave.EnemyGen2.GetComponentsInChildren<F2>().Length);
        Assert.Equal(new Vector3(30, -2.4f, 0), wave.EnemyGen3.transform.GetChild(1).position);
        Assert.All(wave.EnemyGen3.GetComponentsInChildren<G1>(), e => Assert.Equal(5, e.GetComponent<XiaoguaiHealthScript>().hp));

        p.controller.m_FacingRight = false;
        // Facing left sends the segment back to x 0 and leaves B false.
        Scene.Touch(env, check.transform);
        Assert.Equal(0f, segment.position.x, 3);
        Assert.False(env.B);
        p.controller.m_FacingRight = true;
        Scene.Touch(env, check.transform);
        Assert.Equal(39.9f, segment.position.x, 3);
        // With the player still at x 10, going right again moves the segment but raises no wave,
        // and only a touch with the player at x 50 sets IsShow.
        Assert.False(env.IsShow);
        p.transform.position = new Vector3(50, 0.5f, 0);
        Scene.Touch(env, check.transform);
        Assert.True(env.IsShow);
        Host.Frame();
        // The second wave adds two more F1, giving four children in all, and the newest has hp 5
        // and D 2.
        Assert.Equal(4, wave.EnemyGen1.transform.childCount);
        Assert.Equal(5, wave.EnemyGen1.transform.GetChild(3).GetComponent<XiaoguaiHealthScript>().hp);
        Assert.Equal(2, wave.EnemyGen1.transform.GetChild(3).GetComponent<F1>().D);
    }

    [Fact]
    public void Generate2And3SpawnTheirWavesAndEnvMove1MovesLeft()
    {
        var p = Scene.Reimu(10);
        var check = Scene.Thing("check", typeof(BoxCollider2D));
        var second = Host.Make("Generate2", null, typeof(Generate2)).GetComponent<Generate2>();
        second.EM = Trigger(p, At(0));
        second.enemy1 = EnemyPrefab("G1", typeof(G1));
        // The mixed prefab holds two gun types, and both must end up with D 1.
        second.enemy2 = EnemyPrefab("F1J", typeof(F1J), typeof(F2J2));
        second.EnemyGen1 = Host.Make("EnemyGen1");
        // GetReimupo on EnemyGen2 is pointed at the player's transform.
        second.EnemyGen2 = Host.Make("EnemyGen2", null, typeof(GetReimupo));
        second.EnemyGen2.GetComponent<GetReimupo>().Reimu = p.transform;
        second.Trigger = At(20);
        var third = Host.Make("Generate3", null, typeof(Generate3)).GetComponent<Generate3>();
        third.EM = Trigger(p, At(0));
        third.enemy = EnemyPrefab("G1", typeof(G1));
        third.Enemy3 = Host.Make("Enemy3");
        Host.Frame();
        Scene.Touch(second.EM, check.transform);
        Scene.Touch(third.EM, check.transform);
        // Both generators get two frames to react to their own triggers.
        Host.Frames(2);
        Assert.Equal(2, second.D);
        Assert.All(second.EnemyGen1.GetComponentsInChildren<G1>(), e => Assert.Equal(8, e.GetComponent<XiaoguaiHealthScript>().hp));
        Assert.Equal(new Vector3(34, -1.4f, 0), second.EnemyGen1.transform.GetChild(1).position);
        var mixed = second.EnemyGen2.transform.GetChild(0);
        Assert.Equal(new Vector3(25, 0, 0), mixed.position);
        Assert.Equal(6, mixed.GetComponent<XiaoguaiHealthScript>().hp);
        Assert.Equal(1, mixed.GetComponent<F1J>().D);
        Assert.Equal(1, mixed.GetComponent<F2J2>().D);
        Assert.Equal(new Vector3(6, 0, 0), third.Enemy3.transform.GetChild(0).position);
        Assert.Equal(2, third.D);
        // After spawning, Generate3 has cleared its trigger's IsShow and counted D up to 2.
        Assert.False(third.EM.IsShow);

        // EnvMove1 is built without a collider or position, and Scene.Touch is enough to drive it.
        var left = Host.Make("EnvMove1", null, typeof(EnvMove1)).GetComponent<EnvMove1>();
        left.E1 = At(40);
        left.Reimu = p.controller;
        Scene.Touch(left, check.transform);
        // Facing right, EnvMove1 leaves its segment at x 40.
        Assert.Equal(40f, left.E1.position.x);
        p.controller.m_FacingRight = false;
        Scene.Touch(left, check.transform);
        // Facing left, it moves the segment to x 0.1.
        Assert.Equal(0.1f, left.E1.position.x, 3);
    }
}
