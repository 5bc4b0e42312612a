/*
 * Checks three companion pieces in isolation: the mech ball's follow speed, the mouse-held weapon
 * and the Mfashe turret. Each test builds bare objects with Host.Make and wires their public
 * fields by hand. It then advances frames or time before reading velocities and the spawned shot
 * components. The weapon test also sets pickItem counts to show how picked upgrades reach each
 * shot.
 */
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>The mech ball companion, the mouse and Mfashe.</summary>
public class CompanionTests : SceneTest
{
    [Fact]
    public void MechBallFollowsRemuOutsideItsDeadZone()
    {
        var remu = Host.Make("Remu");
        var far = Ball(remu, new Vector3(1, 0, 0));
        var near = Ball(remu, new Vector3(-0.2f, 0.5f, 0));
        Host.Frames(2);
        // The ball at distance 1 is outside the dead zone, and its expected x speed is -4 / 0.3 ×
        // 0.7 ≈ -9.333 to three places. The near ball, about 0.54 away, gets exactly (0, -10).
        Assert.Equal(-4f / 0.3f * 0.7f, far.velocity.x, 3);
        Assert.Equal(new Vector2(0, -10), near.velocity);
    }

    /// <summary>
    /// Builds a gravity-free ball whose move script points at both the target and its own
    /// transform, placed at the given point.
    /// </summary>
    static Rigidbody2D Ball(GameObject remu, Vector3 at)
    {
        var ball = Host.Make("MechBall", null, typeof(Rigidbody2D), typeof(MechBallMove));
        ball.GetComponent<Rigidbody2D>().gravityScale = 0;
        var move = ball.GetComponent<MechBallMove>();
        move.Remu = remu.transform;
        move.MechBall = ball.transform;
        ball.transform.position = at;
        return ball.GetComponent<Rigidbody2D>();
    }

    [Fact]
    public void HoldingTheMouseFiresAtTheMousePointWithPickedUpgrades()
    {
        var camera = Host.Make("Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        var picks = Host.Make("Remu", null, typeof(pickItem)).GetComponent<pickItem>();
        var ball = Host.Make("MechBall", null, typeof(AudioSource), typeof(MechBallShoot), typeof(MechBallWeapon));
        var weapon = ball.GetComponent<MechBallWeapon>();
        weapon.shotPrefab = Scene.Shot("playerShot");
        weapon.pI = picks;
        weapon.bulletS = 6;
        weapon.music = ball.GetComponent<AudioSource>();
        var mouse = Host.Make("Mouse", null, typeof(mousePos)).GetComponent<mousePos>();
        Host.Frame();
        // The pick counts are set after the first frame and read when the shot fires on the next.
        picks.numAU = 3;
        picks.numSu = 10;
        // A pointer at three quarters of a 1920×1080 screen is (1440, 810), the value mousePos
        // must report.
        Host.Mouse(new Vector3(1920 * 0.75f, 1080 * 0.75f, 0));
        Host.Press("Mouse0");
        Host.Frame();
        Assert.Equal(new Vector2(1440, 810), mouse.mousePosition);
        var shot = Assert.Single(Host.All<ShotScript>());
        // numAU of 3 becomes the shot's damage, and bulletS of 6 becomes its speed on both axes.
        Assert.Equal(3, shot.damage);
        var move = shot.GetComponent<MoveScript>();
        var aim = ((Vector2)camera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition)).normalized;
        Assert.True((move.direction - aim).magnitude < 1e-3f);
        Assert.Equal(new Vector2(6, 6), move.speed);
        // The next shot comes between 0.7 and 0.82 seconds after the first, and releasing the
        // button stops any further firing.
        Host.Run(0.7f);
        Assert.Single(Host.All<ShotScript>());
        Host.Run(0.12f);
        Assert.Equal(2, Host.All<ShotScript>().Count);
        Host.Release("Mouse0");
        Host.Run(1f);
        Assert.Equal(2, Host.All<ShotScript>().Count);
    }

    [Fact]
    public void MfasheShootsAtAHairBallThatTouchesIt()
    {
        // The turret sits at the origin. A hair ball at (0, 3) gives direction (0, 1), and one at
        // (-2, -2) gives about (-0.707, -0.707), both at speed 8.
        var turret = Host.Make("Mfashe", null, typeof(Mfashe)).GetComponent<Mfashe>();
        turret.shotPrefab = Scene.Shot("playerShot");
        var hairBall = Host.Make("hairBall", null, typeof(BoxCollider2D));
        hairBall.tag = "hairBall";
        hairBall.transform.position = new Vector3(0, 3, 0);
        Scene.Touch(turret, hairBall.transform);
        var move = Assert.Single(Host.All<MoveScript>());
        Assert.True((move.direction - new Vector2(0, 1)).magnitude < 1e-4f);
        Assert.Equal(new Vector2(8, 8), move.speed);
        hairBall.transform.position = new Vector3(-2, -2, 0);
        Scene.Touch(turret, hairBall.transform);
        Assert.True((Host.All<MoveScript>()[1].direction - new Vector2(-1, -1).normalized).magnitude < 1e-3f);
    }
}
