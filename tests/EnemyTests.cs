/*
 * Builds enemies and their helpers by hand and runs them through Host time to check damage,
 * scoring, death effects and the stage fliers. The kill test links a score board, its five point
 * children, a reader and a SIwang counter to enemies parented under the second point child. It
 * then checks that each kill raises every counter by one. The flier test walks a table of flier
 * and weapon types, resetting the host per row. It follows one enemy from waiting through flight,
 * stop and volleys to, for some rows, retreat.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>Enemy health and score, triggered fliers, patrols and proximity weapons.</summary>
public class EnemyTests : SceneTest
{
    [Fact]
    public void KilledEnemiesScoreDropAndLeaveTheirDeathEffect()
    {
        // The three drop prefabs are registered under their resource paths before any enemy dies.
        foreach (var name in new[] { "hpUp", "atkUp", "atkSpdUp" }) Host.Put("Prefabs/" + name, Host.Prefab(name));
        var board = Host.Make("Points", null, typeof(totalPoint), typeof(AudioSource));
        var total = board.GetComponent<totalPoint>();
        total.music = board.GetComponent<AudioSource>();
        total.siwang = Host.Clip("siwang");
        var points = Enumerable.Range(1, 5).Select(i => Host.Make("P" + i, board.transform, typeof(GetPoint)).GetComponent<GetPoint>()).ToArray();
        var reader = Host.Make("Score", points[4].transform, typeof(GetToPoint)).GetComponent<GetToPoint>();
        var siwang = Host.Make("SIwang", null, typeof(SIwang)).GetComponent<SIwang>();
        siwang.TP = total;
        // Each enemy made here has 2 hp, sits at (x, 1) under points[1] and carries the
        // deathEffect prefab.
        XiaoguaiHealthScript Enemy(float x)
        {
            var enemy = Host.Make("Enemy", points[1].transform, typeof(ItemRandomDrop), typeof(XiaoguaiHealthScript)).GetComponent<XiaoguaiHealthScript>();
            enemy.transform.position = new Vector3(x, 1, 0);
            enemy.hp = 2;
            enemy.IRD = enemy.GetComponent<ItemRandomDrop>();
            enemy.Edeadpar = Host.Prefab("deathEffect");
            return enemy;
        }
        var first = Enemy(3);
        Host.Frame();
        var shot = UnityEngine.Object.Instantiate(Scene.Shot("playerShot"));
        Scene.Touch(first, shot);
        // Only the playerShot hurts: hp falls from 2 to 1 and that shot is gone. The enemy "shot"
        // stays as the one remaining ShotScript.
        Scene.Touch(first, UnityEngine.Object.Instantiate(Scene.Shot("shot")));
        Host.Frame();
        Assert.Equal(1, first.hp);
        Assert.False(shot);
        Assert.Single(Host.All<ShotScript>());

        Scene.Touch(first, UnityEngine.Object.Instantiate(Scene.Shot("playerShot")));
        Scene.Touch(first, UnityEngine.Object.Instantiate(Scene.Shot("playerShot")));
        Host.Frame();
        Assert.False(first);
        // One kill adds 1 to points[1], the board total, the reader under points[4] and SIwang.k,
        // and plays the board sound once.
        Assert.Equal(1, points[1].Point);
        Assert.Equal(new Vector3(3, 1, 0), Host.Find("deathEffect(Clone)").transform.position);
        Assert.Equal(1, total.Point);
        Assert.Equal(1, reader.Point);
        Assert.Equal(1, siwang.k);
        Assert.Equal(1, Host.Plays(total.music));

        var a = Enemy(5);
        var b = Enemy(6);
        // Calling Damage(2) directly kills without shots. The two kills bring the total to 3 and
        // the plays to 2.
        a.Damage(2);
        b.Damage(2);
        Host.Frames(2);
        Assert.Equal(3, total.Point);
        Assert.Equal(2, Host.Plays(total.music));
    }

    /// <summary>
    /// Each row holds the flier component, its weapons, whether it has retreat timers, and the N of
    /// the HealthScript whetherMoveN flag that starts it.
    /// </summary>
    static readonly (Type fly, Type[] weapons, bool retreats, int flag)[] Fliers =
    {
        (typeof(flymove2), new[] { typeof(xiaoguaiweapon2) }, true, 2),
        (typeof(fly3), new[] { typeof(weapon3) }, true, 3),
        (typeof(fly4), new[] { typeof(weapon4) }, true, 4),
        (typeof(fly5), new[] { typeof(weapon5), typeof(radomweapon5) }, false, 5),
        (typeof(fly6), new[] { typeof(weapon6) }, false, 6),
        (typeof(fly7), new[] { typeof(weapon7), typeof(radomweapon7) }, false, 7),
        (typeof(fly8), new[] { typeof(weapon8) }, false, 8),
    };

    [Fact]
    public async Task EveryFlierWaitsForItsFlagFliesStopsFiresAndRetreats()
    {
        foreach (var (flyType, weaponTypes, retreats, flag) in Fliers)
        {
            // Each row starts on a fresh host, so object counts from the previous row do not carry
            // over.
            Host.Reset();
            var player = Host.Make("Reimu", null, typeof(HealthScript));
            player.transform.position = new Vector3(2, -6, 0);
            var health = player.GetComponent<HealthScript>();
            var enemy = Host.Make("Enemy", null, typeof(Rigidbody2D), flyType, typeof(AudioSource));
            enemy.GetComponent<Rigidbody2D>().gravityScale = 0;
            var fly = enemy.GetComponent(flyType);
            Host.Set(fly, "move", health);
            Host.Set(fly, "timeup", 1f);
            if (retreats)
            {
                Host.Set(fly, "waittimeup", 4f);
                Host.Set(fly, "timedown", 1f);
            }
            foreach (var weaponType in weaponTypes)
            {
                var weapon = enemy.AddComponent(weaponType);
                Host.Set(weapon, "shotPrefab", Scene.Shot());
                Host.Set(weapon, "stop", fly);
                if (retreats) Host.Set(weapon, "moveback", fly);
                // Only types named weapon… and xiaoguaiweapon2 get a target; the radomweapon types
                // are left without one.
                if (weaponType.Name.StartsWith("weapon") || weaponType == typeof(xiaoguaiweapon2)) Host.Set(weapon, "target", player.transform);
            }
            enemy.AddComponent<XiaoguaiEnmyScipt>();

            // For three seconds with its flag unset, the flier stays at the origin and fires
            // nothing.
            Host.Run(3f);
            Assert.Equal(Vector3.zero, enemy.transform.position);
            Assert.Empty(Host.All<ShotScript>());

            Host.Set(health, "whetherMove" + flag, true);
            Host.Run(1.1f);
            var at = enemy.transform.position;
            // After 1.1 seconds of flight the enemy is below -0.9. Retreating rows also shift x by
            // as much as y fell (x = -y), and the others keep x at 0.
            Assert.True(at.y < -0.9f, flyType.Name);
            Assert.Equal(retreats ? -at.y : 0f, at.x, 1);
            Assert.True(Host.Get<bool>(fly, "isstop"), flyType.Name);
            Host.Run(3f);
            var moves = Host.All<MoveScript>();
            Assert.NotEmpty(moves);
            var spread = moves.Where(m => m.speed == new Vector2(3, 3)).ToList();
            // Spread shots travel at (3, 3) and come in threes, at least fifteen in three seconds.
            // The first is aimed at the player within 0.02, and the next is 20 degrees off. Rows
            // with two weapons also fire (2, 2) shots.
            Assert.True(spread.Count >= 15 && spread.Count % 3 == 0, flyType.Name);
            var aim = ((Vector2)(player.transform.position - at)).normalized;
            Assert.True((spread[0].direction - aim).magnitude < 0.02f, flyType.Name);
            Assert.Equal(20f, Scene.Angle(spread[0].direction, spread[1].direction), 0);
            if (weaponTypes.Length > 1) Assert.Contains(moves, m => m.speed == new Vector2(2, 2));
            enemy.transform.position = new Vector3(-58, -7, 0);
            // At (-58, -7) the run goes on a task with a ten-second limit, so a loop that never
            // ends fails the row instead of hanging it. Firing must still go on there.
            await Task.Run(() => Host.Run(0.5f)).WaitAsync(TimeSpan.FromSeconds(10));
            Assert.True(Host.All<MoveScript>().Count > moves.Count, flyType.Name);
            enemy.transform.position = at;
            if (!retreats) continue;

            // Retreating rows fire nothing more once half a second has passed back at the stop
            // point. They climb above it and are destroyed one second later.
            Host.Run(0.5f);
            int fired = Host.All<ShotScript>().Count;
            Host.Run(0.5f);
            Assert.Equal(fired, Host.All<ShotScript>().Count);
            Assert.True(enemy.transform.position.y > at.y);
            Host.Run(1f);
            Assert.False(enemy, flyType.Name);
        }
    }
}
