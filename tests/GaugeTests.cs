/*
 * Checks how each skill gauge fills or drains per frame and when the gauge ends its skill, working
 * on the game's static Data through Engine frames. Every test starts with Scene.Quiet, which
 * resets all static state and runs one frame with the enemy waves off. Each test then sets a gauge
 * and its in-use flag by hand, steps one frame to read the rate, and runs until the flag clears.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GaugeTests
{
    const float Frame = 1f / 60f;

    [Fact]
    public void SpecialGaugeRefillsWhileTheSkillIsInUseAndEndsItWhenFull()
    {
        Scene.Quiet();
        Scene.Special();
        Engine.Frame(0.2f);
        // After one 0.2 s frame from empty, the gauge should read 0.02, compared to four decimals.
        Assert.Equal(0.02, Data.special.specialImage.fillAmount, 4);
        Assert.True(Data.isSpecialSkill);
        Engine.Run(10f);
        Assert.Equal(1f, Data.special.specialImage.fillAmount);
        Assert.False(Data.isSpecialSkill);
    }

    [Theory]
    [InlineData(0, false, 0.04f)]
    [InlineData(1, false, 0.03f)]
    [InlineData(2, false, 0.06f)]
    [InlineData(1, true, 0.05f)]
    public void SlashGaugeDrainsAFrameByHeroAndEndsTheSlashWhenEmpty(int hero, bool chao, float rate)
    {
        Scene.Quiet(0, hero);
        if (chao) Scene.Chao();
        Data.slashSkill.slashImage.fillAmount = 1f;
        Data.isSlashClick = true;
        Engine.Frame(Frame);
        Assert.Equal(1f - rate, Data.slashSkill.slashImage.fillAmount, 4);
        // The slowest rate here, 0.03 a frame, empties a full gauge in 34 frames, about 0.57 s, so
        // 1 s leaves room.
        Scene.RunUntil(() => !Data.isSlashClick, 1f);
        Assert.Equal(0f, Data.slashSkill.slashImage.fillAmount);
    }

    [Theory]
    [InlineData(0, false, false, 0.005f, "characSp1")]
    [InlineData(0, false, true, 0.008f, "characSp1")]
    [InlineData(1, false, true, 0.008f, "characSp2")]
    [InlineData(2, false, false, 0.002f, "characSp3")]
    [InlineData(2, false, true, 0.004f, "characSp3")]
    [InlineData(2, true, false, 0.01f, "chaoSP")]
    public void ThrowGaugeShowsTheHeroAndDrainsByFormHeroAndItem(int hero, bool chao, bool item2, float rate, string sprite)
    {
        Level level = Scene.Quiet(0, hero);
        if (chao) Scene.Chao();
        PanelItem.isItem2 = item2;
        level.PressThrow();
        Engine.Frame(Frame);
        Image gauge = Data.throwSkill.throwImage;
        Assert.Equal(1f - rate, gauge.fillAmount, 4);
        Assert.Equal(sprite, gauge.sprite.name);
        Assert.Equal(sprite, Data.throwSkill.thowImHine.sprite.name);
        // The limit is the time to empty a full gauge at 60 frames a second, plus a tenth: for
        // rate 0.005 that is 200 frames, 3.33 s, so the limit is 3.67 s.
        Scene.RunUntil(() => !Data.isThrowClick, 1.1f / rate / 60f);
        Assert.Equal(0f, gauge.fillAmount);
    }

    [Theory]
    [InlineData(false, 0.0004f)]
    [InlineData(true, 0.0006f)]
    public void TransfigureGaugeDrainsInUseAndEndsItWhenEmpty(bool item2, float rate)
    {
        Scene.Quiet();
        PanelItem.isItem2 = item2;
        Image gauge = Data.transFigure.transFigreImage;
        gauge.fillAmount = 0.5f;
        Data.isTransfigureClick = true;
        Engine.Frame(0.02f);
        Assert.Equal(0.5f - rate, gauge.fillAmount, 5);
        // Leaving half a frame's drain makes the next frame cross zero, which clears the in-use
        // flag; the frame after that shows the gauge at exactly 0.
        gauge.fillAmount = rate / 2f;
        Engine.Frame(0.02f);
        Assert.False(Data.isTransfigureClick);
        Engine.Frame(0.02f);
        Assert.Equal(0f, gauge.fillAmount);
    }

    [Fact]
    public void TransfigureGaugeRefillsInChaoFormAndWhenFullEndsIt()
    {
        Scene.Quiet();
        Image gauge = Data.transFigure.transFigreImage;
        Data.isTransfigureClick = false;
        Scene.Chao();
        Engine.Frame(0.02f);
        Assert.Equal(0.5008f, gauge.fillAmount, 5);
        Assert.True(Data.isUpChao);
        // 0.9995 plus the 0.0008 seen a frame earlier passes 1, so this frame fills the gauge and
        // leaves chao form.
        gauge.fillAmount = 0.9995f;
        Engine.Frame(0.02f);
        Assert.True(Data.isTransfigureClick);
        Assert.False(Data.isUpChao);
    }
}
