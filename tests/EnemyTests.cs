/*
 * Checks the enemy waves, melee and ranged enemies, the hero's damage rules and the clean-up when
 * a level ends. Each test sets up a level with a Scene call, spawns enemy prefabs picked by name,
 * and advances time with Engine.Frame, Engine.Run or Scene.RunUntil. It then asserts on Data's
 * vitality, score and kill counters, the heart bar and the enemies' Spine tracks. Removal is
 * checked with == null, which the stub makes true for destroyed objects.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    const float Frame = 1f / 60f;

    /// <summary>
    /// Single throws if no prefab, or more than one, has that exact name.
    /// </summary>
    static GameObject Prefab(Level level, string name) => level.enemies.Single(e => e.name == name);

    [Theory]
    [InlineData(0, 4, 3.0f)]
    [InlineData(1, 6, 2.0f)]
    [InlineData(2, 7, 1.5f)]
    [InlineData(3, 7, 1.0f)]
    public void WavesSpawnTheMapsShareOfTheSevenPrefabs(int map, int n, float timeMax)
    {
        // Straight after loading exactly one clone exists, and it stands at (9, 2).
        Level level = Scene.Load(map);
        GameObject first = Engine.Objects.Single(g => g.name.EndsWith("(Clone)"));
        Assert.Equal(new Vector3(9f, 2f, 0f), first.transform.position);
        Assert.Equal(timeMax, level.enemyManager.Timemax);
        var names = level.enemies.Select(e => e.name + "(Clone)").ToList();
        var seen = new HashSet<string>();
        // 40 × 60 = 2400 frames of 1/60 s, that is 40 s of play.
        for (int i = 0; i < 40 * 60; i++)
        {
            Engine.Frame(Frame);
            // Only clones of the level's enemy prefabs are collected, so bullets and effects are
            // not counted.
            seen.UnionWith(Engine.Objects.Select(g => g.name).Where(names.Contains));
        }
        // Both sides are sorted, so order is ignored. Each of the first n prefabs must appear
        // within 40 s and no later one may: map 0 uses 4, maps 2 and 3 all 7.
        Assert.Equal(names.Take(n).OrderBy(s => s), seen.OrderBy(s => s));
    }

    [Theory]
    [InlineData("EnemySP1", 100, 1f, 0)]
    [InlineData("EnemySP2", 100, 1f, 0)]
    [InlineData("EnemySP4", 200, 1.5f, 0)]
    [InlineData("EnemySP1", 100, 1f, 2)]
    public void MeleeEnemyStrikesTheHeroOnceAndDiesToAThrow(string name, int score, float removal, int map)
    {
        Level level = Scene.Quiet(map);
        List<SoundS> heard = Scene.Sounds(level);
        GameObject striker = Scene.Spawn(Prefab(level, name), 2f, -1.5f);
        // Each wait is allowed 1 s: first until the striker's Rigidbody2D is kinematic, then until
        // the hero is hit.
        Scene.RunUntil(() => striker.GetComponent<Rigidbody2D>().isKinematic, 1f);
        Scene.RunUntil(() => Data.vitality < 0, 1f);
        Assert.Equal(0.9, HearBar.heartBar.vitalityBar.fillAmount, 4);
        Assert.True(Data.gameControl.panelHit.activeSelf);
        // After 1.6 s more, vitality is still exactly -1, so the striker hits only once. It is
        // gone and the bar stays at 0.9.
        Engine.Run(1.6f);
        Assert.Equal(-1, Data.vitality);
        Assert.True(striker == null);
        Assert.Equal(0.9, HearBar.heartBar.vitalityBar.fillAmount, 4);

        GameObject target = Scene.Spawn(Prefab(level, name), 4f, -2.4f);
        Engine.Run(0.1f);
        // The throw is spawned at the enemy's x just below it at -2.5, and one 0.02-second step
        // registers the hit.
        GameObject thrown = Scene.Spawn(level.throwPrefab, target.transform.position.x, -2.5f);
        Engine.Frame(0.02f);
        // The sound list holds everything since the test began, so Hitted is the only sound over
        // both the strike and the kill.
        Assert.Equal(new[] { SoundS.Hitted }, heard);
        Assert.True(thrown == null);
        Assert.Equal(score, Data.score);
        Assert.Equal(1, Data.killNumber);
        Assert.Equal(1, Data.allKillNumber);
        // EnemySP4 counts toward allKillThuongsy, and the other melee enemies toward
        // allKillKiemsy.
        Assert.Equal(name == "EnemySP4" ? 1 : 0, Data.allKillThuongsy);
        Assert.Equal(name == "EnemySP4" ? 0 : 1, Data.allKillKiemsy);
        Assert.True(Data.isCheckMultiKill);
        // "die" may be on track 1 or 2, so both are checked.
        Assert.Contains("die", new[] { 1, 2 }.Select(i => target.GetComponent<SkeletonAnimation>().state.GetCurrent(i)?.Animation.Name));
        Assert.True(Scene.Field<GameObject>(target, name, "bloodEffect").activeSelf);
        // The body must stay until 0.1 s before the removal time and be gone 0.05 s after it. For
        // EnemySP4 (1.5): present at 0.02 + 1.4 = 1.42 s after the throw, gone by 1.57 s.
        Engine.Run(removal - 0.1f);
        Assert.False(target == null);
        Engine.Run(0.15f);
        Assert.True(target == null);
    }

    [Theory]
    [InlineData("EnemySP1")]
    [InlineData("EnemySP2")]
    [InlineData("EnemySP4")]
    public void AMeleeEnemysDeathOrStrikeLeavesTheOthersAsTheyAre(string name)
    {
        Level level = Scene.Quiet();
        // The first enemy is killed by a throw after one frame. The one at x = 8 and the one
        // spawned later at 12 must each still strike once.
        GameObject dying = Scene.Spawn(Prefab(level, name), 1f, -2.4f);
        Scene.Spawn(Prefab(level, name), 8f, -2.4f);
        Engine.Frame(Frame);
        Scene.Hitter("throw", dying.transform.position);
        Engine.Frame(0.02f);
        Scene.Spawn(Prefab(level, name), 12f, -2.4f);
        Engine.Run(2.5f);
        // The two survivors each cost one hit: vitality −2 and a bar of 1 − 2 × 0.1 = 0.8.
        Assert.Equal(-2, Data.vitality);
        Assert.Equal(0.8, HearBar.heartBar.vitalityBar.fillAmount, 4);
    }

    [Theory]
    [InlineData("EnemySP3", 175, 0.1f, -0.5f, 0.7f)]
    [InlineData("EnemySP5", 150, 0.5f, -1f, 1.3f)]
    public void RangedEnemyThrowsAtTheHeroTheShieldTurnsItBackAndAKillScores(string name, int score, float delay, float dx, float dy)
    {
        Level level = Scene.Quiet();
        List<SoundS> heard = Scene.Sounds(level);
        level.shield.SetActive(true);
        GameObject enemy = Scene.Spawn(Prefab(level, name), 2f, -2.4f);
        while (heard.Count == 0) Engine.Frame(Frame);
        Assert.Equal(new[] { SoundS.Throw }, heard);
        // No projectile exists 0.03 s before the delay, and one appears within the next 0.06 s.
        // For EnemySP5 (0.5): none at 0.47, one by 0.53.
        Engine.Run(delay - 0.03f);
        Assert.Equal(0, Scene.Count("ThrowEnemy(Clone)"));
        Scene.RunUntil(() => Scene.Count("ThrowEnemy(Clone)") > 0, 0.06f);
        GameObject shot = Scene.Find("ThrowEnemy(Clone)");
        Vector3 p = shot.transform.position, e = enemy.transform.position, hero = level.hero.transform.position;
        Assert.Equal(e.x + dx, p.x, 3);
        Assert.Equal(e.y + dy, p.y, 3);
        // After one frame the projectile faces the hero to 1 decimal of a degree and has moved
        // 18/60 = 0.3, a speed of 18 per second.
        Engine.Frame(Frame);
        float aim = Scene.Angle(hero - p);
        Assert.Equal(aim, shot.transform.rotation.eulerAngles.z, 1);
        Assert.Equal(18f / 60f, Scene.Distance(shot.transform.position, p), 3);

        while (shot != null && !heard.Contains(SoundS.HitWeaponThrow)) Engine.Frame(Frame);
        // The active shield sends the projectile back as the boss bullet is sent back. Its effect
        // is on, its speed is 100 and its heading is turned by 220 degrees.
        Assert.True(shot.GetComponent<ThrowEnController>().effectThrow.activeSelf);
        Assert.Equal(100f, shot.GetComponent<ThrowEnController>().speedThrowEn);
        Assert.Equal((aim + 220f) % 360f, shot.transform.rotation.eulerAngles.z, 1);
        Engine.Run(1f);
        Assert.True(shot == null);

        // A throwchao hit kills the ranged enemy. EnemySP3 counts toward allKillAmsat and EnemySP5
        // toward allKillCungthu, and the body is gone within 1 s.
        Scene.Hitter("throwchao", enemy.transform.position);
        Engine.Frame(0.02f);
        Assert.Equal(score, Data.score);
        Assert.Equal(1, name == "EnemySP3" ? Data.allKillAmsat : Data.allKillCungthu);
        Engine.Run(1f);
        Assert.True(enemy == null);
    }

    [Theory]
    [InlineData(false, false, false, 0.9f)]
    [InlineData(true, false, false, 0.95f)]
    [InlineData(true, true, false, 1f)]
    [InlineData(false, false, true, 1f)]
    [InlineData(true, false, true, 1f)]
    public void DamageRules(bool chao, bool special, bool shield, float heart)
    {
        Level level = Scene.Quiet();
        if (chao) Scene.Chao();
        if (special) Scene.Special();
        Data.player.isCheckShield = shield;
        Scene.Spawn(Prefab(level, "EnemySP1"), 0f, -2.4f);
        // Vitality still drops below 0 in every row; only the bar and the hit panel depend on the
        // rules.
        Scene.RunUntil(() => Data.vitality < 0, 1f);
        Assert.Equal(heart, HearBar.heartBar.vitalityBar.fillAmount, 4);
        // The hit panel shows exactly when the bar dropped.
        Assert.Equal(heart < 1f, Data.gameControl.panelHit.activeSelf);
    }

    [Fact]
    public void AnEnemyKilledBeforeItsSlashLandsDoesNoHarm()
    {
        Level level = Scene.Quiet();
        GameObject enemy = Scene.Spawn(Prefab(level, "EnemySP1"), -2.5f, -2.4f);
        // After 0.1 s the enemy has begun its attack (isEnAt). A slash that kills it then leaves
        // the bar full, and the score rises by EnemySP1's 100.
        Engine.Run(0.1f);
        Assert.True(enemy.GetComponent<EnemySP1>().isEnAt);
        Scene.Hitter("slashesBox", enemy.transform.position);
        Engine.Run(0.5f);
        Assert.Equal(1f, HearBar.heartBar.vitalityBar.fillAmount);
        Assert.Equal(100, Data.score);
    }

    [Theory]
    [InlineData("isGameOver")]
    [InlineData("isKillBoss")]
    [InlineData("isStatusBoss")]
    public void EnemiesAndBarriersLeaveWhenTheLevelEnds(string flag)
    {
        Level level = Scene.Quiet();
        // Each prefab is spawned two units apart at y = 2 (x = −4, −2, 0, …), and all are still
        // present one frame later.
        GameObject[] spawned = level.enemies.Select((e, i) => Scene.Spawn(e, 2f * i - 4f, 2f)).ToArray();
        Engine.Frame(Frame);
        Assert.DoesNotContain(spawned, g => g == null);
        if (flag == "isGameOver") Data.isGameOver = true;
        if (flag == "isKillBoss") Data.isKillBoss = true;
        if (flag == "isStatusBoss") BossController.isStatusBoss = true;
        Engine.Frame(Frame);
        // One frame after the flag is set, only barriers remain, and only for isGameOver or
        // isStatusBoss. With isKillBoss every spawned object is gone.
        foreach (GameObject g in spawned)
            Assert.Equal(flag == "isGameOver" && g.name.StartsWith("Barrier") || flag == "isStatusBoss" && g.name.StartsWith("Barrier"), g != null);
    }
}
