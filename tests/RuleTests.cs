/*
 * Checks the limits and branches behind the job tests: spawn choices by level and count, level and
 * speed steps, swapped controls, repeated hits, edges, highscore and the price floor. Each case
 * starts with Begin, then sets PlayerPrefs directly or plays host commands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : HostTest
{
    /// <summary>
    /// Level 1 at count 40 gives one enemy holder and no pickups, and level 0 at 40 gives pickups.
    /// Level 0 at count 5 gives neither, so pickups also depend on the count.
    /// </summary>
    [Theory]
    [InlineData(1, 40, 1, false)]
    [InlineData(0, 40, 0, true)]
    [InlineData(0, 5, 0, false)]
    public void ObstaclesComeOnLevelsAboveZeroBeforePickups(int level, int blockCount, int enemies, bool pickups)
    {
        Begin(1);
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("blockCount", blockCount);
        Play("enter BlockBelow#2 create", "wait 0.1");
        Assert.Equal(enemies, All("Enemies(Clone)").Length);
        Assert.Equal(pickups, All("QRCode(Clone)").Any());
    }

    /// <summary>
    /// Each step sets blockCount and runs one frame. timeScale changes only at multiples of ten (30
    /// gives 1.3, 25 keeps 1.1, 0 gives 1). Level never drops and stops at 3.
    /// </summary>
    [Fact]
    public void LevelAndSpeedStepOnlyAtTheirCounts()
    {
        Begin(1);
        var steps = new (int count, float scale, int level)[] { (10, 1.1f, 1), (25, 1.1f, 1), (20, 1.2f, 2), (30, 1.3f, 3), (40, 1.4f, 3), (50, 1.5f, 3), (0, 1f, 3) };
        foreach (var (count, scale, level) in steps)
        {
            PlayerPrefs.SetInt("blockCount", count);
            Engine.Frame();
            Assert.Equal((scale, level), (Time.timeScale, PlayerPrefs.GetInt("level")));
        }
    }

    /// <summary>
    /// With controlling at 1 the halves swap. A tap at exactly half of Screen.width, 540, leaves
    /// velocity alone.
    /// </summary>
    [Fact]
    public void SwitchedControlsSwapTheHalvesAndTheCentreDoesNothing()
    {
        Begin(1);
        Rigidbody body = Get<Rigidbody>("Player");
        PlayerPrefs.SetInt("controlling", 1);
        Play("tap left");
        Assert.Equal(-10f, body.velocity.y);
        Play("tap right");
        Assert.Equal(10f, body.velocity.y);
        body.velocity = Vector3.one;
        Engine.Frame(() => Input.Tap(new Vector3(Screen.width / 2f, 0, 0)));
        Assert.Equal(Vector3.one, body.velocity);
    }

    /// <summary>
    /// A second hit on the same block neither scores nor plays again, and detect after a hit takes
    /// no life.
    /// </summary>
    [Fact]
    public void SecondHitAndDetectAfterAHitCostNothing()
    {
        Begin(1);
        Play("hit Player BlockBelow", "hit Player BlockBelow", "enter BlockBelow detect", "wait 0.2");
        Assert.Equal(1, PlayerPrefs.GetInt("blockCount"));
        Assert.Equal(3, PlayerPrefs.GetInt("lifes"));
        Assert.Equal(1, Printed("sound: Player"));
        Assert.Equal(0, Printed("sound: BlockBelow"));
    }

    /// <summary>
    /// Edges do nothing until the first block hit starts the scroll.
    /// </summary>
    [Fact]
    public void EdgesEndTheRunOnlyWhileItScrolls()
    {
        Begin(1);
        Play("enter Player Edge1", "enter Player Edge2");
        Assert.Equal(0, PlayerPrefs.GetInt("gameOver"));
        Play("hit Player BlockBelow", "enter Player Edge2");
        Assert.Equal(1, PlayerPrefs.GetInt("gameOver"));
    }

    /// <summary>
    /// A score of 1 leaves highscore at 50, shown as " 50".
    /// </summary>
    [Fact]
    public void HighscoreIsNeverLowered()
    {
        Begin(1, 1, ("highscore", 50));
        Play("hit Player BlockBelow", "hit Player gameOverCollider", "wait 0.1");
        Assert.Equal(50, PlayerPrefs.GetInt("highscore"));
        Assert.Equal(" 50", Get<TextMesh>("best").text);
    }

    /// <summary>
    /// 19 is one short of the price of 20 seen in the shop test, so only the fail sound plays and
    /// the tag stays.
    /// </summary>
    [Fact]
    public void ColourWithNineteenPointsIsNotSold()
    {
        Begin(1, 1, ("qrCode", 19));
        Play("hit Player gameOverCollider", "wait 0.1", "click blue", "wait 0.1");
        Assert.Equal(new[] { 0, 0, 19 }, new[] { "blue", "color", "qrCode" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(1, Printed("sound: kaufen_Fail"));
        Assert.True(Host.Find("price tag blue").activeInHierarchy);
    }
}
