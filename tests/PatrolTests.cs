/*
 * Checks the timed patrol movers and two range-triggered weapons by running simulated time and
 * sampling velocities, positions and spawned projectiles at chosen moments. Movers get a
 * Rigidbody2D with gravity off, so velocity reflects only what the script sets. The weapons aim at
 * a target transform written into their field by name, and their shots are counted through the
 * MoveScript and rotateMove components they carry.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>Patrols and the proximity weapons.</summary>
public class PatrolTests : SceneTest
{
    static Vector2 Velocity(GameObject go) => go.GetComponent<Rigidbody2D>().velocity;

    /// <summary>
    /// Gravity is zeroed so a stopped mover reads exactly Vector2.zero.
    /// </summary>
    static GameObject Body(string name, System.Type mover)
    {
        var go = Host.Make(name, null, typeof(Rigidbody2D), mover);
        go.GetComponent<Rigidbody2D>().gravityScale = 0;
        return go;
    }

    [Fact]
    public void PatrolsCycleTheirTimedLegsAndRefill()
    {
        var walker = Body("xiaoguai", typeof(xiaoguaimove));
        var w = walker.GetComponent<xiaoguaimove>();
        // Walker legs: 1 s one way, a 0.5 s pause, 1 s back and another 0.5 s pause, making a 3 s
        // cycle.
        w.timeup = 1; w.waittimeup = 0.5f; w.timedown = 1; w.waittimedown = 0.5f;
        var board = Body("kickboard", typeof(KickboardMove));
        var nail = Body("nail", typeof(nailMove));
        var f = Host.Make("F", null, typeof(FMove));
        f.GetComponent<FMove>().Self = f;

        // Sample times are cumulative: 0.5, 1.3, 1.8, 3.3, 4.5, 8.2 and 8.7 s. At 0.5 s everything
        // moves left or up; at 1.3 s the walker, board and nail are all stopped.
        Host.Run(0.5f);
        Assert.Equal(new Vector2(-1, 0), Velocity(walker));
        Assert.True(walker.transform.localScale.x > 0);
        Assert.Equal(new Vector2(-1, 0), Velocity(board));
        Assert.Equal(new Vector2(0, 1), Velocity(nail));
        Assert.Equal(-0.5f, f.transform.position.x, 1);
        Host.Run(0.8f);
        Assert.Equal(Vector2.zero, Velocity(walker));
        Assert.Equal(Vector2.zero, Velocity(board));
        Assert.Equal(Vector2.zero, Velocity(nail));
        Host.Run(0.5f);
        // At 1.8 s the walker is on its return leg with its facing flipped, and F has turned and
        // stands near -1.4.
        Assert.Equal(new Vector2(1, 0), Velocity(walker));
        Assert.True(walker.transform.localScale.x < 0);
        Assert.Equal(-1f, f.transform.localScale.x);
        Assert.Equal(-1.4f, f.transform.position.x, 1);
        Host.Run(1.5f);
        // At 3.3 s the walker is 0.3 s into its next cycle, and F is back near its start.
        Assert.Equal(new Vector2(-1, 0), Velocity(walker));
        Assert.InRange(f.transform.position.x, -0.2f, 0.05f);
        Host.Run(1.2f);
        // At 4.5 s the board and nail run their reverse leg; at 8.2 s they head out again, and at
        // 8.7 s the nail has stopped 0.5 up.
        Assert.Equal(new Vector2(1, 0), Velocity(board));
        Assert.Equal(new Vector2(0, -1), Velocity(nail));
        Host.Run(3.7f);
        Assert.Equal(new Vector2(-1, 0), Velocity(board));
        Assert.Equal(new Vector2(0, 1), Velocity(nail));
        Host.Run(0.5f);
        Assert.Equal(Vector2.zero, Velocity(nail));
        Assert.Equal(0.5f, nail.transform.position.y, 1);
    }

    [Fact]
    public void GMoveHoldsStillWhileItsG1Fires()
    {
        var eye = Host.Make("Eye", null, typeof(EyeCheck)).GetComponent<EyeCheck>();
        var g = Host.Make("G", null, typeof(AudioSource), typeof(G1), typeof(GMove));
        var g1 = g.GetComponent<G1>();
        g1.Eye = eye;
        g1.firPoint = g.transform;
        g1.bulletTemplate = Scene.Bullet();
        g1.self = g;
        g1.music = g.GetComponent<AudioSource>();
        g.GetComponent<GMove>().G = g1;
        g.GetComponent<GMove>().Self = g;
        // G walks left about 0.8 units per second before it sees anything.
        Host.Run(0.5f);
        Assert.Equal(-0.4f, g.transform.position.x, 1);
        Assert.True(g.transform.localScale.x < 0);
        var player = Host.Make("check", null, typeof(BoxCollider2D));
        player.tag = "check";
        // Touch sends the eye the trigger message physics would, so the eye sees the player
        // without a physics step.
        Scene.Touch(eye, player.transform);
        Host.Run(1f);
        // While G1 fires, IsMove is false and G stays in place; one bullet exists after a second.
        Assert.False(g1.IsMove);
        Assert.Equal(-0.4f, g.transform.position.x, 1);
        Assert.Single(Host.All<bulletMover>());
        Scene.Touch(eye, player.transform, "OnTriggerExit2D");
        Host.Run(0.5f);
        // After the player leaves the eye, G walks again and no further bullet appears.
        Assert.True(g.transform.position.x < -0.6f);
        Assert.Single(Host.All<bulletMover>());
    }

    static GameObject Armed(System.Type weapon, Transform target)
    {
        var enemy = Host.Make("Enemy", null, typeof(AudioSource), weapon, typeof(XiaoguaiEnmyScipt));
        Host.Set(enemy.GetComponent(weapon), "target", target);
        return enemy;
    }

    [Fact]
    public async Task ProximityWeaponsStartWithinReachAfterTheReactionTime()
    {
        var player = Host.Make("Reimu");
        player.transform.position = new Vector3(48, 1, 0);
        var spread = Armed(typeof(testweaponScript), player.transform);
        spread.GetComponent<testweaponScript>().shotPrefab = Scene.Shot();
        var ring = Armed(typeof(RotateWeapon), player.transform);
        ring.transform.position = new Vector3(0, -0.5f, 0);
        var bullet = Host.Prefab("ring", null, typeof(Rigidbody2D), typeof(rotateMove));
        bullet.GetComponent<Rigidbody2D>().gravityScale = 0;
        ring.GetComponent<RotateWeapon>().shotPrefab = bullet.transform;
        // The three far-range seconds run on a task capped at 10 s, so a hang fails the test
        // instead of blocking the run.
        await Task.Run(() => Host.Run(3f)).WaitAsync(System.TimeSpan.FromSeconds(10));
        Assert.Empty(Host.All<MoveScript>());
        Assert.Empty(Host.All<rotateMove>());

        // One frame with the player close sets canshot.
        player.transform.position = new Vector3(1, 0.5f, 0);
        Host.Frame();
        Assert.True(spread.GetComponent<testweaponScript>().canshot);
        player.transform.position = new Vector3(5, 0.5f, 0);
        // There is no shot by 1.9 s and there are three by 2.1 s, so the first burst comes about
        // two seconds after the player is in reach.
        Host.Run(1.9f);
        Assert.Empty(Host.All<MoveScript>());
        Host.Run(0.2f);
        var shots = Host.All<MoveScript>();
        Assert.Equal(3, shots.Count);
        // The spread weapon sits at the origin, so its first shot heads along (5, 0.5) normalized,
        // and each next shot is 20° around.
        Assert.True((shots[0].direction - new Vector2(5, 0.5f).normalized).magnitude < 0.02f);
        Assert.Equal(20f, Scene.Angle(shots[0].direction, shots[1].direction), 0);
        Host.Run(1f);
        // One more second adds 12 shots, which is four more bursts of three.
        Assert.Equal(15, Host.All<MoveScript>().Count);

        // Ring shots come in whole rings of 16, so adjacent shots are 360/16 = 22.5° apart; the
        // first ring's lowest angle is 10° and the second's 20°.
        Assert.True(Host.All<rotateMove>().Count >= 32 && Host.All<rotateMove>().Count % 16 == 0);
        var first = Host.All<rotateMove>().Take(16).Select(m => Angle(m.direction)).OrderBy(a => a).ToList();
        var second = Host.All<rotateMove>().Skip(16).Take(16).Select(m => Angle(m.direction)).OrderBy(a => a).ToList();
        Assert.Equal(10f, first[0], 1);
        Assert.Equal(20f, second[0], 1);
        Assert.All(first.Zip(first.Skip(1)), p => Assert.Equal(22.5f, p.Second - p.First, 1));
    }

    /// <summary>
    /// Maps a direction to degrees in [0, 360): (0, -1) gives -90 + 360 = 270.
    /// </summary>
    static float Angle(Vector2 d) => ((float)(System.Math.Atan2(d.y, d.x) * 180 / System.Math.PI) + 360) % 360;
}
