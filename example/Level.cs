// The engine's part: builds in code the scenes that the engine would load from the game's scene
// files (not written here; missing art is a blank Sprite), as the start and the tests load them.
using System;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class Level
{
    // The background layers of each map, by tag; the road is the last.
    static readonly string[][] layers =
    {
        new[] { "BackGroundEnd", "Tuong", "BackGroundCoin", "Road" },
        new[] { "BackGroundEnd2", "BackGroundEnd2_1", "Road2" },
        new[] { "BackGroundEnd3", "BackGroundEnd3_1", "BackGroundEnd3_2", "BackGroundEnd3_3", "Road3" },
        new[] { "BackGroundEnd3", "BackGroundEnd3_1", "BackGroundEnd3_2", "BackGroundEnd3_3", "Road3" },
    };

    public GameObject hero, shield, slashBox, specialRain, road;
    public GameObject[] roofs, backgrounds;
    public SoundManager sound;
    public EnemyManager enemyManager;
    public BossManger bossManager;
    // Prefabs that the scene holds.
    public GameObject throwPrefab, fireEff, bulletBoss, boss1, boss2, arrow, attack, effSp, throwSkillControl, testTouch;
    public GameObject[] enemies;

    /// <summary>The level scene of a map (0 to 3), with the hero Panelshop.selectChar.</summary>
    public static Level Load(int map, int heroIndex)
    {
        var level = new Level();
        Engine.Load("GamePlay", () => level.Build(map, heroIndex));
        return level;
    }

    /// <summary>The MainMenu scene: its SoundManager with the Sound and Music labels.</summary>
    public static SoundManager Menu()
    {
        SoundManager menu = null;
        Engine.Load("MainMenu", () =>
        {
            menu = Sounds();
            Wire(menu, "txtSound", Make("TxtSound", menu.gameObject).AddComponent<Text>(),
                "txtMusic", Make("TxtMusic", menu.gameObject).AddComponent<Text>());
        });
        return menu;
    }

    /// <summary>The player presses the throw button: the throw appears at the hero and the gauge fills.</summary>
    public void PressThrow()
    {
        UnityEngine.Object.Instantiate(throwPrefab, hero.transform.position, Quaternion.identity);
        Data.throwSkill.throwImage.fillAmount = 1f;
        Data.isThrowClick = true;
    }

    void Build(int map, int heroIndex)
    {
        Panelshop.selectChar = heroIndex;
        Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();

        GameObject hud = Make("HUD");
        var game = Make("GameController").AddComponent<GameController>();
        var scoreBar = Make("ScoreBar", hud).AddComponent<Slider>();
        scoreBar.maxValue = 500f;
        Wire(game, "idMap", map, "scoreBar", scoreBar, "panelKillBoss", Make("PanelKillBoss", active: false),
            "panelHit", Make("PanelHit", active: false), "hudObj", new[] { hud });
        Wire(Make("HearBar", hud).AddComponent<HearBar>(), "vitalityBar", Img("Vitality", hud));
        Wire(Make("Special", hud).AddComponent<Special>(), "specialImage", Img("SpecialImage", hud), "throwButton", Img("ThrowButton", hud));
        Wire(Make("SlashSkill", hud).AddComponent<SlashSkill>(), "slashImage", Img("SlashImage", hud));
        Wire(Make("ThrowSkill", hud).AddComponent<ThrowSkill>(), "throwImage", Img("ThrowImage", hud), "thowImHine", Img("ThrowImHine", hud),
            "characSp1", new Sprite { name = "characSp1" }, "characSp2", new Sprite { name = "characSp2" },
            "characSp3", new Sprite { name = "characSp3" }, "chaoSP", new Sprite { name = "chaoSP" });
        Wire(Make("Transfigure", hud).AddComponent<Transfigure>(), "transFigreImage", Img("TransfigureImage", hud));
        sound = Sounds();

        hero = Make("Player", x: -6f, y: -2.5f, tag: "Player");
        hero.layer = LayerMask.NameToLayer("Player");
        Trigger<BoxCollider2D>(hero);
        hero.AddComponent(new[] { typeof(PlayerController), typeof(Player2Controller), typeof(Player3Controller) }[heroIndex]);
        shield = Make("Shield", tag: "shieldEf", active: false);
        shield.transform.localScale = new Vector3(2f, 2f, 1f);
        Trigger<CircleCollider2D>(shield);
        shield.AddComponent<Shield>();
        slashBox = Make("SlashesBox", tag: "slashesBox", active: false);
        Trigger<BoxCollider2D>(slashBox);
        slashBox.AddComponent<SlashesBox>();
        fireEff = Prefab("FireEff");
        Trigger<CircleCollider2D>(fireEff);
        fireEff.AddComponent<FireEff>();
        GameObject special = Prefab("SpecialBullet1", "specialbullet1");
        Trigger<BoxCollider2D>(special);
        Wire(special.AddComponent<BulletSpecial1>(), "effFire", fireEff);
        specialRain = Make("PointSpecialBullet", active: false);
        Wire(specialRain.AddComponent<PointSpecialBullet>(), "specialBullet1", special);
        throwPrefab = Prefab("Throw", "throw");
        Trigger<BoxCollider2D>(throwPrefab);
        Wire(throwPrefab.AddComponent<ThrowController>(), "trailThrow", throwPrefab.AddComponent<TrailRenderer>());

        // Each road's top stands at the hero's feet (-3): ScollingBgr makes Road 2 high, Road2 and Road3 3.5.
        backgrounds = Array.ConvertAll(layers[map], tag =>
        {
            GameObject layer = Make(tag, tag: tag, y: tag == "Road" ? -4f : tag.StartsWith("Road") ? -4.75f : 0f);
            Wire(layer.AddComponent<ScollingBgr>(), "me", layer.AddComponent<MeshRenderer>());
            return layer;
        });
        road = backgrounds[backgrounds.Length - 1];
        Trigger<BoxCollider2D>(road);
        roofs = new[] { Roof("Roof1", 2f, 0.5f), Roof("Roof3", -2f, -1f), Roof("Roof4", 6f, -1f) };

        arrow = Prefab("Arrow");
        arrow.AddComponent<SpriteRenderer>();
        arrow.AddComponent<Arrow>();
        attack = Prefab("Attack");
        Trigger<BoxCollider2D>(attack);
        attack.AddComponent<Attack>();
        effSp = Prefab("EffSp");
        effSp.AddComponent<EffSp>();
        throwSkillControl = Prefab("ThrowSkillControl");
        throwSkillControl.AddComponent<ThrowSkillControl>();
        testTouch = Prefab("TestTouch");
        testTouch.AddComponent<TestTouch>();

        bulletBoss = Prefab("BulletBoss");
        Wire(bulletBoss.AddComponent<BulletBoss>(), "effFire", fireEff, "boxBulletBoss", Trigger<CircleCollider2D>(bulletBoss));
        boss1 = Boss("Boss1", typeof(BossController));
        boss2 = Boss("Boss2", typeof(Boss2Controller));
        enemies = new[] { Enemy(1), Enemy(2), Enemy(3), Barrier(), Enemy(4), Enemy(5), BarrierPoison() };
        enemyManager = Make("EnemyManager", x: 3f, y: -3f).AddComponent<EnemyManager>();
        Wire(enemyManager, "SpawnObjects", enemies);
        bossManager = Make("BossManger", x: 6f, y: 3f).AddComponent<BossManger>();
        Wire(bossManager, "boss", map % 2 == 0 ? new[] { boss1, boss2 } : new[] { boss2, boss1 });
    }

    static SoundManager Sounds()
    {
        var manager = Make("SoundManager").AddComponent<SoundManager>();
        foreach (SoundS s in Enum.GetValues(typeof(SoundS))) manager.gameObject.AddComponent<AudioSource>();
        return manager;
    }

    GameObject Roof(string tag, float x, float y)
    {
        GameObject roof = Make(tag, x: x, y: y, tag: tag);
        roof.transform.localScale = new Vector3(3f, 0.3f, 1f);
        Wire(roof.AddComponent<RoofControl>(), "box2D", roof.AddComponent<BoxCollider2D>());
        return roof;
    }

    GameObject Enemy(int n)
    {
        GameObject enemy = Prefab("EnemySP" + n);
        Component script = enemy.AddComponent(typeof(EnemySP1).Assembly.GetType("EnemySP" + n));
        Wire(script, "rigEn" + n, enemy.AddComponent<Rigidbody2D>(), "boxEn" + n, Trigger<BoxCollider2D>(enemy),
            "en" + n + "Anim", enemy.AddComponent<SkeletonAnimation>(), "bloodEffect", Make("Blood", enemy, active: false));
        if (n == 3 || n == 5)
        {
            GameObject eye = Make("Raycast", enemy);
            Wire(eye.AddComponent(n == 3 ? typeof(RaycastEnemy) : typeof(RaycastEn5)),
                "sighStart", Make("SighStart", eye, -0.5f), "sighEnd", Make("SighEnd", eye, -8f));
            GameObject shot = Prefab("ThrowEnemy");
            Wire(shot.AddComponent<ThrowEnController>(), "effectThrow", Make("Effect", shot, active: false),
                "boxThrowEn", Trigger<CircleCollider2D>(shot));
            Wire(script, "throwEnemy", shot);
        }
        else
        {
            Wire(script, "sighStart", Make("SighStart", enemy, -0.5f), "sighEnd", Make("SighEnd", enemy, -3.5f),
                "slashStart", Make("SlashStart", enemy, -0.5f), "slashEnd", Make("SlashEnd", enemy, -2f));
        }
        return enemy;
    }

    GameObject Barrier()
    {
        GameObject barrier = Prefab("Barrier");
        barrier.AddComponent<SpriteRenderer>();
        Wire(barrier.AddComponent<BarrierController>(), "rigBarrier", barrier.AddComponent<Rigidbody2D>(),
            "effSmock", Make("Smoke", barrier), "boxBarrier", Trigger<PolygonCollider2D>(barrier));
        return barrier;
    }

    GameObject BarrierPoison()
    {
        GameObject barrier = Prefab("BarrierPoison");
        Wire(barrier.AddComponent<BarrierPoison>(), "rigBarrier", barrier.AddComponent<Rigidbody2D>(),
            "effSmoke", Make("Smoke", barrier, active: false), "childObj", new[] { Make("Poison", barrier), Make("Barrel", barrier) },
            "box", Trigger<BoxCollider2D>(barrier));
        return barrier;
    }

    GameObject Boss(string name, Type type)
    {
        GameObject boss = Prefab(name);
        boss.transform.localScale = new Vector3(3f, 3f, 1f);
        var health = Make("HeathBar", boss).AddComponent<Slider>();
        health.maxValue = 10f;
        health.value = 10f;
        Component script = boss.AddComponent(type);
        Wire(script, "heathBar", health, "blackHoldIn", Prefab("BlackHole"), "animBoss", boss.AddComponent<SkeletonAnimation>(),
            "bloodEffect", Make("Blood", boss, active: false), "effDie", Make("EffDie", boss), "bulletBoss", bulletBoss,
            "boxBoss", Trigger<BoxCollider2D>(boss));
        if (type == typeof(BossController))
            Wire(script, "signStart", Make("SignStart", boss), "sigEnd", Make("SigEnd", boss, -0.7f, -0.7f),
                "rayStart", Make("RayStart", boss), "rayEnd", Make("RayEnd", boss, 0f, -0.6f),
                "lyMask", (LayerMask)(1 << LayerMask.NameToLayer("Player")));
        else
            Wire(script, "fox", Prefab("Fox"));
        return boss;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.SetActive(active);
        return go;
    }

    static GameObject Prefab(string name, string tag = "Untagged") => Engine.Prefab(Make(name, tag: tag));

    static T Trigger<T>(GameObject go) where T : Collider2D
    {
        var collider = go.AddComponent<T>();
        collider.isTrigger = true;
        return collider;
    }

    static Image Img(string name, GameObject parent) => Make(name, parent).AddComponent<Image>();

    /// <summary>Sets serialized fields by name, as the engine does from the scene file.</summary>
    static void Wire(object target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, fields[i + 1]);
    }
}
