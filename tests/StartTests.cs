using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void XuliAttackChargesAndFiresTheCardChangeCardSelected()
    {
        var (p, cards, xuli) = Scene.Deck();
        Host.Put("Prefabs/xiaochu", Host.Prefab("xiaochu"));
        Scene.Tap(KeyCode.E);
        Assert.Equal(1, cards.useCard());
        Host.Press("Fire2");
        Host.Run(1f);
        Assert.True(p.movement.crouch);
        Assert.DoesNotContain(Host.All<Transform>(), t => t.name == "xiaochu(Clone)");
        Host.Run(2.1f);
        Assert.Single(Host.All<Transform>(), t => t.name == "xiaochu(Clone)");
        Assert.Same(xuli.qingchu, p.music.clip);
        Assert.False(p.movement.crouch);
        Assert.InRange(xuli.cd, 39.5f, 40f);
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
        Host.Frames(10);
        for (int i = 0; i < 12; i++)
            Assert.True((bullets[i].transform.position - (start[i] + bullets[i].dir * bullets[i].speed * 0.2f)).magnitude < 1e-3f);
        Assert.True((bullets[1].dir - Quaternion.AngleAxis(30, Vector3.forward) * bullets[0].dir).magnitude < 1e-4f);
    }
}
