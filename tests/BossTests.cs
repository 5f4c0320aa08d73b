/*
 * Runs the boss fights through the engine loop and checks what they leave behind. Each test sets
 * up a level with a Scene call, spawns or waits for a boss or its bullet, and advances time with
 * Engine.Frame, Engine.Run or Scene.RunUntil. It then asserts on the static Data state, the
 * bosses' health sliders, their Spine track 1, the camera and the sounds collected by
 * Scene.Sounds. Kill lands throws on a boss until its slider is empty. Destroyed objects are
 * detected through the stub's == operator, which makes a destroyed Object equal null.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests
{
    /// <summary>
    /// One sixtieth of a second (about 0.0167 s), the step for ordinary frames; every hit in both
    /// test files is instead followed by a 0.02-second step.
    /// </summary>
    const float Frame = 1f / 60f;

    /// <summary>
    /// Map 0 brings Boss1 and map 1 brings Boss2; a boss's clone carries the prefab name plus
    /// "(Clone)".
    /// </summary>
    [Theory]
    [InlineData(0, "Boss1(Clone)")]
    [InlineData(1, "Boss2(Clone)")]
    public void BossComesWhenTheScoreBarStandsAtFiveHundred(int map, string boss)
    {
        Level level = Scene.Quiet(map);
        List<SoundS> heard = Scene.Sounds(level);
        // Below the threshold the score bar reads the score itself (450), and no boss is present
        // yet.
        Data.score = 450;
        Engine.Frame(Frame);
        Assert.Equal(450f, Data.gameControl.scoreBar.value);
        Assert.Equal(0, Scene.Count(boss));
        // Crossing 500 in a single frame spawns the boss at (6, 3) with the bosssml1 sound and
        // sets isCheckBoss. The bar then shows 499.8 instead of 575.
        Data.score = 575;
        Engine.Frame(Frame);
        Assert.Equal(new[] { SoundS.bosssml1 }, heard);
        Assert.Equal(new Vector3(6f, 3f, 0f), Scene.Find(boss).transform.position);
        Assert.Equal(499.8f, Data.gameControl.scoreBar.value);
        Assert.True(Data.gameControl.isCheckBoss);
        // A further second adds no second boss, so crossing the threshold spawns it only once.
        Engine.Run(1f);
        Assert.Equal(1, Engine.Objects.Count(g => g.name.StartsWith("Boss") && g.name.EndsWith("(Clone)")));
    }

    /// <summary>Hits the boss with a throw a step until its health bar is empty; two throws reach it in the last step.</summary>
    static void Kill(GameObject boss, Slider health)
    {
        // Ends only when the slider reaches 0. Each pass spawns a throw at the boss's current
        // position and then advances 0.02 s.
        while (health.value > 0f)
        {
            Scene.Hitter("throw", boss.transform.position);
            if (health.value == 1f) Scene.Hitter("throw", boss.transform.position);
            Engine.Frame(0.02f);
        }
    }

    [Fact]
    public void Boss1DiesOnItsLastHitAndItsKillIsSavedAndReadBack()
    {
        Level level = Scene.Quiet();
        List<SoundS> heard = Scene.Sounds(level);
        // The boss is spawned at (6, 3) and given one frame to start before the first hit.
        GameObject boss = Scene.Spawn(level.boss1, 6f, 3f);
        var controller = boss.GetComponent<BossController>();
        Engine.Frame(Frame);
        // The special bullet is removed after its 0.02-second step, so it can hit only in that
        // step. The health slider drops to 9 and the blood effect and "hurt" animation show.
        GameObject bullet = Scene.Hitter("specialbullet1", boss.transform.position);
        Engine.Frame(0.02f);
        Object.Destroy(bullet);
        Assert.Equal(9f, controller.heathBar.value);
        Assert.True(controller.bloodEffect.activeSelf);
        Assert.Equal("hurt", controller.animBoss.state.GetCurrent(1).Animation.Name);
        Kill(boss, controller.heathBar);
        // Killing the boss ends on MonsterKill, while the first ten recorded sounds are all
        // bosssml3.
        Assert.Equal(SoundS.MonsterKill, heard.Last());
        Assert.Equal(Enumerable.Repeat(SoundS.bosssml3, 10), heard.Take(10));
        // One frame after death the score is 5000 and time runs at 0.1. The first HUD object is
        // hidden, the boss's box collider is off, isStatusBoss is set and track 1 plays "die".
        Engine.Frame(Frame);
        Assert.Equal(5000, Data.score);
        Assert.Equal(0.1f, Time.timeScale);
        Assert.False(Data.gameControl.hudObj[0].activeSelf);
        Assert.False(controller.boxBoss.enabled);
        Assert.True(BossController.isStatusBoss);
        Assert.Equal("die", controller.animBoss.state.GetCurrent(1).Animation.Name);
        // A second later time is back at 1, DieBoss has sounded and the camera is still turned
        // about z.
        Engine.Run(1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(SoundS.DieBoss, heard.Last());
        Assert.NotEqual(0f, Camera.main.transform.rotation.eulerAngles.z);
        // After 3.7 more seconds the kill panel shows and isKillBoss is set. The boss object is
        // destroyed, a BlackHole clone sits at the origin and the Boss1 kill count is 1.
        Engine.Run(3.7f);
        Assert.True(Data.gameControl.panelKillBoss.activeSelf);
        Assert.True(Data.isKillBoss);
        Assert.True(boss == null);
        Assert.Equal(new Vector3(0f, 0f, 0f), Scene.Find("BlackHole(Clone)").transform.position);
        Assert.Equal(1, Data.allKillBoss1);
        // Another 1.5 s later the camera's z angle is back to 0.
        Engine.Run(1.5f);
        Assert.Equal(0f, Camera.main.transform.rotation.eulerAngles.z);

        // A new start reads allKillBoss1 as 1, so the kill was saved, not only held in memory.
        Assert.Equal(1, Scene.NextStart("Data", "allKillBoss1"));
    }

    [Theory]
    [InlineData("Boss1", "BossController")]
    [InlineData("Boss2", "Boss2Controller")]
    public void EverySlashAtTheBossCosts1Health(string boss, string script)
    {
        Level level = Scene.Quiet();
        // The boss is placed at (-4.5, -1.5), the spot the slash box is expected to cover.
        GameObject target = Scene.Spawn(boss == "Boss1" ? level.boss1 : level.boss2, -4.5f, -1.5f);
        // The slash box is switched on for 0.1 s and off for 0.1 s, twice. The slider ends at 8,
        // so 8 + 2 gives a start of 10, and each activation costs exactly 1 however many frames it
        // stays on.
        for (int slash = 0; slash < 2; slash++)
        {
            level.slashBox.SetActive(true);
            Engine.Run(0.1f);
            level.slashBox.SetActive(false);
            Engine.Run(0.1f);
        }
        // The slider is read by field name from the script named in the row, so both boss
        // controllers are checked the same way.
        Assert.Equal(8f, Scene.Field<Slider>(target, script, "heathBar").value);
    }

    [Fact]
    public void Boss1DivesAtTheHeroStrikesAndShoots()
    {
        Level level = Scene.Quiet();
        var controller = Scene.Spawn(level.boss1, 6f, 3f).GetComponent<BossController>();
        bool shot = false;
        // Samples track 1 and also notes whether a boss bullet has existed at any sampled moment.
        // Before any animation is set, GetCurrent gives null and so does the name.
        string Track() { shot |= Scene.Count("BulletBoss(Clone)") > 0; return controller.animBoss.state.GetCurrent(1)?.Animation.Name; }
        Scene.RunUntil(() => Track() == "flydown", 30f);
        // The stub's SetAnimation creates a new entry on each call. The same entry 0.05 s later
        // therefore shows the dive is not restarted every frame.
        Spine.TrackEntry dive = controller.animBoss.state.GetCurrent(1);
        Engine.Run(0.05f);
        Assert.Same(dive, controller.animBoss.state.GetCurrent(1));
        // The wait needs both a bullet seen at some point and a hit on the hero (vitality below
        // 0), with 30 s allowed.
        Scene.RunUntil(() => { Track(); return shot && Data.vitality < 0; }, 30f);
        Assert.Equal("attack2", controller.animBoss.state.GetCurrent(1).Animation.Name);
        // One hit takes a tenth off the heart bar: 1 − 0.1 = 0.9, compared to 4 decimals. After
        // the strike isCheckCollision is false.
        Assert.Equal(0.9, HearBar.heartBar.vitalityBar.fillAmount, 4);
        Assert.False(controller.isCheckCollision);
    }

    [Fact]
    public void Boss1LeavesTheHeartBarUnderTheShield()
    {
        Level level = Scene.Quiet();
        // With the shield on, vitality still falls below 0, but the heart bar stays full and the
        // hit panel stays hidden.
        Data.player.isCheckShield = true;
        Scene.Spawn(level.boss1, 6f, 3f);
        Scene.RunUntil(() => Data.vitality < 0, 30f);
        Assert.Equal(1f, HearBar.heartBar.vitalityBar.fillAmount);
        Assert.False(Data.gameControl.panelHit.activeSelf);
    }

    [Fact]
    public void Boss2SummonsTheFoxShootsAndItsDeathClearsTheEnemies()
    {
        Level level = Scene.Quiet(1);
        GameObject boss = Scene.Spawn(level.boss2, 6f, 3f);
        var controller = boss.GetComponent<Boss2Controller>();
        Scene.RunUntil(() => Scene.Count("BulletBoss(Clone)") > 0, 30f);
        // The first bullet appears 0.5 to the left of and 1 below Boss2's position, checked to 3
        // decimals.
        Vector3 at = Scene.Find("BulletBoss(Clone)").transform.position;
        Assert.Equal(boss.transform.position.x - 0.5f, at.x, 3);
        Assert.Equal(boss.transform.position.y - 1f, at.y, 3);
        // Two frames after the shot, track 1 plays "reset".
        Engine.Run(2f / 60f);
        Assert.Equal("reset", controller.animBoss.state.GetCurrent(1).Animation.Name);
        Scene.RunUntil(() => Scene.Count("Fox(Clone)") > 0, 30f);
        // The fox clone appears at (15, -2.5).
        Assert.Equal(new Vector3(15f, -2.5f, 0f), Scene.Find("Fox(Clone)").transform.position);

        // Five seconds after the kill, isStatusBoss is set, and the Boss2 kill count is 1 both in
        // Data and in PlayerPrefs under "AllKillBoss2".
        Kill(boss, controller.heathBar);
        Engine.Run(5f);
        Assert.True(BossController.isStatusBoss);
        Assert.Equal(1, Data.allKillBoss2);
        Assert.Equal(1, PlayerPrefs.GetInt("AllKillBoss2"));
        // An enemy spawned after Boss2's death is gone within one frame.
        GameObject enemy = Scene.Spawn(level.enemies[0], 0f, 0f);
        Engine.Frame(Frame);
        Assert.True(enemy == null);
    }

    [Fact]
    public void BossBulletAimsAtTheHeroAndFlies20()
    {
        Level level = Scene.Quiet();
        // The bullet starts at (0, 3). After one frame it must face the hero to 1 decimal of a
        // degree and have moved 20/60 ≈ 0.333, a speed of 20 per second.
        GameObject bullet = Scene.Spawn(level.bulletBoss, 0f, 3f);
        Engine.Frame(Frame);
        Assert.Equal(Scene.Angle(level.hero.transform.position - new Vector3(0f, 3f, 0f)), bullet.transform.rotation.eulerAngles.z, 1);
        Assert.Equal(20f / 60f, Scene.Distance(bullet.transform.position, new Vector3(0f, 3f, 0f)), 3);
    }

    [Theory]
    [InlineData("shieldEf", false, false, false)]
    [InlineData("throwchao", false, true, true)]
    [InlineData("specialKillAllbullet", false, true, true)]
    [InlineData("slashesBox2", false, true, true)]
    [InlineData("Road3", false, true, true)]
    [InlineData("slashesBox", false, false, false)]
    [InlineData("slashesBox", true, true, true)]
    [InlineData("Player", false, false, true)]
    public void BossBulletAnswersWhatItTouches(string tag, bool chao, bool burst, bool fire)
    {
        Level level = Scene.Quiet();
        if (chao) Scene.Chao();
        GameObject bullet = Scene.Spawn(level.bulletBoss, 0f, 3f);
        Engine.Frame(Frame);
        // The aim is recorded before the hit so the reflected heading can be compared with it.
        float aim = bullet.transform.rotation.eulerAngles.z;
        Scene.Hitter(tag, bullet.transform.position);
        Engine.Frame(0.02f);
        Assert.Equal(burst, bullet == null);
        Assert.Equal(fire, Scene.Count("FireEff(Clone)") == 1);
        // Only a shieldEf hit gets the remaining checks, because in every other row the bullet is
        // destroyed or not reflected.
        if (tag != "shieldEf") return;
        var script = bullet.GetComponent<BulletBoss>();
        Assert.Equal(100f, script.speedBullet);
        Assert.False(script.boxBulletBoss.enabled);
        // The shield turns the bullet 220 degrees and sets its speed to 100. For an aim of 200:
        // (200 + 220) % 360 = 60, compared to whole degrees.
        Assert.Equal((aim + 220f) % 360f, bullet.transform.rotation.eulerAngles.z, 0);
        Engine.Run(1f);
        Assert.True(bullet == null);
    }
}
