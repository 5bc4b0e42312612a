/*
 * Checks the bullet-pattern guns: bullets per ring, their angular spacing and spawn distance, when
 * firing starts and stops with the player in the eye, how held bullets wait, set off and turn, and
 * that destroying the gun's self object removes its bullets. Enemy<T> fills each gun's fields by
 * name, so one helper serves every gun type. The player is a tagged "check" object fed to the eye
 * with Scene.Touch.
 */
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>Bullet-pattern enemies.</summary>
public class PatternTests : SceneTest
{
    /// <summary>
    /// The sight tests use an object tagged "check" with a collider as the player.
    /// </summary>
    static GameObject Sight() => Scene.Thing("check", typeof(BoxCollider2D));

    /// <summary>An enemy with its eye, its body (self) and a gun of type T.</summary>
    static T Enemy<T>(int d) where T : MonoBehaviour
    {
        var enemy = Host.Make(typeof(T).Name, null, typeof(AudioSource));
        var gun = enemy.AddComponent<T>();
        Host.Set(gun, "Eye", Host.Make("eye", enemy.transform, typeof(EyeCheck)).GetComponent<EyeCheck>());
        Host.Set(gun, "self", Host.Make("body", enemy.transform));
        Host.Set(gun, "firPoint", enemy.transform);
        Host.Set(gun, "bulletTemplate", Scene.Bullet());
        Host.Set(gun, "music", enemy.GetComponent<AudioSource>());
        // D shapes the pattern: the tests below see 7 bullets per ring for D 4 and 17 for D 10.
        Host.Set(gun, "D", d);
        return gun;
    }

    [Fact]
    public void F1FiresRingsWhileThePlayerIsInSightAndClearsThemWhenGone()
    {
        var f1 = Enemy<F1>(4);
        // A second without the player fires nothing.
        Host.Run(1f);
        Assert.Empty(Host.All<bulletMover>());
        var player = Sight();
        Scene.Touch(f1.Eye, player.transform);
        Host.Frame();
        var ring = Host.All<bulletMover>();
        // Seven bullets give 360/7 ≈ 51.4°, which rounds to 51 at zero decimals.
        Assert.Equal(7, ring.Count);
        Assert.Equal(51f, Scene.Angle(ring[0].dir, ring[1].dir), 0);
        Host.Run(1f);
        Assert.Equal(14, Host.All<bulletMover>().Count);
        // After a second of sight, the first ring's bullets still sit 1 unit out from the gun
        // along their dir, unmoved.
        Assert.Equal(ring[0].dir * 1f, ring[0].transform.position - f1.transform.position);
        Scene.Touch(f1.Eye, player.transform, "OnTriggerExit2D");
        // After the player leaves, two seconds add no rings.
        Host.Run(2f);
        Assert.Equal(14, Host.All<bulletMover>().Count);
        // Destroying self clears every bullet within two frames.
        Object.Destroy(f1.self);
        Host.Frames(2);
        Assert.Empty(Host.All<bulletMover>());
    }

    [Fact]
    public void HeldRingBulletsWaitThenSetOffAndTurn()
    {
        var f1 = Enemy<F1>(10);
        var player = Sight();
        Scene.Touch(f1.Eye, player.transform);
        Host.Frames(2);
        var ring = Host.All<bulletMover>();
        // With D 10 the ring holds 17 bullets, and none moves while the player is in sight.
        Assert.Equal(17, ring.Count);
        Assert.All(ring, b => Assert.False(b.isMove));
        Scene.Touch(f1.Eye, player.transform, "OnTriggerExit2D");
        Assert.All(ring, b => Assert.Equal(1f, (b.transform.position - f1.transform.position).magnitude, 3));
        var start = ring[0].transform.position;
        var dir = ring[0].dir;
        // After the player leaves, the bullets hold still past 0.3 s and are moving by 0.5 s.
        Host.Run(0.3f);
        Assert.Equal(start, ring[0].transform.position);
        Host.Run(0.2f);
        Assert.True(ring[0].isMove);
        Assert.NotEqual(start, ring[0].transform.position);
        Host.Run(0.4f);
        // By 0.9 s the first bullet's dir has turned 10°; destroying a sibling does not stop it,
        // and seven seconds later the total turn is 150°.
        Assert.Equal(10f, Scene.Angle(dir, ring[0].dir), 1);
        Object.Destroy(ring[1].gameObject);
        Host.Run(7f);
        Assert.Equal(150f, Scene.Angle(dir, ring[0].dir) + 0, 0);
    }

    [Fact]
    public void F1JAndEnemyNew2FireTheirRings()
    {
        // F1J with D 0 fires seven-bullet rings, with a second ring within 0.6 s.
        var f1j = Enemy<F1J>(0);
        Scene.Touch(f1j.Eye, Sight().transform);
        Host.Frame();
        Assert.Equal(7, Host.All<bulletMover>().Count);
        Host.Run(0.6f);
        Assert.Equal(14, Host.All<bulletMover>().Count);
        Object.Destroy(f1j.self);
        Host.Frames(2);
        Assert.Empty(Host.All<bulletMover>());

        var enemy = Host.Make("EnemyNew2");
        var gun = enemy.AddComponent<EnemyNew2>();
        gun.bulletTemplate = Scene.Bullet();
        gun.firPoint = enemy.transform;
        gun.self = Host.Make("body", enemy.transform);
        Host.Frame();
        // EnemyNew2 spawns 36 bullets on its first frame, with no eye or player.
        Assert.Equal(36, Host.All<bulletMover>().Count);
        Host.Run(9f);
        Assert.Contains(Host.All<bulletMover>(), b => !b.isMove || b.transform.position.magnitude > 0);
        Object.Destroy(gun.self);
        Host.Frames(2);
        Assert.Empty(Host.All<bulletMover>());

        var held = Enemy<F1J>(7);
        var player = Sight();
        Scene.Touch(held.Eye, player.transform);
        Host.Frames(2);
        Scene.Touch(held.Eye, player.transform, "OnTriggerExit2D");
        Host.Run(0.5f);
        // For held F1J bullets with D 7, half a second after the player leaves, 16 are moving.
        Assert.Equal(16, Host.All<bulletMover>().Count(b => b.isMove));
    }

    [Fact]
    public void EnemyManagerFiresThreeWayBurstsAtReimu()
    {
        var reimu = Host.Make("Reimu");
        // Reimu at (-3, -4) is 5 units from the origin, so the aim direction is (-0.6, -0.8).
        reimu.transform.position = new Vector3(-3, -4, 0);
        var manager = Host.Make("EnemyManager", null, typeof(GetReimupo));
        manager.GetComponent<GetReimupo>().Reimu = reimu.transform;
        var player = Sight();
        // Both guns sit under the manager and already see the player before EnemyManager is added.
        foreach (var type in new[] { typeof(F2), typeof(F2J2) })
        {
            var enemy = Host.Make(type.Name, manager.transform, typeof(AudioSource), type);
            var gun = enemy.GetComponent(type);
            var eye = Host.Make("eye", enemy.transform, typeof(EyeCheck)).GetComponent<EyeCheck>();
            Host.Set(gun, "Eye", eye);
            Host.Set(gun, "shotPrefab", Scene.Shot());
            Host.Set(gun, "music", enemy.GetComponent<AudioSource>());
            Host.Set(gun, "D", 1);
            Scene.Touch(eye, player.transform);
        }
        manager.AddComponent<EnemyManager>();
        // There are no shots by 1.9 s and six by 2.1 s: one burst of three from each gun.
        Host.Run(1.9f);
        Assert.Empty(Host.All<MoveScript>());
        Host.Run(0.2f);
        var shots = Host.All<MoveScript>();
        Assert.Equal(6, shots.Count);
        var aim = new Vector2(-0.6f, -0.8f);
        // Bursts are told apart by shot speed, 2.1 for one gun and 3 for the other; each burst's
        // first shot aims at Reimu and the next is 20° around.
        foreach (var burst in shots.GroupBy(m => m.speed.x))
        {
            Assert.True((burst.First().direction - aim).magnitude < 0.01f);
            Assert.Equal(20f, Scene.Angle(burst.First().direction, burst.ElementAt(1).direction), 0);
        }
        Assert.Equal(new[] { 2.1f, 3f }, shots.Select(m => m.speed.x).Distinct().OrderBy(v => v));
        // A further second doubles the count to 12, and later time keeps adding.
        Host.Run(1f);
        Assert.Equal(12, Host.All<MoveScript>().Count);
        Host.Run(1.5f);
        Assert.True(Host.All<MoveScript>().Count > 12);
    }

    [Fact]
    public void EnemyNew1BulletsMoveAlongTheirDir()
    {
        var enemy = Host.Make("EnemyNew1");
        var gun = enemy.AddComponent<EnemyNew1>();
        gun.bulletTemplate = Scene.Bullet();
        gun.firPoint = enemy.transform;
        gun.self = enemy;
        Host.Frame();
        var bullets = Host.All<bulletMover>();
        Assert.Equal(12, bullets.Count);
        var start = bullets.Select(b => b.transform.position).ToList();
        // Ten frames of 0.02 s make 0.2 s, so each bullet should have moved dir × speed × 0.2 from
        // its start.
        Host.Frames(10);
        for (int i = 0; i < 12; i++)
            Assert.True((bullets[i].transform.position - (start[i] + bullets[i].dir * bullets[i].speed * 0.2f)).magnitude < 1e-3f);
        // Twelve bullets are spaced 360/12 = 30° apart, so bullet 1's dir is bullet 0's turned 30°
        // about z.
        Assert.True((bullets[1].dir - Quaternion.AngleAxis(30, Vector3.forward) * bullets[0].dir).magnitude < 1e-4f);
    }
}
