/*
 * Follows items from drop to pickup: random drops from a dying enemy, the bounce and landing of a
 * dropped item, and the pickItem counters, healing and sounds. The drop test reads each ItemDrop
 * call's items as the transforms added after the count taken just before it. Pickup tests touch
 * tagged colliders against pickItem, then run a frame to see picked objects destroyed.
 */
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>Item drops and pickups.</summary>
public class ItemTests : SceneTest
{
    [Fact]
    public void DyingEnemiesDropZeroToThreeItemsInARow()
    {
        // The fixed seed makes the 60 drops repeat on every run, so the check that each count from
        // 0 to 3 appears is stable. A count above 3 would index past the array and throw.
        Random.InitState(7);
        foreach (var name in new[] { "hpUp", "atkUp", "atkSpdUp" }) Host.Put("Prefabs/" + name, Host.Prefab(name));
        var enemy = Host.Make("Enemy", null, typeof(ItemRandomDrop));
        enemy.transform.position = new Vector3(2, 1, 0);
        var counts = new int[4];
        var kinds = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 60; i++)
        {
            var before = Host.All<Transform>().Count;
            enemy.GetComponent<ItemRandomDrop>().ItemDrop();
            var items = Host.All<Transform>().Skip(before).ToList();
            counts[items.Count]++;
            for (int k = 0; k < items.Count; k++)
            {
                // Items line up 0.3 apart from the enemy's position; the third, with k = 2, sits
                // at x 2.6.
                Assert.Equal(new Vector3(2 + 0.3f * k, 1, 0), items[k].position);
                kinds.Add(items[k].name.Replace("(Clone)", ""));
            }
        }
        Assert.All(counts, c => Assert.True(c > 0));
        Assert.Equal(3, kinds.Count);
    }

    [Fact]
    public void DroppedItemPopsUpAndStopsOnTheGround()
    {
        var prefab = Host.Prefab("atkUp", null, typeof(Rigidbody2D), typeof(ItemGroundCheck));
        prefab.GetComponent<ItemGroundCheck>().ItemRigid = prefab.GetComponent<Rigidbody2D>();
        var item = Object.Instantiate(prefab);
        var body = item.GetComponent<Rigidbody2D>();
        Assert.Same(body, item.GetComponent<ItemGroundCheck>().ItemRigid);
        Host.Frames(2);
        // After two frames the item rises faster than 3.5, and by 0.5 seconds it is falling. After
        // the ground contact, velocity and gravity are zero and y no longer changes.
        Assert.True(body.velocity.y > 3.5f);
        Host.Run(0.5f);
        Assert.True(body.velocity.y < 0);
        Scene.Touch(item.GetComponent<ItemGroundCheck>(), Scene.Ground().transform);
        float y = item.transform.position.y;
        Host.Run(0.5f);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(0f, body.gravityScale);
        Assert.Equal(y, item.transform.position.y);
    }

    /// <summary>
    /// Makes a collider object whose name and tag are both the given tag.
    /// </summary>
    static GameObject Item(string tag)
    {
        var item = Host.Make(tag, null, typeof(BoxCollider2D));
        item.tag = tag;
        return item;
    }

    [Fact]
    public void PickupsRaiseAttackSpeedAndHealthWithTheirSounds()
    {
        var p = Scene.Reimu();
        var pick = p.go.AddComponent<pickItem>();
        pick.HS = p.health;
        pick.music = p.music;
        pick.atkttt = Host.Clip("atk");
        pick.spttt = Host.Clip("speed");
        pick.hpttt = Host.Clip("hp");
        Host.Frame();
        // Four atkUp contacts leave numAU at 1, and a fifth leaves it at 2. One atkSpdUp leaves
        // numSu at 2, and each pickup plays its own clip.
        for (int i = 0; i < 4; i++) Scene.Touch(pick, Item("atkUp").transform);
        Assert.Equal(1, pick.numAU);
        Assert.Same(pick.atkttt, p.music.clip);
        Scene.Touch(pick, Item("atkUp").transform);
        Assert.Equal(2, pick.numAU);
        var speed = Item("atkSpdUp");
        Scene.Touch(pick, speed.transform);
        Assert.Equal(2, pick.numSu);
        Assert.Same(pick.spttt, p.music.clip);
        Host.Frame();
        Assert.False(speed);
        // After one frame the speed item and every atkUp-tagged object are destroyed.
        Assert.DoesNotContain(Host.All<Transform>(), t => t.tag == "atkUp");

        var heart = Item("hpUp");
        // hpUp heals only while hp is between 0 and 4 exclusive: at 4 and at 0 hp is unchanged,
        // and at 2 it rises to 3.
        Scene.Touch(pick, heart.transform);
        Assert.Equal(4, p.health.hp);
        p.health.hp = 0;
        Scene.Touch(pick, heart.transform);
        Assert.Equal(0, p.health.hp);
        p.health.hp = 2;
        Scene.Touch(pick, heart.transform);
        Assert.Equal(3, p.health.hp);
        Assert.Same(pick.hpttt, p.music.clip);
        Host.Frame();
        Assert.False(heart);
    }

    [Fact]
    public void ItemMarkersLogAndSpeedUpVanishesOnContact()
    {
        Host.Make("markers", null, typeof(AtkUp), typeof(AtkSpdUp), typeof(NewBehaviourScript));
        var speedUp = Host.Make("speedUP", null, typeof(speedUP));
        Host.Frame();
        // The three marker components log in this order on the first frame. speedUP destroys
        // itself after touching any object at all.
        Assert.Equal(new[] { "atkUp", "atkSpdUp", "HPUP" }, Host.Log);
        Scene.Touch(speedUp.GetComponent<speedUP>(), Host.Make("anything").transform);
        Host.Frame();
        Assert.False(speedUp);
    }
}
