/*
 * Checks how the hero's weapon objects move, where they appear and when they vanish, by spawning
 * prefabs from the quiet level at set points and stepping frames. Positions are measured from the
 * hero's start at (-6, -2.5). A destroyed object is detected by its Unity null comparison.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
    const float Frame = 1f / 60f;

    [Theory]
    [InlineData("throw", 10f, 9f)]
    [InlineData("throwchao", 100f, 5f)]
    public void HerosThrowFliesAlongItsRightAxisUntilItsLimit(string tag, float speed, float limit)
    {
        Level level = Scene.Quiet();
        // The tag is set on the prefab before spawning so that the clone carries it.
        level.throwPrefab.tag = tag;
        // Rotated 90 degrees, its right axis points up, so a 0.02 s frame should raise y by speed
        // × 0.02, which is 0.2 for the plain throw.
        GameObject thrown = Scene.Spawn(level.throwPrefab, -6f, -2.5f, 90f);
        Engine.Frame(0.02f);
        Assert.Equal(-2.5f + speed * 0.02f, thrown.transform.position.y, 3);
        Assert.Equal(-6f, thrown.transform.position.x, 3);
        Assert.Equal(tag == "throw" ? 10 : 0, thrown.GetComponent<TrailRenderer>().sortingOrder);

        // Started one unit short of the x limit: 0.9/speed seconds covers 0.9 units, so it must
        // still exist, and it must be gone soon after it crosses the limit.
        thrown = Scene.Spawn(level.throwPrefab, limit - 1f, 0f);
        Engine.Run(0.9f / speed);
        Assert.False(thrown == null);
        Scene.RunUntil(() => thrown == null, 2f / speed + 0.1f);
    }

    [Theory]
    [InlineData(0, false, 0, 1.5f, 1f)]
    [InlineData(0, true, 0, 2f, 0.5f)]
    [InlineData(1, false, 0, 2f, 0.5f)]
    [InlineData(2, false, 0, 1.1f, 1.2f)]
    [InlineData(2, false, 1, 1.1f, 0.1f)]
    [InlineData(2, true, 0, 2f, 0.5f)]
    public void SlashBoxIsPlacedBesideTheHeroAndSlidesInChaoForm(int hero, bool chao, int anim, float dx, float dy)
    {
        Level level = Scene.Quiet(0, hero);
        if (chao) Scene.Chao();
        // The third hero's slash box offset depends on which slash animation is picked, so the
        // test fixes it.
        if (hero == 2) Data.player3.randomSlashAnim = anim;
        level.slashBox.SetActive(true);
        Vector3 at = level.slashBox.transform.position;
        Assert.Equal(-6f + dx, at.x, 4);
        Assert.Equal(-2.5f + dy, at.y, 4);
        Engine.Frame(0.02f);
        Assert.Equal(at.x + (chao ? 0.5f : 0f), level.slashBox.transform.position.x, 4);
    }

    [Fact]
    public void ShieldFollowsTheHeroEveryStep()
    {
        Level level = Scene.Quiet(0, 1);
        level.shield.SetActive(true);
        level.hero.transform.position = new Vector3(-3f, 1f, 0f);
        Engine.Frame(0.02f);
        Assert.Equal(new Vector3(-3f, 1f, 0f), level.shield.transform.position);
    }

    [Fact]
    public void SpecialRainFallsTiltedAndBurstsOnTheRoad()
    {
        Level level = Scene.Quiet();
        level.specialRain.SetActive(true);
        GameObject shot = Scene.Find("SpecialBullet1(Clone)");
        Vector3 p = shot.transform.position;
        Assert.Equal((float)System.Math.Round(p.x), p.x);
        Assert.InRange(p.x, -20f, -6f);
        Assert.InRange(p.y, 6.5f, 10f);
        Assert.Equal(320f, shot.transform.rotation.eulerAngles.z, 2);
        Engine.Frame(0.02f);
        // A single 0.02 s frame moves the bullet 0.3 along its tilted path.
        Assert.Equal(0.3f, Scene.Distance(p, shot.transform.position), 3);
        Engine.Run(0.3f);
        Assert.Equal(4, Scene.Count("SpecialBullet1(Clone)"));

        Scene.RunUntil(() => shot == null, 3f);
        GameObject fire = Scene.Find("FireEff(Clone)");
        Vector3 f = fire.transform.position;
        Assert.InRange(f.y, -3.5f, -2.5f);
        Engine.Frame(Frame);
        // The fire drifts left 8.5 units a second, which is 8.5/60 in one 1/60 s frame.
        Assert.Equal(f.x - 8.5f / 60f, fire.transform.position.x, 3);
        Engine.Run(0.5f);
        Assert.True(fire == null);
        level.specialRain.SetActive(false);
        // With the rain off, no new bullets spawn, and within 2 s all earlier ones are gone.
        Engine.Run(2f);
        Assert.Equal(0, Scene.Count("SpecialBullet1(Clone)"));
    }

    [Fact]
    public void FireEffectStopsOnTheHero()
    {
        Level level = Scene.Quiet();
        GameObject fire = Scene.Spawn(level.fireEff, -4.7f, -2.5f);
        Engine.Run(0.1f);
        float x = fire.transform.position.x;
        // Spawned at -4.7, the effect moves left toward the hero at -6 and by 0.1 s stops between
        // -5.2 and -5, where it stays.
        Assert.InRange(x, -5.2f, -5f);
        Engine.Run(0.2f);
        Assert.Equal(x, fire.transform.position.x);
    }
}
