/*
 * Checks the level's world: barriers and roofs reacting to the hero and its weapons, scrolling
 * backgrounds, game over, the menu's saved sound settings, music per map, the arrow, the enemy
 * attack and small effects. Most tests start from Scene.Quiet. The game-over test uses Scene.Load
 * so that the first enemy spawn is kept, and the menu and music tests reset with Scene.Fresh
 * themselves. Sounds are recorded with Scene.Sounds, which maps each played AudioSource to its
 * SoundS index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    const float Frame = 1f / 60f;

    [Fact]
    public void BarrierLandsSlidesAndTakesAThrowThenLeavesAtMinus12()
    {
        Level level = Scene.Quiet(2);
        // Recording starts here, so only sounds from the hit below are heard.
        List<SoundS> heard = Scene.Sounds(level);
        GameObject barrier = Scene.Spawn(level.enemies[3], 4f, -2.4f);
        Engine.Run(0.2f);
        // By 0.2 s the barrier has landed and turned kinematic, and from then on it slides 0.15
        // left in each 0.02 s frame.
        Assert.True(barrier.GetComponent<Rigidbody2D>().isKinematic);
        float x = barrier.transform.position.x;
        Engine.Frame(0.02f);
        Assert.Equal(x - 0.15f, barrier.transform.position.x, 4);
        // A real throw at the barrier's x: the hit plays one explosion, removes the throw, shows
        // smoke, disables the collider and makes the sprite invisible.
        GameObject thrown = Scene.Spawn(level.throwPrefab, barrier.transform.position.x, -2.5f);
        Engine.Frame(0.02f);
        Assert.Equal(new[] { SoundS.explosion }, heard);
        Assert.True(thrown == null);
        Assert.True(barrier.GetComponent<BarrierController>().effSmock.activeSelf);
        Assert.False(barrier.GetComponent<PolygonCollider2D>().enabled);
        Assert.Equal(0f, barrier.GetComponent<SpriteRenderer>().color.a);
        Scene.RunUntil(() => barrier == null, 2.5f);
    }

    [Fact]
    public void PoisonBarrierIgnoresPlainThrowsAndHidesItsPartsOnAChaoThrow()
    {
        Level level = Scene.Quiet(2);
        List<SoundS> heard = Scene.Sounds(level);
        var barrier = Scene.Spawn(level.enemies[6], 4f, -2.4f).GetComponent<BarrierPoison>();
        Engine.Run(0.2f);
        // A bare trigger object tagged as a plain throw; the poison barrier must leave it alone,
        // play nothing and keep its box on.
        GameObject thrown = Scene.Hitter("throw", barrier.transform.position);
        Engine.Frame(0.02f);
        Assert.Empty(heard);
        Assert.False(thrown == null);
        Assert.True(barrier.box.enabled);
        Scene.Hitter("throwchao", barrier.transform.position);
        Engine.Frame(0.02f);
        Assert.Equal(new[] { SoundS.explosion }, heard);
        Assert.True(barrier.effSmoke.activeSelf);
        Assert.False(barrier.box.enabled);
        Assert.DoesNotContain(barrier.childObj, c => c.activeSelf);
        // With a boss killed, the barrier removes itself on the next frame.
        Data.isKillBoss = true;
        Engine.Frame(0.02f);
        Assert.True(barrier == null);
    }

    [Theory]
    [InlineData("Roof1", 0.1f, -0.2f)]
    [InlineData("Roof3", 1.6f, 1.3f)]
    [InlineData("Roof4", 1.6f, 1.3f)]
    public void RoofTurnsSolidUnderTheHeroAndPassableBelowOrOnceABossIsKilled(string tag, float solid, float passable)
    {
        Level level = Scene.Quiet(0, 2);
        GameObject roof = level.roofs.Single(r => r.tag == tag);
        var box = roof.GetComponent<BoxCollider2D>();
        float y = roof.transform.position.y;
        // Places the hero gap units above the roof, runs a frame and reports whether the roof lets
        // things pass.
        bool Trigger(float gap)
        {
            level.hero.transform.position = new Vector3(-6f, y + gap, 0f);
            Engine.Frame(0.02f);
            return box.isTrigger;
        }
        // The checks run in this order to show that the roof keeps its state between the two
        // thresholds. For Roof1, 0.15 above turns it solid, -0.05 keeps it solid, -0.25 turns it
        // passable, -0.05 keeps it passable, and 0.15 turns it solid again.
        Assert.True(box.isTrigger);
        Assert.False(Trigger(solid + 0.05f));
        Assert.False(Trigger((solid + passable) / 2f));
        Assert.True(Trigger(passable - 0.05f));
        Assert.True(Trigger((solid + passable) / 2f));
        Assert.False(Trigger(solid + 0.05f));
        // Once a boss is killed, the roof stays passable even above the solid threshold.
        Data.isKillBoss = true;
        Assert.True(Trigger(solid + 0.05f));
    }

    [Fact]
    public void BackgroundLayersScrollByTagWrapPastOneAndStopAtGameOver()
    {
        Level level = Scene.Quiet();
        Assert.Equal(0.003f, Data.speedRoad);
        Assert.Equal(new Vector3(25f, 2f, 0f), level.road.transform.localScale);
        Assert.Equal(1, level.road.GetComponent<MeshRenderer>().sortingOrder);
        GameObject coinLayer = level.backgrounds.Single(b => b.tag == "BackGroundCoin");
        Assert.Equal(2, coinLayer.GetComponent<MeshRenderer>().sortingOrder);
        Material coin = coinLayer.GetComponent<Renderer>().material;
        Material road = level.road.GetComponent<Renderer>().material;
        // Runs 70 frames of 0.02 s; the road offset of 0.21 equals 70 × 0.003, the road speed
        // added once per frame.
        Engine.Run(70 * 0.02f, 0.02f);
        Assert.Equal(0.21f, road.mainTextureOffset.x, 4);
        Assert.Equal(0.05f, coin.mainTextureOffset.x, 4);
        // After game over, ten more frames leave the road offset where it was.
        Data.isGameOver = true;
        Engine.Run(0.2f, 0.02f);
        Assert.Equal(0.21f, road.mainTextureOffset.x, 4);
    }

    [Fact]
    public void GameOverWhenTheHeartBarIsEmptySoEnemiesGo()
    {
        Level level = Scene.Load();
        Engine.Frame(Frame);
        // Scene.Load keeps the enemy manager, so after one frame its first spawn is the only
        // clone.
        GameObject enemy = Engine.Objects.Single(g => g.name.EndsWith("(Clone)"));
        // One hit takes 0.1 of the bar, as the attack test shows, so this hit empties it. Game
        // over is set only on the following frame, and the enemy is removed the frame after that.
        HearBar.heartBar.vitalityBar.fillAmount = 0.1f;
        Scene.Spawn(level.attack, 3f, 0f).GetComponent<Attack>().EnemyAttack();
        Assert.False(Data.isGameOver);
        Engine.Frame(Frame);
        Assert.True(Data.isGameOver);
        Engine.Frame(Frame);
        Assert.True(enemy == null);
    }

    [Fact]
    public void MenuButtonsFlipAndSaveTheSettingsAndTheNextStartAppliesThem()
    {
        Scene.Fresh();
        // Fresh cleared the saved settings, so the first frame writes both keys and leaves the
        // sound label empty.
        SoundManager menu = Level.Menu();
        Engine.Frame(Frame);
        Assert.Equal("", menu.txtSound.text);
        Assert.True(PlayerPrefs.HasKey("Sound") && PlayerPrefs.HasKey("Music"));
        AudioSource[] sources = menu.GetComponents<AudioSource>();
        // Flipping both turns them off: red becomes 0 in the label colour and 1 is stored for each
        // key. The sources past the first five are muted while the first five are not.
        menu.CheckSound();
        menu.CheckMusic();
        Assert.Equal(("Off", 0f, 1, 1), (menu.txtSound.text, menu.txtSound.color.r, PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music")));
        Assert.Equal("Off", menu.txtMusic.text);
        Assert.All(sources.Skip(5), s => Assert.True(s.mute));
        Assert.All(sources.Take(5), s => Assert.False(s.mute));

        // A second menu reads the saved settings as the next start would and shows both as off;
        // flipping back stores 0, unmutes the sounds and plays the menu music.
        menu = Level.Menu();
        sources = menu.GetComponents<AudioSource>();
        Engine.Frame(Frame);
        Assert.Equal(("Off", "Off"), (menu.txtSound.text, menu.txtMusic.text));
        Assert.True(sources[(int)SoundS.Hitted].mute);
        menu.CheckSound();
        menu.CheckMusic();
        Assert.Equal(("On", 1f, "On", 0, 0), (menu.txtSound.text, menu.txtMusic.color.r, menu.txtMusic.text, PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music")));
        Assert.False(sources[(int)SoundS.Hitted].mute);
        Assert.True(sources[(int)SoundS.bg_mainmenu].isPlaying);
    }

    [Fact]
    public void LevelPlaysTheMapsMusicTrack()
    {
        Scene.Fresh();
        PlayerPrefs.SetInt("Music", 0);
        Level level = Level.Load(2, 0);
        Engine.Frame(Frame);
        // Music is stored as on; with map 2, only the fourth of the first five sources, index 3,
        // should play.
        bool[] playing = level.sound.GetComponents<AudioSource>().Take(5).Select(s => s.isPlaying).ToArray();
        Assert.Equal(new[] { false, false, false, true, false }, playing);
    }

    [Fact]
    public void ArrowFliesRightAndTurnsToTheHeroWhenShotThenLeavesTheView()
    {
        Level level = Scene.Quiet();
        GameObject arrow = Scene.Spawn(level.arrow, 0f, 3f);
        Engine.Frame(Frame);
        // The arrow moves right 15 units a second and registers itself as Data.arrowObj.
        Assert.Equal(15f / 60f, arrow.transform.position.x, 4);
        Assert.Same(arrow.GetComponent<Arrow>(), Data.arrowObj);
        // The shoot flag is consumed in one frame, and that frame also turns the arrow to point at
        // the hero.
        Data.isShootArrow = true;
        Engine.Frame(Frame);
        Assert.False(Data.isShootArrow);
        Assert.Equal(Scene.Angle(level.hero.transform.position - arrow.transform.position), arrow.transform.rotation.eulerAngles.z, 2);
        Scene.RunUntil(() => arrow == null, 2f);
    }

    [Fact]
    public void AttackHurtsThroughTheShieldCountsKillsAndRemovesThrows()
    {
        Level level = Scene.Quiet();
        var attack = Scene.Spawn(level.attack, 3f, 0f).GetComponent<Attack>();
        // With the shield flag set, the first hit still costs 0.1 of the bar and shows the hit
        // panel.
        Data.player.isCheckShield = true;
        attack.EnemyAttack();
        Assert.Equal(0.9f, HearBar.heartBar.vitalityBar.fillAmount, 4);
        Assert.True(Data.gameControl.panelHit.activeSelf);
        Scene.Chao();
        attack.EnemyAttack();
        // The hits in chao and special form take only 0.05 more together, while Data.vitality
        // counts all three hits at -3.
        Scene.Special();
        attack.EnemyAttack();
        Assert.Equal(0.85f, HearBar.heartBar.vitalityBar.fillAmount, 4);
        Assert.Equal(-3, Data.vitality);
        attack.KillNumber();
        Assert.Equal((1, 1, true), (Data.killNumber, Data.allKillNumber, Attack.isCheckMultiKill));
        GameObject[] touching = { Scene.Spawn(level.throwPrefab, 3f, 0f), Scene.Hitter("throwchao", new Vector3(3f, 0f, 0f)), Scene.Hitter("slashesBox", new Vector3(3f, 0f, 0f)) };
        Engine.Frame(0.02f);
        // Throw objects touching the attack are removed; the slash box stays.
        Assert.Equal(new[] { true, true, false }, touching.Select(g => g == null));
    }

    [Fact]
    public void SmallEffectsEaseSlideAndBringAnImage()
    {
        Level level = Scene.Quiet();
        GameObject ease = Scene.Spawn(level.effSp, 10f, 0f);
        GameObject slide = Scene.Spawn(level.throwSkillControl, 0f, 0f);
        Engine.Frame(0.02f);
        // The positions are compared by their text form, so only the digits ToString prints count.
        Assert.Equal(new Vector3(9.8f, 0.1f, 0f).ToString(), ease.transform.position.ToString());
        Assert.Equal(-0.12f, slide.transform.position.x, 4);
        Assert.NotNull(Scene.Spawn(level.testTouch, 0f, 0f).GetComponent<Image>());
    }
}
