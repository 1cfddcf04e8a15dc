/*
 * Drives each gameplay script through the .NET player loop: Scene.Make and Scene.Digits build and
 * wire GameObjects, Engine.Step advances frames of a chosen length, and the asserts read back
 * digits through Scene.Read, along with transforms, Time, Global flags and PlayerPrefs. The
 * constructor resets the static scene, routines, invokes, clock, preferences and payment flag, and
 * it points Console at a fresh log, because all of that state is process-wide. The assembly
 * attribute stops tests from running side by side on that state. Debug.Log, print and every
 * Console.WriteLine in the scripts land in the log, which some tests search for expected messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its GameObjects as the scene would and steps the engine's player loop.
public class ScriptTests
{
    /// <summary>
    /// xUnit builds a new ScriptTests for each test, so each test gets its own empty log.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public ScriptTests()
    {
        Engine.NewScene();
        PlayerPrefs.DeleteAll();
        PaySdk.paid = false;
        // Console.SetOut replaces the process-wide writer, so output from any script during the
        // test is captured here.
        Console.SetOut(log);
    }

    /// <summary>
    /// Eighths and sixteenths of a second add up exactly in float, so Steps(8, 0.125f) takes
    /// Time.time from 0 to exactly 1 when timeScale is 1.
    /// </summary>
    static void Steps(int count, float seconds)
    {
        for (int i = 0; i < count; i++) Engine.Step(seconds);
    }

    [Fact]
    public void NumberSpriteShowsDigitsHidesTheUnusedAndLogsTooManyDigits()
    {
        // Three sprites at x 0, -10 and -20, with sprite 0 holding the units.
        NumberSprite n = Digits("n", 3);
        n.Refresh(47);
        // 47 fills the units and tens; the unused hundreds sprite is still expected to get digit
        // 0.
        Assert.Equal(new[] { "num_7", "num_4", "num_0" }, n.guisv_sprites.Select(s => s.spriteName));
        // The unused sprite is expected to be hidden only after a frame runs, not within Refresh
        // itself.
        Assert.True(n.guisv_sprites[2].enabled);
        Engine.Step(0.125f);
        Assert.False(n.guisv_sprites[2].enabled);
        Assert.Equal("47", Read(n));
        // left pivot: the highest digit at the last sprite's place, the lower one a sprite's width right of it
        Assert.Equal(-20f, n.guisv_sprites[1].transform.localPosition.x);
        Assert.Equal(-19f, n.guisv_sprites[0].transform.localPosition.x);

        n.Refresh(1234);
        // 1234 needs four sprites but only three exist; the call is expected to log this message,
        // prefixed with the object's name, and not throw, since the test goes on.
        Assert.Contains("n is Subscript out of range", log.ToString());

        // centre pivot around the origin, shown before its Start and again after: the digit keeps its place
        NumberSprite c = Digits("c", 3);
        c.pivot = NumberSprite.enum_pivot.center;
        // Moving all three sprites by 10 puts them at 10, 0 and -10, so the middle sprite sits on
        // the origin where a single centred digit should land.
        foreach (UISprite s in c.guisv_sprites) s.transform.localPosition += new Vector3(10, 0, 0);
        c.Refresh(5);
        Engine.Step(0.125f);
        c.Refresh(5);
        // Repeating Refresh with the same number checks that the shift is not applied again on
        // each call.
        c.Refresh(5);
        Assert.Equal(0f, c.guisv_sprites[0].transform.localPosition.x);
    }

    [Fact]
    public void CountDownShowsThreeTwoOneThenResumesTheGame()
    {
        // Scaled time is stopped here: Step leaves Time.time and deltaTime at 0 and moves only
        // Time.realtimeSinceStartup, yet the countdown below is still expected to advance.
        Time.timeScale = 0;
        Global.ControlIsAvtive = false;
        CountDown c = Make<CountDown>("countDown", x => { x.gsv_count = Digits("count", 1); x.gvv_initSize = new Vector3(2, 2, 1); x.gfv_scalseSpeed = 1; });
        Transform digit = c.gsv_count.transform;
        Engine.Step(0.125f);
        Assert.Equal("3", Read(c.gsv_count));
        Assert.Equal(2f, digit.localScale.x);
        Engine.Step(0.5f);
        // Half a real second at gfv_scalseSpeed 1 grows the scale from 2 to 2.5.
        Assert.Equal(2.5f, digit.localScale.x);
        Engine.Step(0.5f);
        // At 1.125 s the digit turns to 2 and its scale goes back to the initial 2.
        Assert.Equal("2", Read(c.gsv_count));
        Assert.Equal(2f, digit.localScale.x);
        Engine.Step(1);
        Assert.Equal("1", Read(c.gsv_count));
        Assert.True(c.gameObject.activeSelf);
        Engine.Step(1);
        // At 3.125 s the countdown has switched itself off, restored timeScale 1 and handed
        // control back through Global.ControlIsAvtive.
        Assert.False(c.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Global.ControlIsAvtive);
    }

    static EveryChallenge DailyChallenge(string urlServer)
    {
        // All three displays are wired before the challenge is enabled, following Scene.Make's
        // order.
        return Make<EveryChallenge>("challenge", x => { x.hour = Digits("hour", 2); x.minute = Digits("minute", 2); x.second = Digits("second", 2); x.urlServer = urlServer; });
    }

    static int SecondsShown(EveryChallenge c)
    {
        // For example, displays of 19, 59 and 59 give 19 x 3600 + 59 x 60 + 59 = 71999.
        return int.Parse(Read(c.hour)) * 3600 + int.Parse(Read(c.minute)) * 60 + int.Parse(Read(c.second));
    }

    [Fact]
    public void EveryChallengeCountsToTheNextMidnightAtUtcPlus8FromTheServersTime()
    {
        using (new GameServer(8766))
        {
            EveryChallenge c = DailyChallenge("http://127.0.0.1:8766/");
            Steps(8, 0.125f);
            // Midnight at UTC+8 is the next Date after UTC plus 8 hours; the three-second margin
            // on either side absorbs the time the run itself takes.
            DateTime china = DateTime.UtcNow.AddHours(8);
            Assert.InRange(SecondsShown(c), (china.Date.AddDays(1) - china).TotalSeconds - 3, (china.Date.AddDays(1) - china).TotalSeconds + 3);
        }

        // a server time of 20:00 UTC is 04:00 at UTC+8: 20 hours are left, less the second that has passed
        string dir = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(dir, "YOUR_APP_ID"));
        // The file sits where the server answers /YOUR_APP_ID/DailyChallenge and holds the same
        // JSON shape, so the request reads a fixed timestamp from disk.
        File.WriteAllText(Path.Combine(dir, "YOUR_APP_ID", "DailyChallenge"), "{\"timestamp\": " + new DateTimeOffset(2026, 12, 13, 20, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds() + "}");
        // The trailing slash makes dir itself the base of the file URL, so a path appended to
        // urlServer lands inside dir.
        EveryChallenge fixedTime = DailyChallenge(new Uri(dir + "/").AbsoluteUri);
        Steps(8, 0.125f);
        // Deleting the file before the assert is fine because it was already read during the eight
        // frames.
        Directory.Delete(dir, true);
        // From 04:00 at UTC+8, 72000 seconds remain to midnight; minus the one second the frames
        // took, that gives 71999.
        Assert.Equal(20 * 3600 - 1, SecondsShown(fixedTime));

        EveryChallenge down = DailyChallenge("http://127.0.0.1:1/");
        // Port 1 refuses the connection; WWW catches the failure into its error, which the script
        // is expected to log.
        Steps(2, 0.125f);
        // Each two-digit display reads "0" and not "00", because the gbv_hideInvalid flag set by
        // Digits hides the leading zero sprite.
        Assert.Equal(new[] { "0", "0", "0" }, new[] { Read(down.hour), Read(down.minute), Read(down.second) });
        Assert.Contains("Connection refused", log.ToString());
    }

    [Fact]
    public void ChallengeOverShowsTheSavedResultAndLoadsTheIcon()
    {
        // The icon is a temporary file, and WWW reads a file URL straight from disk.
        string icoFile = Path.GetTempFileName();
        File.WriteAllBytes(icoFile, new byte[] { 1, 2, 3 });
        PlayerPrefs.SetInt("challengeRank", 12);
        PlayerPrefs.SetString("challengeUser", "Li");
        PlayerPrefs.SetInt("challengeScore", 345);
        PlayerPrefs.SetString("challengeIco", new Uri(icoFile).AbsoluteUri);
        ChallengeOver c = Make<ChallengeOver>("over", x =>
        {
            x.level = Digits("level", 3);
            x.userName = new GameObject("user").AddComponent<UILabel>();
            x.score = Digits("score", 4);
            x.ico = new GameObject("ico").AddComponent<UITexture>();
        });
        // Two frames give the script time to load the icon before the file is deleted.
        Steps(2, 0.125f);
        File.Delete(icoFile);
        Assert.Equal("12", Read(c.level));
        Assert.Equal("345", Read(c.score));
        // The user name is shown after a fixed prefix.
        Assert.Equal("玩家Li", c.userName.text);
        Texture shown = c.ico.mainTexture;
        Assert.Equal(new byte[] { 1, 2, 3 }, ((Texture2D)shown).data);

        // Turning the object off and on again makes it reload using the new, empty icon URL.
        c.gameObject.SetActive(false);
        PlayerPrefs.SetString("challengeIco", string.Empty);
        c.gameObject.SetActive(true);
        Engine.Step(0.125f);
        // The empty URL fails in the Uri constructor inside WWW, that message reaches the log, and
        // the earlier texture is expected to stay.
        Assert.Same(shown, c.ico.mainTexture);
        Assert.Contains("URI is empty", log.ToString());
    }

    [Fact]
    public void BuyZhaoyunAddsWingsAndShowsThemOnTheRoleDisplay()
    {
        Global.data.DataWrite("wing", 30);
        GameObject skillPage = new GameObject("skill");
        // The skill page starts hidden so the assert below can see the purchase open it.
        skillPage.SetActive(false);
        UIRoleDisplay role = Make<UIRoleDisplay>("role", r => { r.skillPage = skillPage; r.wing = Digits("wing", 3); });
        BuyZhaoyun buy = Make<BuyZhaoyun>("buy", b => b.roleUI = role);

        buy.gameObject.SendMessage("BuyCallback");
        // Two frames give UIRoleDisplay's Update, which redraws only while Global.update_wing is
        // set, a chance to show the new count.
        Steps(2, 0.125f);
        // The 30 saved wings plus the 50 from the purchase give 80.
        Assert.Equal(80, Global.data.DataReadInt("wing", 0));
        Assert.Equal(100, Global.data.DataReadInt("bailong", 0));
        Assert.True(Global.data.DataReadBool("zhaoyun", false));
        Assert.Equal("80", Read(role.wing));
        Assert.False(Global.update_wing);
        Assert.True(skillPage.activeSelf);
        Assert.False(buy.gameObject.activeSelf);

        buy.gameObject.SetActive(true);
        buy.gameObject.SendMessage("CloseCallback");
        // Closing hides the panel again without buying anything, so the wings stay at 80.
        Assert.False(buy.gameObject.activeSelf);
        Assert.Equal(80, Global.data.DataReadInt("wing", 0));
    }

    [Fact]
    public void GameActiveActivatesOnlyWhenPaidAndGivesGoldOnce()
    {
        AudioSource sound = new GameObject("sound").AddComponent<AudioSource>();
        // The sound is already playing so the assert can see it stopped once GameActive is made.
        sound.Play();
        AudioAction audio = Make<AudioAction>("audio", a => a.actionAudios = new[] { sound });
        GameObject pause = new GameObject("pause");
        GameObject main = new GameObject("main");
        GameObject activeOver = new GameObject("activeOver");
        main.SetActive(false);
        activeOver.SetActive(false);
        // FindGameObjectWithTag matches only active objects with exactly this tag; UIManager's
        // Awake sets UIManager.Instance.
        Make<UIManager>("ui", u => { u.gameObject.tag = "tag_UIManager"; u.pauseMenu = pause; u.mainMenu = main; u.activeOver = activeOver; });
        // AddComponent sends Awake, which sets NewBehaviourScript.Instance for the payment path.
        new GameObject("pay").AddComponent<NewBehaviourScript>();
        Global.Game = true;
        Time.timeScale = 0;

        GameActive active = Make<GameActive>("active", g => g.audioAction = audio);
        Assert.False(Global.Game);
        Assert.False(sound.isPlaying);
        Assert.True(Global.data.DataReadBool("teach", false));
        Engine.Step(0.125f);

        // PaySdk.paid is still false, so the callback reports unpaid and nothing changes.
        active.gameObject.SendMessage("ActiveCallback");
        Assert.True(active.gameObject.activeSelf);
        Assert.False(main.activeSelf);
        Assert.Equal(0, Global.data.DataReadInt("gold", 0));

        // PaySdk calls back at once with this flag, so the whole paid path finishes inside the
        // next SendMessage.
        PaySdk.paid = true;
        active.gameObject.SendMessage("ActiveCallback");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(active.gameObject.activeSelf);
        Assert.False(pause.activeSelf);
        Assert.True(main.activeSelf);
        Assert.Equal(4888, Global.data.DataReadInt("gold", 0));
        Assert.True(Global.data.DataReadBool("gameActive", false));
        Assert.True(activeOver.activeSelf);
        Assert.False(Global.data.DataReadBool("teach", true));

        active.gameObject.SetActive(true);
        // A second paid activation must not add gold again.
        active.gameObject.SendMessage("ActiveCallback");
        Assert.Equal(4888, Global.data.DataReadInt("gold", 0));

        // Restoring the paused state checks that closing without paying also resumes time and
        // returns to the main menu.
        Time.timeScale = 0;
        pause.SetActive(true);
        main.SetActive(false);
        active.gameObject.SetActive(true);
        active.gameObject.SendMessage("CloseCallback");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(active.gameObject.activeSelf);
        Assert.False(pause.activeSelf);
        Assert.True(main.activeSelf);
        Assert.Equal(4888, Global.data.DataReadInt("gold", 0));
    }

    [Fact]
    public void GameBgPutsTheDarkOrBrightTextureOnTheBackground()
    {
        GameObject bg = new GameObject("bg");
        bg.AddComponent<Renderer>();
        Texture dark = new Texture(), bright = new Texture();
        Make<GameBg>("gameBg", g => { g.bg = bg; g.darkBg = dark; g.brightBg = bright; });
        // GameBg.Instance is expected to be set once Make returns; Dark and Bright swap the
        // texture on bg's renderer material.
        GameBg.Instance.Dark();
        Assert.Same(dark, bg.renderer.material.mainTexture);
        GameBg.Instance.Bright();
        Assert.Same(bright, bg.renderer.material.mainTexture);
    }

    [Fact]
    public void GameMenuShowsTheDoubleIconOnlyWithDoubleGold()
    {
        GameObject icon = new GameObject("double");
        icon.SetActive(false);
        GameMenu menu = Make<GameMenu>("menu", m => m.DoubleIco = icon);
        Assert.False(icon.activeSelf);

        menu.gameObject.SetActive(false);
        // The flag is written while the menu is off, so the next enable reads it; disabling the
        // menu hides the icon again.
        Global.data.DataWrite("doubleGold", true);
        menu.gameObject.SetActive(true);
        Assert.True(icon.activeSelf);
        menu.gameObject.SetActive(false);
        Assert.False(icon.activeSelf);
    }

    [Fact]
    public void GeneralMenuDropsBouncesAndComesToRest()
    {
        GeneralMenu menu = Make<GeneralMenu>("menu", m => { m.stage01Speed = 2000; m.stage02Speed = 400; m.stage03Speed = 400; m.stage04Speed = 200; m.stage05Speed = 200; });
        Assert.Equal(960f, menu.transform.localPosition.y);
        var turns = new List<float>();
        // last holds the previous y and direction holds the sign of the expected travel, down
        // first; a frame moving the other way records last as a turn and flips the sign.
        float last = 960, direction = -1;
        for (int i = 0; i < 100; i++)
        {
            Engine.Step(0.0625f);
            float y = menu.transform.localPosition.y;
            if ((y - last) * direction < 0)
            {
                turns.Add(last);
                direction = -direction;
            }
            last = y;
        }
        // each frame moves 125, then 25, 25, 12.5 and 12.5 units
        Assert.Equal(4, turns.Count);
        // A turn is seen only at frame steps, so each range is one frame's move of the stage
        // ending there wide: 125 for the fall, then 25, 25 and 12.5.
        Assert.InRange(turns[0], -125, 0);
        Assert.InRange(turns[1], 100, 125);
        Assert.InRange(turns[2], -25, 0);
        Assert.InRange(turns[3], 50, 62.5);
        // 100 frames, 6.25 s in all, are enough for the last stage to end exactly at the origin.
        Assert.Equal(Vector3.zero, menu.transform.localPosition);
    }

    [Fact]
    public void GuideMenuTurnsTheArrowAndHandAndMovesTheHandForEachDirection()
    {
        // The begin and end points mirror each other across the origin, so the midpoint of any
        // swipe is (0, 0, 0).
        Transform leftBegin = new GameObject("leftBegin").transform, leftEnd = new GameObject("leftEnd").transform;
        Transform upBegin = new GameObject("upBegin").transform, upEnd = new GameObject("upEnd").transform;
        leftBegin.position = new Vector3(-100, 0, 0);
        leftEnd.position = new Vector3(100, 0, 0);
        upBegin.position = new Vector3(0, -100, 0);
        upEnd.position = new Vector3(0, 100, 0);
        GameObject arrow = new GameObject("arrow"), hand = new GameObject("hand");
        // One entry per Global.direction from 1 up to 4 right, giving the arrow and hand angles
        // about z and the hand's starting point; down starts at upEnd and right at leftEnd.
        var cases = new[] { new { arrow = -90, hand = 90, begin = upBegin }, new { arrow = 90, hand = 90, begin = upEnd }, new { arrow = 0, hand = 0, begin = leftBegin }, new { arrow = 180, hand = 0, begin = leftEnd } };
        GuideMenu guide = null;
        for (int direction = 1; direction <= 4; direction++)
        {
            Global.direction = direction;
            // The guide is made once for up and re-enabled for each later direction, so its
            // enabling code is expected to reread Global.direction every time.
            if (guide == null) guide = Make<GuideMenu>("guide", g => { g.pointleftbegin = leftBegin; g.pointleftend = leftEnd; g.pointupbegin = upBegin; g.pointupend = upEnd; g.arrow = arrow; g.hand = hand; });
            else guide.gameObject.SetActive(true);
            var expected = cases[direction - 1];
            Assert.Equal(Quaternion.Euler(new Vector3(0, 0, expected.arrow)), arrow.transform.rotation);
            Assert.Equal(Quaternion.Euler(new Vector3(0, 0, expected.hand)), hand.transform.rotation);
            Assert.Equal(expected.begin.position, hand.transform.position);
            // half way to the end point, which lies opposite the begin point across the origin
            Engine.Step(0.25f);
            Assert.Equal(Vector3.zero, hand.transform.position);
            Assert.True(guide.gameObject.activeSelf);
            // By 1 s in total the guide has switched itself off, ready to be enabled for the next
            // direction.
            Engine.Step(0.75f);
            Assert.False(guide.gameObject.activeSelf);
        }
    }

    [Fact]
    public void TransformEffectsFollowTurnAndScale()
    {
        Transform parent = new GameObject("parent").transform;
        parent.position = new Vector3(1, 2, 3);
        // The parent at (1, 2, 3), turned 45 degrees about z, is what PositionReset should copy.
        parent.rotation = Quaternion.Euler(new Vector3(0, 0, 45));
        PositionReset follower = Make<PositionReset>("follower", p => p.transformParent = parent);
        Rotate rotate = Make<Rotate>("rotate", r => { });
        Scale scale = Make<Scale>("scale", s => { s.speed = 0.1f; s.range = 0.5f; });
        ScaleEffect near = Make<ScaleEffect>("near", e => e.transform.position = new Vector3(-0.1f, 0, 0));
        ScaleEffect far = Make<ScaleEffect>("far", e => e.transform.position = new Vector3(0.5f, 0, 0));

        var scales = new List<float>();
        for (int i = 0; i < 6; i++)
        {
            Engine.Step(0.25f);
            // Six quarter-second frames make 1.5 s in all.
            scales.Add(scale.transform.localScale.x);
        }
        Assert.Equal(parent.position, follower.transform.position);
        Assert.Equal(parent.rotation, follower.transform.rotation);
        // shrinks for range seconds, then grows, starting in the frame that switches
        Assert.Equal(new[] { 0.9f, 0.8f, 0.8f, 0.9f, 1.0f, 0.9f }, scales.Select(x => (float)Math.Round(x, 4)));
        Assert.Equal(1.1f, near.transform.localScale.x, 4);
        Assert.Equal(1f, far.transform.localScale.x);
        Assert.Equal(1f, far.transform.localScale.z);

        // 30 degrees a second about the up axis for 1.5 seconds
        Quaternion turned = rotate.transform.rotation;
        // 30 x 1.5 = 45 degrees about y, giving a quaternion with y = sin(22.5 degrees), about
        // 0.383, and x and z zero.
        Assert.Equal(0f, turned.x);
        Assert.Equal(0f, turned.z);
        Assert.Equal(Math.Sin(45 * Math.PI / 360), turned.y, 4);
        rotate.enabled = false;
        // Step skips disabled behaviours, so a second with Rotate off leaves the rotation as it
        // was.
        Engine.Step(1);
        Assert.Equal(turned, rotate.transform.rotation);
        rotate.enabled = true;
        Engine.Step(0.5f);
        Assert.NotEqual(turned, rotate.transform.rotation);
    }

    [Fact]
    public void UIConnectShowsItsBackgroundAndAphaFadesOut()
    {
        GameObject bg = new GameObject("bg");
        bg.SetActive(false);
        UIConnect connect = Make<UIConnect>("connect", u => u.bg = bg);
        // Enabling UIConnect shows its background, and disabling it hides the background again.
        Assert.True(bg.activeSelf);
        connect.gameObject.SetActive(false);
        Assert.False(bg.activeSelf);

        UIPanel panel = new GameObject("panel").AddComponent<UIPanel>();
        panel.alpha = 0.3f;
        apha fade = Make<apha>("fade", a => a.p = panel);
        // Enabling apha resets the panel's alpha from 0.3 to 1.
        Assert.Equal(1f, panel.alpha);
        Engine.Step(0.5f);
        // Half a second takes alpha down by 0.5, and a full second turns the object off.
        Assert.Equal(0.5f, panel.alpha);
        Assert.True(fade.gameObject.activeSelf);
        Engine.Step(0.5f);
        Assert.False(fade.gameObject.activeSelf);
    }

    [Fact]
    public void ScriptsPrintTheirLines()
    {
        Make<WaitAndPrintTest>("wait", s => { });
        Engine.Step(0.125f);
        // Start runs in the first Step, after Time.time has already reached 0.125, so both lines
        // carry that time; the expected text uses \n, the newline Console.WriteLine writes on
        // Unix-like systems.
        Assert.Equal("Starting 0.125\nBefore WaitAndPrint Finishes 0.125\n", log.ToString());
        Steps(16, 0.125f);
        // The two-second wait that began at 0.125 ends at 2.125, after 16 more eighth-second
        // frames.
        Assert.EndsWith("Finishes 0.125\nWaitAndPrint 2.125\n", log.ToString());

        GameObject seen = new GameObject("seen");
        seen.AddComponent<Renderer>();
        seen.AddComponent<test>();
        seen.AddComponent<visible>();
        // SendMessage reaches each MonoBehaviour on the object in the order they were added, so
        // test prints before visible.
        seen.SendMessage("OnBecameVisible");
        Assert.EndsWith("yyyyyyyyyyyy\nvisible\n", log.ToString());
        seen.SendMessage("OnBecameInvisible");
        Assert.EndsWith("xxxxxxxxxx\nxxxx\ninvisible\n", log.ToString());
    }
}
