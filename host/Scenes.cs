// The scenes and prefabs that the engine's editor would hold, built in code with plain values that
// make a short stage: three waves, one of each enemy type, then the boss.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly string[] SoundNames = { "enemy hit", "enemy death", "enemy revive", "player damaged", "laser shot", "power up", "start reverse", "stop reverse", "beep" };

    public static void Register()
    {
        foreach (var name in new[] { "Start", "Controls", "Ded" }) Engine.AddScene(name, () => Obj("SceneChanger").AddComponent<SceneChanger>());
        Engine.AddScene("End", () =>
        {
            Obj("SceneChanger").AddComponent<SceneChanger>();
            var score = Obj("FinalScore");
            score.AddComponent<Text>();
            score.AddComponent<GetFinalScore>();
        });
        Engine.AddScene("SampleScene", Play);
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        return go;
    }

    /// <summary>A body with a sprite and a circle trigger.</summary>
    static GameObject Solid(GameObject go, float radius)
    {
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<CircleCollider2D>().radius = radius;
        return go;
    }

    static GameObject Effect<T>(string name) where T : Component
    {
        var go = Engine.Prefab(name);
        go.AddComponent<T>();
        return go;
    }

    static void Play()
    {
        var hit = Effect<ExplosionHandler>("hit");
        var death = Effect<ExplosionHandler>("death");
        var revive = Effect<ExplosionHandler>("revive");
        var bullet = Solid(Engine.Prefab("bullet"), 0.1f);
        bullet.AddComponent<BulletHandler>().hitEffect = hit;
        var killer = Solid(Engine.Prefab("bossKiller"), 0.3f);
        killer.AddComponent<BossKillerHandler>().hitEffect = hit;
        var enemyShot = Solid(Engine.Prefab("enemyShot"), 0.1f);
        enemyShot.AddComponent<EnemyShotHandler>().hitEffect = hit;
        var bossShot = Solid(Engine.Prefab("bossShot"), 0.15f);
        bossShot.AddComponent<BossShotHandler>().hitEffect = hit;

        T Enemy<T>(string name) where T : EnemyTemplate
        {
            var e = Solid(Engine.Prefab(name), 0.4f).AddComponent<T>();
            (e.health, e.points, e.damage, e.speed) = (3, 100, 20, 1.5f);
            (e.shot, e.shotSpeed, e.shotDamage, e.shotsPerSecond) = (enemyShot, 4, 10, 1);
            (e.deathEffect, e.reverseDeathEffect) = (death, revive);
            return e;
        }
        var enemy1 = Enemy<Enemy1>("enemy1");
        var enemy2 = Enemy<Enemy2>("enemy2");
        (enemy2.reach, enemy2.straifeSpeed) = (2, 1.5f);
        var enemy3 = Enemy<Enemy3>("enemy3");
        (enemy3.health, enemy3.points, enemy3.speed, enemy3.shotsPerSecond) = (5, 300, 2, 0.5f);

        var bossObject = Solid(Engine.Prefab("Boss"), 0.8f);
        bossObject.tag = "Boss";
        bossObject.transform.position = new Vector3(0, 3, 0);
        var hurtBox = Obj("bossHurtBox", bossObject, "BossBox");
        hurtBox.AddComponent<CircleCollider2D>().radius = 0.6f;
        hurtBox.AddComponent<bossHurtBox>();
        var boss = bossObject.AddComponent<Boss>();
        (boss.startPos, boss.speed, boss.xRange, boss.yRange) = (new Vector2(0, 3), 0.5f, 1.5f, 1);
        (boss.normalHitPoints, boss.specialHitPoints, boss.maxHealth, boss.maxLifepoints, boss.regainHealth, boss.damage) = (10, 1000, 30, 2, 10, 20);
        (boss.shot, boss.shotDamage, boss.specialAttackPause) = (bossShot, 2, 3);
        (boss.attack1ShotSpeed, boss.attack1FireSpeed, boss.attack1Amount) = (5, 4, 8);
        (boss.attack2ShotSpeed, boss.attack2FireSpeed, boss.attack2Amount, boss.attack2Volley) = (3, 1, 2, 8);
        boss.attacks = new[] { new Volley { attackNumber = 1, duration = 2 }, new Volley { attackNumber = 2, duration = 2 } };

        var absorb = Effect<absorbHandler>("absorb");

        Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
        var manager = Obj("GlobalManager");
        manager.AddComponent<GlobalManager>().bossPrefab = bossObject;
        Obj("SoundManager", manager).AddComponent<SoundManager>().sounds = SoundNames.Select(n => new Sound { name = n, clip = new AudioClip(n) }).ToArray();
        var enemies = Obj("EnemyManager", manager).AddComponent<EnemyManager>();
        enemies.enemyTypes = new GameObject[] { enemy1.gameObject, enemy2.gameObject, enemy3.gameObject };
        enemies.waves = new[]
        {
            new EnemyWave { count = 3, mid = 2, spread = 8, type = 0, duration = 4 },
            new EnemyWave { count = 2, mid = 0, spread = 6, type = 1, duration = 4 },
            new EnemyWave { count = 2, mid = 0, spread = 8, type = 2, duration = 5 },
        };
        var ui = Obj("UIManager", manager);
        ui.AddComponent<UIManager>();
        var health = Obj("Health", ui);
        health.AddComponent<LineRenderer>();
        health.AddComponent<HealthBarManager>();
        var power = Obj("Power", ui);
        power.AddComponent<LineRenderer>();
        var bar = power.AddComponent<PowerBarManager>();
        (bar.lowPower, bar.highPower) = (Color.red, new Color(0, 1, 1));
        var score = Obj("Score", ui);
        score.AddComponent<Text>();
        score.AddComponent<ScoreManager>();
        var bossKill = Obj("BossKill", ui);
        bossKill.AddComponent<Image>().color = Color.clear;
        bossKill.AddComponent<bossKillUiHandler>().imageColor = Color.red;

        var player = Solid(Obj("Player", null, "Player"), 0.2f);
        player.transform.position = new Vector3(0, -3.5f, 0);
        player.AddComponent<Animator>();
        player.AddComponent<PlayerInput>();
        var ship = player.AddComponent<PlayerController>();
        (ship.speed, ship.bullet, ship.bossKiller, ship.bulletSpeed, ship.bulletDamage, ship.fps) = (5, bullet, killer, 15, 1, 10);
        Obj("lethalEffect", player).AddComponent<SpriteRenderer>();
        Solid(Obj("GrazeBox", player, "GrazeBox"), 1).AddComponent<GrazeBoxHandler>().absorbEffect = absorb;
    }
}
