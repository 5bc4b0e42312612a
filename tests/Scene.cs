// Builds the objects the game's scenes hold, wired as the scene files wire them.
using System;
using UnityEngine;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene and ends with no script having thrown.</summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest() => Host.Reset();
    public void Dispose() => Assert.Empty(Host.Errors);
}

public class Player
{
    public GameObject go;
    public Animator anim;
    public CharacterController2D controller;
    public HealthScript health;
    public PlayerMovement movement;
    public Rigidbody2D body;
    public AudioSource music;
    public Transform transform => go.transform;
}

public static class Scene
{
    public const int GroundLayer = 8;

    public static GameObject Ground()
    {
        var ground = Host.Make("ground", null, typeof(BoxCollider2D));
        ground.layer = GroundLayer;
        ground.tag = "ground";
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.GetComponent<BoxCollider2D>().size = new Vector2(200, 1);
        return ground;
    }

    /// <summary>Reimu standing on the ground at x, with her controller, health, movement and gun.</summary>
    public static Player Reimu(float x = 0)
    {
        Ground();
        var go = Host.Make("Reimu", null, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(AudioSource));
        go.tag = "Player";
        go.transform.position = new Vector3(x, 0.5f, 0);
        go.GetComponent<Rigidbody2D>().gravityScale = 3;
        var check = Host.Make("GroundCheck", go.transform);
        check.transform.localPosition = new Vector3(0, -0.5f, 0);
        var p = new Player { go = go, anim = go.GetComponent<Animator>(), body = go.GetComponent<Rigidbody2D>(), music = go.GetComponent<AudioSource>() };
        p.controller = go.AddComponent<CharacterController2D>();
        p.health = go.AddComponent<HealthScript>();
        p.movement = go.AddComponent<PlayerMovement>();
        p.controller.m_Anim = p.anim;
        p.controller.hs = p.health;
        Host.Set(p.controller, "m_GroundCheck", check.transform);
        Host.Set(p.controller, "m_WhatIsGround", (LayerMask)(1 << GroundLayer));
        p.movement.controller = p.controller;
        p.movement.m_Anim = p.anim;
        p.movement.m_RigidBody = p.body;
        p.movement.hs = p.health;
        p.movement.run = Host.Clip("run");
        p.movement.hit = Host.Clip("hit");
        p.movement.Aujump = Host.Clip("jump");
        p.health.m_Anim = p.anim;
        p.health.characterController2D = p.controller;
        p.health.ondeath = Host.Make("GameManager", null, typeof(velrezoGameManger)).GetComponent<velrezoGameManger>();
        Host.Play(p.anim, "Remu");
        return p;
    }

    /// <summary>A shot prefab: body, MoveScript, ShotScript and a trigger collider.</summary>
    public static Transform Shot(string tag = "shot")
    {
        var shot = Host.Prefab(tag, null, typeof(Rigidbody2D), typeof(MoveScript), typeof(ShotScript), typeof(BoxCollider2D));
        shot.tag = tag;
        shot.GetComponent<Rigidbody2D>().gravityScale = 0;
        shot.GetComponent<BoxCollider2D>().isTrigger = true;
        return shot.transform;
    }

    public static bulletMover Bullet()
    {
        var bullet = Host.Prefab("bullet", null, typeof(bulletMover), typeof(BoxCollider2D));
        bullet.tag = "shot";
        return bullet.GetComponent<bulletMover>();
    }

    /// <summary>One press and release of a key, a frame each.</summary>
    public static void Tap(KeyCode key)
    {
        Host.Press(key);
        Host.Frame();
        Host.Release(key);
        Host.Frame();
    }

    /// <summary>Reimu with the three spell cards and her charge attack.</summary>
    public static (Player p, ChangeCard cards, xuliAttack xuli) Deck()
    {
        var p = Reimu();
        var cards = Host.Make("Cards", null, typeof(ChangeCard)).GetComponent<ChangeCard>();
        cards.cardPrefabs = new[] { Host.Make("card0"), Host.Make("card1"), Host.Make("card2") };
        cards.length = 3;
        var xuli = p.go.AddComponent<xuliAttack>();
        xuli.PM = p.movement;
        xuli.CG = cards;
        xuli.Remu = xuli.Reimu = p.go;
        xuli.music = p.music;
        xuli.fly = Host.Clip("fly");
        xuli.qingchu = Host.Clip("qingchu");
        Host.Put("Prefabs/Shield", Host.Prefab("Shield"));
        return (p, cards, xuli);
    }

    /// <summary>An object with a tag, as stage triggers, items and sight checks are.</summary>
    public static GameObject Thing(string tag, params Type[] components)
    {
        var go = Host.Make(tag, null, components);
        go.tag = tag;
        return go;
    }

    /// <summary>Degrees between two directions.</summary>
    public static float Angle(Vector2 a, Vector2 b) =>
        (float)(Math.Acos(Math.Clamp((a.x * b.x + a.y * b.y) / (a.magnitude * b.magnitude), -1f, 1f)) * 180 / Math.PI);

    /// <summary>What physics would send when other's collider enters target's trigger.</summary>
    public static void Touch(Component target, Component other, string message = "OnTriggerEnter2D")
    {
        var collider = other.GetComponent<Collider2D>() ?? other.gameObject.AddComponent<BoxCollider2D>();
        target.SendMessage(message, collider);
    }
}
