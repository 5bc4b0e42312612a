// The start: builds the first level as its scene would, runs it through the Unity stand-in with
// scripted input, delivers the contacts physics would, and prints what happened.
using System;
using System.Linq;
using UnityEngine;
using UnityHost;

static class Program
{
    /// <summary>
    /// Shared by both guns: gravityScale 0 keeps a shot flying level, and isTrigger stops
    /// Physics2D.Step from landing it on the ground, since only solid boxes land.
    /// </summary>
    static Transform Shot(string name, string tag)
    {
        var shot = Host.Prefab(name, null, typeof(Rigidbody2D), typeof(MoveScript), typeof(ShotScript), typeof(BoxCollider2D));
        shot.tag = tag;
        shot.GetComponent<Rigidbody2D>().gravityScale = 0;
        shot.GetComponent<BoxCollider2D>().isTrigger = true;
        return shot.transform;
    }

    static void Main()
    {
        Host.Reset();
        Host.Put("xiaoguaishot", Host.Clip("xiaoguaishot"));
        foreach (var item in new[] { "hpUp", "atkUp", "atkSpdUp" })
            Host.Put("Prefabs/" + item, Host.Prefab(item));

        var ground = Host.Make("ground", null, typeof(BoxCollider2D));
        // Layer 8 is the single bit in m_WhatIsGround (1 << 8), so the ground check's overlap
        // query can find this collider.
        ground.layer = 8;
        // The top face is at y 0: centre -0.5 plus half of height 1. With no Rigidbody2D,
        // Physics2D.Step treats this box as a floor.
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.GetComponent<BoxCollider2D>().size = new Vector2(200, 1);
        var manager = Host.Make("GameManager", null, typeof(velrezoGameManger)).GetComponent<velrezoGameManger>();

        // Reimu
        var reimu = Host.Make("Reimu", null, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(AudioSource));
        reimu.tag = "Player";
        // Reimu's default 1×1 box then rests with its bottom at y 0, exactly on the ground's top.
        // GroundCheck at local -0.5 sits on that same surface.
        reimu.transform.position = new Vector3(0, 0.5f, 0);
        reimu.GetComponent<Rigidbody2D>().gravityScale = 3;
        var groundCheck = Host.Make("GroundCheck", reimu.transform);
        groundCheck.transform.localPosition = new Vector3(0, -0.5f, 0);
        var anim = reimu.GetComponent<Animator>();
        var controller = reimu.AddComponent<CharacterController2D>();
        var health = reimu.AddComponent<HealthScript>();
        var movement = reimu.AddComponent<PlayerMovement>();
        reimu.AddComponent<remuShootScript>();
        var weapon = reimu.AddComponent<WeaponScript>();
        controller.m_Anim = anim;
        controller.hs = health;
        Host.Set(controller, "m_GroundCheck", groundCheck.transform);
        Host.Set(controller, "m_WhatIsGround", (LayerMask)(1 << 8));
        movement.controller = controller;
        movement.m_Anim = anim;
        movement.m_RigidBody = reimu.GetComponent<Rigidbody2D>();
        movement.hs = health;
        movement.run = Host.Clip("run");
        movement.Aujump = Host.Clip("jump");
        movement.hit = Host.Clip("hit");
        health.m_Anim = anim;
        health.characterController2D = controller;
        health.ondeath = manager;
        reimu.GetComponent<remuShootScript>().m_Anim = anim;
        weapon.shotPrefab = Shot("playerShot", "playerShot");
        weapon.target = reimu.transform;
        Host.Play(anim, "Remu");

        // The score board: totalPoint over five GetPoint; the enemy stands under the first.
        var board = Host.Make("Points", null, typeof(totalPoint), typeof(AudioSource));
        var total = board.GetComponent<totalPoint>();
        total.music = board.GetComponent<AudioSource>();
        for (int i = 1; i <= 5; i++) Host.Make("P" + i, board.transform, typeof(GetPoint));

        // One flymove2 enemy with xiaoguaiweapon2
        var enemy = Host.Make("Enemy", board.transform.GetChild(0), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(flymove2),
            typeof(ItemRandomDrop), typeof(XiaoguaiHealthScript), typeof(AudioSource), typeof(xiaoguaiweapon2));
        enemy.tag = "Enemy";
        enemy.transform.position = new Vector3(6, 4, 0);
        enemy.GetComponent<Rigidbody2D>().gravityScale = 0;
        var fly = enemy.GetComponent<flymove2>();
        fly.move = health;
        fly.timeup = 1;
        fly.waittimeup = 4;
        var gun = enemy.GetComponent<xiaoguaiweapon2>();
        gun.stop = fly;
        gun.moveback = fly;
        gun.target = reimu.transform;
        // Enemy shots carry the tag "shot", and the count and hits below pick them out by it. Fire
        // picks Reimu's by "playerShot".
        gun.shotPrefab = Shot("enemyShot", "shot");
        var enemyHealth = enemy.GetComponent<XiaoguaiHealthScript>();
        enemyHealth.hp = 1;
        enemyHealth.IRD = enemy.GetComponent<ItemRandomDrop>();
        enemyHealth.Edeadpar = Host.Prefab("deathEffect");
        enemy.AddComponent<XiaoguaiEnmyScipt>();

        var trigger2 = Host.Make("trigger2", null, typeof(BoxCollider2D));
        trigger2.tag = "trigger2";
        trigger2.transform.position = new Vector3(3, 0.5f, 0);

        void Report(string what) => Console.WriteLine(
            $"{what,-28} t={Time.time:F2}s Reimu at {reimu.transform.position} hp {health.hp}  enemy {(enemy ? enemy.transform.position.ToString() : "gone")}");

        Host.Run(0.5f);
        Report("standing");
        Host.Axis("Horizontal", 1);
        Host.Run(0.5f);
        Report("running right");
        Host.Axis("Horizontal", 0);
        Host.Press("Jump");
        Host.Run(0.2f);
        Report("jumping");
        Host.Release("Jump");
        Host.Run(1f);
        Report("landed");

        int fired = 0;
        ShotScript Fire()
        {
            Host.Press("Fire1");
            // Exactly one frame passes between press and release. Input.BeginFrame reports Fire1
            // as down only in the frame it first shows as held.
            Host.Frame();
            Host.Release("Fire1");
            fired++;
            return Host.All<ShotScript>().Last(s => s.tag == "playerShot");
        }
        var shot = Fire();
        Host.Run(0.2f);
        Console.WriteLine($"Reimu fired: Attack1 {Host.Triggered(anim, "Attack1")}, shot at {shot.transform.position}");

        Host.Axis("Horizontal", 1);
        while (reimu.transform.position.x < trigger2.transform.position.x) Host.Frame();
        Host.Axis("Horizontal", 0);
        reimu.SendMessage("OnTriggerEnter2D", trigger2.GetComponent<BoxCollider2D>());
        Host.Frame();
        Report("stepped onto trigger2");
        Console.WriteLine($"whetherMove2 {health.whetherMove2}, trigger2 {(trigger2 ? "still there" : "gone")}");

        Host.Run(3f);
        Report("enemy hovering, firing");
        // Takes a snapshot of the enemy shots now. Index 0 below needs at least one, and
        // Skip(1).Take(3) uses at most the next three.
        var enemyShots = Host.All<ShotScript>().Where(s => s.tag == "shot").ToList();
        Console.WriteLine($"enemy shots in flight: {enemyShots.Count}");

        reimu.SendMessage("OnTriggerEnter2D", enemyShots[0].GetComponent<BoxCollider2D>());
        Host.Frame();
        Report("hit by an enemy shot");

        shot = Fire();
        enemy.SendMessage("OnTriggerEnter2D", shot.GetComponent<BoxCollider2D>());
        Host.Frame();
        Report("shot the enemy");
        Console.WriteLine($"score {total.Point}, Reimu's shots fired {fired}, " +
            $"items dropped {Host.All<Transform>().Count(t => t.name.StartsWith("hpUp") || t.name.StartsWith("atk"))}, " +
            $"death effect {(Host.Find("deathEffect(Clone)") ? "shown" : "missing")}");

        foreach (var enemyShot in enemyShots.Skip(1).Take(3))
        {
            reimu.SendMessage("OnTriggerEnter2D", enemyShot.GetComponent<BoxCollider2D>());
            Host.Frame();
        }
        Report("hit by three more shots");
        Console.WriteLine($"Die {anim.GetBool("Die")}, levels asked for: [{string.Join(", ", Host.Levels)}], script errors: {Host.Errors.Count}");
    }
}
