/*
 * Drives the example host's scenes through scripted command lines and checks what their scripts
 * do, through PlayerPrefs, object positions, component state and captured console output. HostTest
 * holds the shared steps. Begin loads a scene, clears PlayerPrefs, seeds Random, resets timeScale,
 * points Console at its own writer and plays a short wait. After that, Play feeds commands and
 * Get, All, Printed and Near read the results. Each case calls Begin first, because Play, Get and
 * All act on the global host state that Begin resets.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the scenes that the example host builds, as the host plays them.
public class HostTest
{
    /// <summary>
    /// Collects everything written to Console once Begin redirects it here, so Printed can count
    /// logged lines such as sound and ad messages.
    /// </summary>
    protected readonly StringWriter output = new StringWriter();

    // The scene as the host loads it, then empty PlayerPrefs but for the given keys and a seeded Random.
    protected void Begin(int scene, int seed = 1, params (string key, int value)[] prefs)
    {
        // The old scene's last frame runs first, then the new one is built and not yet started.
        Host.Start(scene);
        // Cleared after Host.Start, so anything the previous test or the load left in the one
        // process-wide store is gone before the given keys are written.
        PlayerPrefs.DeleteAll();
        // A fixed seed makes the scene's random draws repeat from run to run; tests that need a
        // particular spawn pass their own seed.
        UnityEngine.Random.InitState(seed);
        // Reset because level changes raise timeScale and Time is shared across tests.
        Time.timeScale = 1f;
        foreach (var (key, value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        // Set after the load and the pref setup, so only output from this test's own play lands in
        // the writer.
        Console.SetOut(output);
        // A short wait lets the newly built scene run its first frames, so its objects have
        // started before the test reads them.
        Play("wait 0.1");
    }

    /// <summary>
    /// Each line is one host command, such as wait, tap, click, hit or enter, run in the given
    /// order.
    /// </summary>
    protected static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    /// <summary>
    /// The name goes to Host.Find as written, including the #2 forms the tests use for later
    /// objects of the same name.
    /// </summary>
    protected static T Get<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// Matches exact names over every live object, so clones must be asked for by their full name,
    /// such as QRCode(Clone).
    /// </summary>
    protected static GameObject[] All(string name)
    {
        return Engine.objects.Where(o => o.name == name).ToArray();
    }

    /// <summary>
    /// Counts exact whole-line matches among everything printed since Begin; a line that only
    /// contains the text does not count.
    /// </summary>
    protected int Printed(string line)
    {
        return output.ToString().Split(Environment.NewLine).Count(l => l == line);
    }

    /// <summary>
    /// Allows 0.001 either way, for positions that come out of float sums and rotations.
    /// </summary>
    protected static void Near(float expected, float actual)
    {
        Assert.InRange(actual, expected - 0.001f, expected + 0.001f);
    }

}

// One test a job of shared/JOBS.md.
public class JobTests : HostTest
{
    /// <summary>
    /// The first row is a new player (no games, no tutorial flag), who gets colour 9 and goes to
    /// scene 2; the second row keeps colour 0 and goes to scene 1. The timeline is 0.5 s half
    /// faded, 1.1 s clear, 5.5 s half faded again with the scene still 0, and 6.1 s the scene
    /// changes.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 9, 2)]
    [InlineData(3, 1, 0, 1)]
    public void IntroFadesInAndLoadsTheTutorialOrTheGame(int gamesPlayed, int tutorial, int colour, int next)
    {
        Begin(0, 1, ("gamesPlayed", gamesPlayed), ("tutorial", tutorial));
        Image panel = Get<Image>("Panel");
        Play("wait 0.4");
        Assert.InRange(panel.color.a, 0.4f, 0.6f);
        Play("wait 0.6");
        Assert.Equal(0f, panel.color.a);
        Assert.Equal(colour, PlayerPrefs.GetInt("color"));
        Play("wait 4.4");
        Assert.Equal(0, Engine.scene);
        Assert.InRange(panel.color.a, 0.4f, 0.6f);
        Play("wait 0.6");
        Assert.Equal(next, Engine.scene);
    }

    /// <summary>
    /// Scene 2 sets tutorial to 1 on start. One OK moves the panel 10 units left within a second.
    /// After five OKs it lies between -50 and -40, and the scene switches to 1 only after a further
    /// wait.
    /// </summary>
    [Fact]
    public void TutorialSlidesOnEachOkAndLoadsTheGameAfterTheFifth()
    {
        Begin(2);
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
        Transform tutorial = Host.Find("Tutorial").transform;
        Play("click OK", "wait 1");
        Near(-10f, tutorial.position.x);
        Play("click OK", "click OK", "click OK", "click OK", "wait 0.5");
        Assert.InRange(tutorial.position.x, -50f, -40f);
        Assert.Equal(2, Engine.scene);
        Play("wait 0.6");
        Assert.Equal(1, Engine.scene);
    }

    /// <summary>
    /// Starts with stale values to show the run resets lives to 3 and the rest to 0. A create
    /// trigger spawns a third block 5 units past the second (x 10), below the band. A player hit
    /// both scrolls it left, 10 to 7 in one second, and raises it into the band. A delete trigger
    /// removes the first block.
    /// </summary>
    [Fact]
    public void RunResetsItsStateAndChainsBlocksThatScrollLeft()
    {
        Begin(1, 1, ("lifes", 0), ("level", 2), ("gameOver", 1), ("blockCount", 7));
        Play("wait 1");
        Assert.Equal(new[] { 3, 0, 0, 0 }, new[] { "lifes", "blockCount", "level", "gameOver" }.Select(PlayerPrefs.GetInt));
        Assert.Empty(All("Block"));
        Transform first = Host.Find("BlockBelow").transform;
        Assert.InRange(first.position.y, -9f, -6f);
        Near(5f, Host.Find("BlockBelow#2").transform.position.x);
        Play("enter BlockBelow#2 create", "wait 0.1");
        Transform third = Host.Find("BlockBelow#3").transform;
        Near(10f, third.position.x);
        Assert.True(third.position.y < -9f);
        Play("hit Player BlockBelow#3", "wait 1");
        Near(7f, third.position.x);
        Assert.InRange(third.position.y, -9f, -6f);
        Play("enter BlockBelow delete");
        Assert.DoesNotContain(first.gameObject, Engine.objects);
    }

    /// <summary>
    /// Left-half taps set vertical velocity to +10 and right-half taps to -10. Landing on a block
    /// jumps up and tilts to a negative z; a switch wall drops the player and tilts the other way.
    /// After a second the tilt is back to identity.
    /// </summary>
    [Fact]
    public void TapsAndLandingsJumpOrFallAndTiltThePlayer()
    {
        Begin(1);
        Rigidbody body = Get<Rigidbody>("Player");
        Transform player = body.transform;
        Play("tap left");
        Assert.Equal(10f, body.velocity.y);
        Play("tap right");
        Assert.Equal(-10f, body.velocity.y);
        Play("hit Player BlockBelow");
        Assert.Equal(10f, body.velocity.y);
        Assert.True(player.rotation.z < 0f);
        Play("hit Player switchWall");
        Assert.Equal(-10f, body.velocity.y);
        Assert.True(player.rotation.z > 0f);
        Play("wait 1");
        Assert.Equal(new Quaternion(0, 0, 0, 1), player.rotation);
    }

    /// <summary>
    /// The first hit scores 1 and sets speedX to 3, and the trail gets a third point, one unit
    /// above the block, at index 1. Over about a second the mini cubes spread to seven times their
    /// rest offsets. addBlockchainPositionCoord then puts its point at index 2, raising the count
    /// from 3 to 4.
    /// </summary>
    [Fact]
    public void FirstHitScoresAnchorsTheTrailAndSpreadsTheMiniCubes()
    {
        Begin(1);
        Transform block = Host.Find("BlockBelow").transform;
        Transform corner = block.GetChild(0).GetChild(0);
        Vector3 rest = corner.localPosition;
        LineRenderer trail = Get<LineRenderer>("Player");
        Play("hit Player BlockBelow");
        Assert.Equal(1, PlayerPrefs.GetInt("blockCount"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("speedX"));
        Assert.Equal(3, trail.positionCount);
        Assert.Equal(block.position + Vector3.up, trail.GetPosition(1));
        Play("wait 1.1");
        Assert.Equal(rest * 7f, corner.localPosition);
        Assert.Equal(1, Printed("sound: Player"));
        Get<playerHandler>("Player").addBlockchainPositionCoord(Vector3.one);
        Assert.Equal(4, trail.positionCount);
        Assert.Equal(Vector3.one, trail.GetPosition(2));
    }

    /// <summary>
    /// A block reaching detect unhit costs a life (3 to 2), plays its sound and turns off its
    /// colorHandler. It also leaves connection3 inactive while 1 and 2 stay active. Two more misses
    /// bring lives to 0 and set gameOver.
    /// </summary>
    [Fact]
    public void UnhitBlocksPassingDetectCostTheLives()
    {
        Begin(1);
        Play("enter BlockBelow#2 create", "enter BlockBelow#2 detect");
        Assert.Equal(2, PlayerPrefs.GetInt("lifes"));
        Assert.Equal(1, Printed("sound: BlockBelow"));
        Assert.False(Get<colorHandler>("BlockBelow#2").enabled);
        Assert.Equal(new[] { true, true, false }, new[] { 1, 2, 3 }.Select(i => All("connection" + i)[0].activeInHierarchy));
        Play("enter BlockBelow#3 create", "enter BlockBelow#3 detect", "enter BlockBelow#4 detect", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("lifes"));
        Assert.Equal(1, PlayerPrefs.GetInt("gameOver"));
    }

    /// <summary>
    /// With blockCount 9, the hit that makes it 10 raises level to 1 and timeScale to 1.1, after
    /// which blocks drift vertically. At level 2 with count 21, a create spawns a BlockAbove 6 to 9
    /// units up, turned half a turn about z.
    /// </summary>
    [Fact]
    public void LevelsDriftTheBlocksThenHangThemFromAbove()
    {
        Begin(1, 4);
        PlayerPrefs.SetInt("blockCount", 9);
        Play("hit Player BlockBelow");
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.Equal(1.1f, Time.timeScale);
        Transform block = Host.Find("BlockBelow#2").transform;
        float y = block.position.y;
        Play("wait 0.5");
        Assert.NotEqual(y, block.position.y);
        PlayerPrefs.SetInt("level", 2);
        PlayerPrefs.SetInt("blockCount", 21);
        Play("enter BlockBelow#2 create", "wait 1.1");
        Transform above = Host.Find("BlockAbove").transform;
        Assert.InRange(above.position.y, 6f, 9f);
        Assert.Equal(new Quaternion(0, 0, 1, 0), above.rotation);
    }

    /// <summary>
    /// At level 1 and count 5, the next block comes 15 units out, with an enemy at x 10 under an
    /// Enemies(Clone) holder. Its line runs from its first child to its centre, and it turns while
    /// scrolling at speedX 3 (10 to 7 in a second). At level 2 and count 15, a switch wall turns
    /// each frame. Its line is written from the corners before that frame's turn, so it matches
    /// positions read before Engine.Frame.
    /// </summary>
    [Fact]
    public void EnemiesAndSwitchWallsComeEveryFifthBlock()
    {
        Begin(1, 4);
        PlayerPrefs.SetInt("level", 1);
        PlayerPrefs.SetInt("blockCount", 5);
        Play("enter BlockBelow#2 create", "wait 0.1");
        Near(15f, Host.Find("BlockBelow#3").transform.position.x);
        Transform enemy = Host.Find("Enemy#2").transform;
        Assert.Equal("Enemies(Clone)", enemy.parent.name);
        Near(10f, enemy.position.x);
        LineRenderer spokes = enemy.GetComponent<LineRenderer>();
        Assert.Equal(enemy.GetChild(0).position, spokes.GetPosition(0));
        Assert.Equal(enemy.position, spokes.GetPosition(1));
        Quaternion turn = enemy.rotation;
        PlayerPrefs.SetFloat("speedX", 3f);
        Play("wait 1");
        Assert.NotEqual(turn, enemy.rotation);
        Near(7f, enemy.position.x);
        Play("enter Enemy#2 delete");
        Assert.DoesNotContain(enemy.gameObject, Engine.objects);

        PlayerPrefs.SetInt("level", 2);
        PlayerPrefs.SetInt("blockCount", 15);
        Play("enter BlockBelow#3 create", "wait 0.1");
        Transform wall = Host.Find("switchWall(Clone)").transform;
        Near(9.7f, wall.position.x);
        Quaternion turned = wall.rotation;
        Vector3[] corners = Enumerable.Range(0, 8).Select(i => wall.GetChild(i).position).ToArray();
        Engine.Frame();
        Assert.NotEqual(turned, wall.rotation);
        Assert.Equal(corners, Enumerable.Range(0, 8).Select(wall.GetComponent<LineRenderer>().GetPosition));
        Play("hit Player Enemy");
        Assert.Equal(1, PlayerPrefs.GetInt("gameOver"));
    }

    /// <summary>
    /// Entering a switch wall sets controlling to 1, plays its sound and greys the blocks and the
    /// camera. A second entry with no landing in between changes nothing. After a block hit, the
    /// next entry flips controlling back to 0 and restores the colours.
    /// </summary>
    [Fact]
    public void SwitchWallTogglesControllingOnceUntilTheNextCollision()
    {
        Begin(1);
        Play("enter Player switchWall");
        Assert.Equal(1, PlayerPrefs.GetInt("controlling"));
        Assert.Equal(1, Printed("sound: Switch sound"));
        Assert.Equal(Color.gray, Get<Renderer>("BlockBelow").material.color);
        Assert.Equal(Color.gray, GameObject.Find("Main Camera").GetComponent<Camera>().backgroundColor);
        Play("enter Player switchWall");
        Assert.Equal(1, PlayerPrefs.GetInt("controlling"));
        Play("hit Player BlockBelow", "enter Player switchWall");
        Assert.Equal(0, PlayerPrefs.GetInt("controlling"));
        Assert.Equal(new Color(0.9f, 0.45f, 0.45f), Get<Renderer>("BlockBelow").material.color);
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f), GameObject.Find("Main Camera").GetComponent<Camera>().backgroundColor);
    }

    /// <summary>
    /// With seed 3 and count 4, the spawn places three pickups at x 6.5, 7.5 and 8.5, each 0.5
    /// higher than the last. Entering the first-found pickup twice scores only 1 and hides its
    /// mesh; deleting one leaves two.
    /// </summary>
    [Fact]
    public void PickupsRiseInARowAndCountOnce()
    {
        Begin(1, 3);
        PlayerPrefs.SetInt("blockCount", 4);
        Play("enter BlockBelow#2 create", "wait 0.1");
        Vector3[] places = All("QRCode(Clone)").Select(o => o.transform.position).ToArray();
        Assert.Equal(3, places.Length);
        Assert.Equal(new[] { 6.5f, 7.5f, 8.5f }, places.Select(p => p.x));
        Near(places[0].y + 1f, places[2].y);
        Near(places[0].y + 0.5f, places[1].y);
        Play("enter Player QRCode(Clone)", "enter Player QRCode(Clone)");
        Assert.Equal(1, PlayerPrefs.GetInt("qrCode"));
        Assert.Equal(1, Printed("sound: QRCode(Clone)"));
        Assert.False(Get<MeshRenderer>("QRCode(Clone)").enabled);
        Play("enter QRCode(Clone) delete");
        Assert.Equal(2, All("QRCode(Clone)").Length);
    }

    /// <summary>
    /// With 4 points and one block scored, best and qrCode text carry a leading space and the HUD
    /// Score is emptied. Highscore rises to 1 and every connection indicator is hidden. The player
    /// stops, with speedX 0 and a kinematic body.
    /// </summary>
    [Fact]
    public void GameOverShowsTheScoresAndTheMenuAndFreezesThePlayer()
    {
        Begin(1, 1, ("qrCode", 4));
        Play("hit Player BlockBelow", "hit Player gameOverCollider", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("gameOver"));
        Assert.Equal(new[] { "1", " 1", " 4", "" }, new[] { "score", "best", "qrCode" }.Select(n => Get<TextMesh>(n).text).Append(Get<Text>("Score").text));
        Assert.Equal(1, PlayerPrefs.GetInt("highscore"));
        Assert.DoesNotContain(Engine.objects, o => o.name.StartsWith("connection") && o.activeInHierarchy);
        Assert.Equal(1, Printed("sound: HUD"));
        Assert.True(Host.Find("play").activeInHierarchy && Host.Find("stats").activeInHierarchy);
        Assert.Equal(0f, PlayerPrefs.GetFloat("speedX"));
        Assert.True(Get<Rigidbody>("Player").isKinematic);
    }

    /// <summary>
    /// Sound sets vol to 1, mutes the listener and turns the button 90 degrees about x; Sound_Off
    /// sets vol back to 0. List opens the colour row at -6 with no left arrow, and right steps by
    /// -3. At -27, right removes the right arrow, and closing with List leaves -24. The play click
    /// fades Vorhang to full within 0.9 s, then clears gameOver with gamesPlayed at 2.
    /// </summary>
    [Fact]
    public void MenuTogglesSoundOpensTheColourRowAndPlaysAgain()
    {
        Begin(1);
        Play("hit Player gameOverCollider", "wait 0.1", "click Sound", "wait 1.1");
        Assert.Equal(1, PlayerPrefs.GetInt("vol"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(Quaternion.Euler(90, 0, 0), Host.Find("Sound").transform.rotation);
        Play("click Sound_Off");
        Assert.Equal(0, PlayerPrefs.GetInt("vol"));
        Play("click List");
        Assert.Equal(-6, PlayerPrefs.GetInt("MenuColor"));
        Assert.Null(Host.Find("left"));
        Play("click right");
        Assert.Equal(-9, PlayerPrefs.GetInt("MenuColor"));
        Play("click left", "wait 1.1");
        PlayerPrefs.SetInt("MenuColor", -27);
        Play("click right");
        Assert.Null(Host.Find("right"));
        Play("click List");
        Assert.Equal(-24, PlayerPrefs.GetInt("MenuColor"));
        Assert.Null(Host.Find("ColorSwitch"));
        Play("click play", "wait 0.9");
        Assert.Equal(1f, Get<Image>("Vorhang").color.a);
        Play("wait 0.2");
        Assert.Equal(0, PlayerPrefs.GetInt("gameOver"));
        Assert.Equal(2, PlayerPrefs.GetInt("gamesPlayed"));
    }

    /// <summary>
    /// With 25 points, red costs 20 and white shows no tag. Buying red leaves 5, marks it owned,
    /// selects colour 0, hides the tag and colours the blocks, while the blue swatch keeps its own
    /// colour. White selects 9, and clicking owned red again selects 0 without charging.
    /// </summary>
    [Fact]
    public void ColourShopSellsOnceAndColoursTheBlocks()
    {
        Begin(1, 1, ("qrCode", 25));
        Play("hit Player gameOverCollider", "wait 0.1");
        Assert.Equal("20", Get<TextMesh>("price tag red").text);
        Assert.Empty(All("price tag white"));
        Play("click red", "wait 0.5");
        Assert.Equal(new[] { 1, 0, 5 }, new[] { "red", "color", "qrCode" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(1, Printed("sound: kaufen_Ok"));
        Assert.False(All("price tag red")[0].activeInHierarchy);
        Assert.Equal(new Color(0.9f, 0.45f, 0.45f), Get<Renderer>("BlockBelow").material.color);
        Assert.Equal(new Color(0.4f, 0.7f, 0.9f), Get<Renderer>("blue").material.color);
        Play("click white");
        Assert.Equal(9, PlayerPrefs.GetInt("color"));
        Play("click red");
        Assert.Equal(0, PlayerPrefs.GetInt("color"));
        Assert.Equal(5, PlayerPrefs.GetInt("qrCode"));
    }

    /// <summary>
    /// Starting from 4 games, the fifth game over prints one video ad; the sixth (count 6) prints
    /// none.
    /// </summary>
    [Fact]
    public void FifthGameShowsOneAdAndTheSixthNone()
    {
        Begin(1, 1, ("gamesPlayed", 4));
        Play("hit Player gameOverCollider", "wait 1");
        Assert.Equal(1, Printed("ad shown: video"));
        Play("click play", "wait 1.2", "hit Player gameOverCollider", "wait 1");
        Assert.Equal(6, PlayerPrefs.GetInt("gamesPlayed"));
        Assert.Equal(1, Printed("ad shown: video"));
    }

    /// <summary>
    /// Wave has 20 children, cube0 to cube19, sharing one material instance. Cube i sits at (0.5i -
    /// 5, sin(i + time), 5), so cube 0 is at x -5 and cube 19 at x 4.5. Line point i equals cube i.
    /// </summary>
    [Fact]
    public void WaveMovesItsCubesInASineAndDrawsALineThroughThem()
    {
        Begin(0);
        Transform wave = Host.Find("Wave").transform;
        Material material = wave.GetComponent<MeshRenderer>().material;
        LineRenderer line = wave.GetComponent<LineRenderer>();
        Assert.Equal(20, wave.childCount);
        for (int i = 0; i < 20; i++)
        {
            Transform cube = wave.GetChild(i);
            Assert.Equal("cube" + i, cube.name);
            Assert.Same(material, cube.GetComponent<MeshRenderer>().material);
            Assert.Equal(new Vector3(0.5f * i - 5f, Mathf.Sin(i + Time.time), 5f), cube.position);
            Assert.Equal(cube.position, line.GetPosition(i));
        }
    }
}
