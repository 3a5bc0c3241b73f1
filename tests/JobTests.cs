/*
 * Each test boots the game through Game.Start, which uses a new temporary save folder unless a
 * folder is passed in. Taps go through Game.Click by object name, and time is advanced with
 * Engine.RunFor, Engine.RunUntilIdle or Game.RunUntil. The assertions read shown texts, component
 * state and the saved coins file. Calling Game.Start again with the same folder boots a fresh game
 * over the old save, which is how persistence is checked. Tests that change
 * CultureInfo.CurrentCulture or Console output restore them in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, each through the scenes as the start builds them.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartShowsTheSplashThenTheMainMenuOneSecondLater()
    {
        Game.Start();

        // Both the names and their order are checked, so any other root left over from the splash
        // scene, or any extra root, fails here.
        Assert.Equal(new[] { "GameManager", "Main" }, Engine.Roots.Select((root) => root.name));
        // Game.Start returns with game time already past one second; the 0.1 s margin allows for
        // frame steps of about 0.0167 s at 60 frames a second, the rate the next test reads from
        // the FPS label.
        Assert.InRange(Time.time, 1f, 1.1f);
        Assert.NotNull(Game.Shown("MainMenu"));
        Assert.NotNull(Game.Shown("IntroCamera"));
        Assert.Equal(GameState.MainMenu, Game.State);
    }

    [Fact]
    public void MainMenuShowsCoinsFpsAndFadesTheMusicIn()
    {
        Game.Start();
        var bgm = Game.Shown("Bgm").GetComponent<AudioSource>();
        // Read right after boot, before the extra 0.6 s, so the rise measured below is the fade-in
        // alone.
        var startVolume = bgm.volume;

        Engine.RunFor(0.6f);

        Assert.Equal("10,000", Game.Text("CoinsText"));
        // Assert.Single also fails if more than one label was drawn, so the FPS text must be the
        // only immediate-mode label.
        Assert.Equal("60.00 FPS", Assert.Single(GUI.Labels));
        Assert.True(bgm.isPlaying);
        // The volume must have risen by at least 0.5 in 0.6 s and never go above full volume.
        Assert.InRange(bgm.volume, startVolume + 0.5f, 1f);
    }

    [Fact]
    public void GoldenBallsMenuShowsCountAndCostAndBackSavesTheChoices()
    {
        var save = Game.Start();

        Game.PickGolden(7, 3);
        Assert.Equal("7+3", Game.Text("GoldenBallCountText"));
        // The cost is the number of five-ball sets from the golden main balls, times the golden
        // powerballs, times 2: for 7+3 that is 21 × 3 × 2 = 126, and for 6+3 it is 6 × 3 × 2 = 36.
        Assert.Equal("126", Game.Text("CostText"));
        // A second tap on an enabled ball toggle turns it off, leaving main balls 1 to 6.
        Game.Click("MainBall7");
        Assert.Equal("6+3", Game.Text("GoldenBallCountText"));
        Assert.Equal("36", Game.Text("CostText"));
        Game.Click("BackButton");
        Assert.NotNull(Game.Shown("MainMenu"));
        Assert.Null(Game.Shown("GoldenBallsFortuneMenu"));

        // Booting again on the same folder shows the choices Back saved, not the defaults.
        Game.Start(save);
        Game.Click("GoldenBallsFortuneButton");
        Assert.Equal("6+3", Game.Text("GoldenBallCountText"));
        // The toggle list is indexed from 0, so [5] is main ball 6 and [6] is main ball 7.
        var toggles = Game.Shown("GoldenBallTogglesPanel").GetComponent<GoldenBallTogglesPanel>().MainBallGoldenToggles;
        Assert.True(toggles[5].isOn);
        Assert.False(toggles[6].isOn);
    }

    /// <summary>
    /// The count starts from the shown text, whose thousands separator is the device culture's.
    /// </summary>
    [Theory]
    [InlineData("en-US", "9,988")]
    [InlineData("de-DE", "9.988")]
    public void GoldenDrawStartPaysTheCostAndCountsTheCoinsDown(string culture, string shownCoins)
    {
        var deviceCulture = CultureInfo.CurrentCulture;
        // CurrentCulture is set for the running thread, and the finally block puts the old value
        // back so later tests see the usual separators.
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        try
        {
            var save = Game.Start();
            Game.PickGolden(6, 1);

            Game.Click("StartDrawButton");

            Assert.Equal(GameState.Draw, Game.State);
            // 6+1 costs 6 × 1 × 2 = 12 coins, taken from the 10,000 at start and written to the
            // save file at once.
            Assert.Equal(10000 - 12, Game.Main.CoinsManager.Coins);
            Assert.Equal(10000 - 12, Game.SavedCoins(save));
            Assert.True(Game.Main.ButtonConfirmAudioSource.isPlaying);
            // Right after the tap the shown count is somewhere between the old and new totals. It
            // is parsed with the culture under test, so "9.988" is read as a grouped number in
            // de-DE.
            Assert.InRange(long.Parse(Game.Text("CoinsText"), NumberStyles.AllowThousands), 9988, 9999);
            Engine.RunFor(0.6f);
            // After 0.6 s the count has settled on the new total, grouped with the culture's own
            // separator.
            Assert.Equal(shownCoins, Game.Text("CoinsText"));
        }
        finally
        {
            CultureInfo.CurrentCulture = deviceCulture;
        }
    }

    [Fact]
    public void DrawTakesFiveMainBallsThenAPowerballAndShowsThemSorted()
    {
        Game.Start();
        Game.PickGolden(5, 1);
        Game.Click("StartDrawButton");
        var main = Game.Main;
        var draw = main.DrawManager;
        // The list starts with the target before the draw; the observer appends only when the
        // target changes, so it records the order of distinct targets.
        var targets = new List<ManualCameraTarget> { main.ManualCamera.Target };
        var drawnMainBallImages = main.DrawnBallsPanel.DrawnMainBallImages;

        // With 5+1 picked, main balls 1 to 5 and powerball 1 take golden materials; ball 6 keeps
        // its plain one.
        Assert.Equal("GoldenBall1", Game.Shown("MainBall1").GetComponent<MeshRenderer>().material.name);
        Assert.Equal("MainBall6", Game.Shown("MainBall6").GetComponent<MeshRenderer>().material.name);
        Assert.Equal("GoldenBall1", Game.Shown("Powerball1").GetComponent<MeshRenderer>().material.name);

        // Stops on the first frame the powerball is drawn, before the panel is re-sorted, so the
        // check below sees the main balls in draw order.
        Game.RunUntil(() => draw.DrawnPowerballNumbers.Count == 1, () =>
        {
            if (targets.Last() != main.ManualCamera.Target)
            {
                targets.Add(main.ManualCamera.Target);
            }
        });
        // Each main ball is on the panel in the order drawn before the powerball comes.
        Assert.Equal(draw.DrawnMainBallNumbers.Select(BallSprite), drawnMainBallImages.Select((image) => image.sprite.name));
        Engine.RunFor(1f);
        var powerball = draw.DrawnPowerballNumbers[0];
        // Only powerball 1 was picked golden, so any other number shows its plain powerball
        // sprite.
        Assert.Equal((powerball == 1 ? "GoldenBall" : "Powerball") + powerball, main.DrawnBallsPanel.DrawnPowerballImage.sprite.name);
        // Runs on until the engine has no work left.
        Game.RunUntil(() => !Engine.IsBusy);

        // The camera moves from the centre to the main-balls machine and then to the powerball
        // machine, each once.
        Assert.Equal(new[] { ManualCameraTarget.Center, ManualCameraTarget.MainBallsMachine, ManualCameraTarget.ThunderballMachine }, targets);
        Assert.Equal(5, draw.DrawnMainBallNumbers.Distinct().Count());
        Assert.All(draw.DrawnMainBallNumbers, (number) => Assert.InRange(number, 1, 69));
        Assert.InRange(draw.DrawnPowerballNumbers[0], 1, 26);
        // When the draw ends the panel shows the five main balls in ascending order.
        Assert.Equal(draw.DrawnMainBallNumbers.OrderBy((number) => number).Select(BallSprite), drawnMainBallImages.Select((image) => image.sprite.name));
    }

    /// <summary>
    /// Maps a main ball to its sprite name when balls 1 to 5 are golden: 3 gives "GoldenBall3" and
    /// 42 gives "MainBall42".
    /// </summary>
    private static string BallSprite(int mainBallNumber)
    {
        return (mainBallNumber <= 5 ? "GoldenBall" : "MainBall") + mainBallNumber;
    }

    [Fact]
    public void GoldenDrawResultPaysEveryTierWonAndRecordsTheNetGain()
    {
        // Every ball golden: every draw matches five main balls and the powerball, so every tier
        // has tickets. The coins for that bet are deposited through the game's own save.
        var save = Game.Start();
        // The game starts with 10,000 coins, so depositing 999,990,000 brings the total to exactly
        // 1,000,000,000, enough to cover the cost below.
        Game.Main.CoinsManager.Deposit(1_000_000_000 - 10000);
        Game.Main.CoinsManager.Save();
        // Booting again shows the deposit was persisted by Save, not just held in memory.
        Game.Start(save);
        Game.PickGolden(69, 26);
        // There are 11,238,513 five-ball sets from 69 main balls; times 26 powerballs times 2
        // gives 584,402,676 coins.
        var cost = 11_238_513L * 26 * 2;
        Assert.Equal("584,402,676", Game.Text("CostText"));
        Game.Click("StartDrawButton");
        var main = Game.Main;
        var effectsShown = new HashSet<string>();
        var ticketsShown = new HashSet<string>();

        Game.RunUntil(() => Game.State == GameState.DrawResultMenu, () =>
        {
            // Gathers the name of every prize effect active on any frame, so effects shown one
            // after another are all counted.
            effectsShown.UnionWith(main.GoldenBallsFortunePrizeEffecs.Where((effect) => effect.activeInHierarchy).Select((effect) => effect.name));
            if (main.GoldenBallsFortunePrizeTicketCountText.activeInHierarchy)
            {
                ticketsShown.Add(main.GoldenBallsFortunePrizeTicketCountText.GetComponent<Text>().text);
            }
        });

        // The expected payout is summed over every prize type with the game's own helper, for
        // 69+26 golden balls and 5+1 matched; its out values are not used.
        long payouts = 0;
        foreach (GoldenBallsFortunePrizeType prizeType in Enum.GetValues(typeof(GoldenBallsFortunePrizeType)))
        {
            long payoutPerTicket;
            long tickets;
            payouts += GoldenBallsFortunePayoutHelper.GetPrizePayout(prizeType, 69, 26, 5, 1, out payoutPerTicket, out tickets);
        }
        Assert.Equal(9, effectsShown.Count);
        // Two of the ticket-count texts shown during the result, checked exactly as printed.
        Assert.Contains("490,936,628 x 1", ticketsShown);
        Assert.Contains("4 x 7624512", ticketsShown);
        // Final coins are the starting billion minus the cost plus every payout, and the save file
        // must agree.
        Assert.Equal(1_000_000_000 - cost + payouts, main.CoinsManager.Coins);
        Assert.Equal(main.CoinsManager.Coins, Game.SavedCoins(save));
        var record = main.DrawRecordsManager.DrawRecords.Single();
        Assert.True(record.IsGoldenBallsFortuneDraw);
        Assert.Equal(payouts - cost, record.NetCoinsGain);
        Assert.Equal(69, record.PickedGoldenMainBallCount);
        Assert.Equal(26, record.PickedGoldenPowerballCount);
        // The record stores the main balls sorted ascending, whatever order they were drawn in.
        Assert.Equal(main.DrawManager.DrawnMainBallNumbers.OrderBy((number) => number), record.DrawnMainBalls.Select((ball) => ball.Number));
        Assert.All(record.DrawnMainBalls, (ball) => Assert.True(ball.IsGolden));
        Assert.NotNull(Game.Shown("DrawResultMenu"));
        // A golden draw's result keeps the cost panel shown; a lucky-numbers draw hides it.
        Assert.NotNull(Game.Shown("CostPanel"));
    }

    [Fact]
    public void LuckyNumbersDrawCostsNothingAndSavesItsRecord()
    {
        var save = Game.Start();
        Game.PickGolden(5, 1);
        // The golden choices are made and saved first, so the lucky-numbers draw must be seen to
        // ignore them.
        Game.Click("BackButton");

        Game.Click("LuckyNumbersButton");
        // Main ball 1 keeps its plain material although it was picked golden.
        Assert.Equal("MainBall1", Game.Main.BallsManager.MainBalls[0].GetComponent<MeshRenderer>().material.name);
        Engine.RunUntilIdle();

        var draw = Game.Main.DrawManager;
        Assert.Equal(GameState.DrawResultMenu, Game.State);
        Assert.NotNull(Game.Shown("DrawResultMenu"));
        Assert.Null(Game.Shown("CostPanel"));
        Assert.Equal(10000, Game.Main.CoinsManager.Coins);
        Assert.All(Game.Main.DrawnBallsPanel.DrawnMainBallImages, (image) => Assert.StartsWith("MainBall", image.sprite.name));
        Assert.StartsWith("Powerball", Game.Main.DrawnBallsPanel.DrawnPowerballImage.sprite.name);
        var drawnMainBalls = draw.DrawnMainBallNumbers.OrderBy((number) => number).ToArray();
        var drawnPowerball = draw.DrawnPowerballNumbers.Single();

        Game.Start(save);
        var record = Game.Main.DrawRecordsManager.DrawRecords.Single();
        Assert.False(record.IsGoldenBallsFortuneDraw);
        Assert.Equal(drawnMainBalls, record.DrawnMainBalls.Select((ball) => ball.Number));
        Assert.Equal(drawnPowerball, record.DrawnPowerballs.Single().Number);
        // A free draw is recorded with a net gain of 0.
        Assert.Equal(0, record.NetCoinsGain);
    }

    [Fact]
    public void ResultMenuTriesAgainOrGoesBackWithTheBallsInTheirRacks()
    {
        Game.Start();
        var main = Game.Main;
        var balls = main.BallsManager.MainBalls.Concat(main.BallsManager.Powerballs).ToArray();
        // Each ball's position in its rack before any draw, to compare against after resets.
        var rackPositions = balls.Select((ball) => ball.transform.position).ToArray();
        Game.Click("LuckyNumbersButton");
        Engine.RunUntilIdle();

        Game.Click("TryAgainButton");
        Assert.Equal(GameState.Draw, Game.State);
        // Try again puts every ball back in its rack at once, before any frame runs.
        Assert.Equal(rackPositions, balls.Select((ball) => ball.transform.position));
        Engine.RunUntilIdle();
        // One record for the first draw and one for the retry.
        Assert.Equal(2, main.DrawRecordsManager.DrawRecords.Count);
        Assert.NotEqual(rackPositions, balls.Select((ball) => ball.transform.position));

        Game.Click("BackButton");
        Assert.Equal(GameState.MainMenu, Game.State);
        Assert.NotNull(Game.Shown("MainMenu"));
        Assert.Null(Game.Shown("DrawnBallsPanel"));
        Assert.Equal(rackPositions, balls.Select((ball) => ball.transform.position));
        foreach (var machine in new[] { main.MainBallsMachine, main.PowerballsMachine })
        {
            // Going back also leaves the rods and pushers of both machines retracted.
            Assert.Equal(RodMode.Retract, machine.Rod.Mode);
            Assert.Equal(PusherMode.Retract, machine.Pusher.Mode);
        }
    }

    [Fact]
    public void DailyRewardDrawsOneBallInEachMachineAndPaysTheFirstThree()
    {
        var save = Game.Start();
        var main = Game.Main;
        Game.Click("DailyRewardButton");
        Assert.Null(Game.Shown("MainBalls"));
        Assert.NotNull(Game.Shown("DailyRewardBalls"));
        var effectsShown = new HashSet<string>();
        var payoutsShown = new HashSet<string>();

        Game.RunUntil(() => Game.State == GameState.DrawResultMenu, () =>
        {
            effectsShown.UnionWith(main.DailyRewardPrizeEffecs.Where((effect) => effect.activeInHierarchy).Select((effect) => effect.name));
            if (main.DailyRewardPayoutText.activeInHierarchy)
            {
                payoutsShown.Add(main.DailyRewardPayoutText.GetComponent<Text>().text);
            }
        });

        var drawn = new[] { main.DrawManager.DrawnMainBallNumbers.Single(), main.DrawManager.DrawnPowerballNumbers.Single() };
        Assert.All(drawn, (number) => Assert.InRange(number, 1, 10));
        // The prize per drawn number: 1 pays 1000, 2 pays 500, 3 pays 300, any other 0; drawing 2
        // and 7 gives 500 + 0 = 500.
        var prizes = drawn.Select((number) => number == 1 ? 1000 : number == 2 ? 500 : number == 3 ? 300 : 0).ToArray();
        // Every drawn number shows its effect, even numbers with no prize. Distinct covers both
        // machines drawing the same number.
        Assert.Equal(drawn.Select((number) => "DailyRewardPrizeEffect" + number).Distinct().OrderBy((name) => name), effectsShown.OrderBy((name) => name));
        // A payout text is shown for each drawn number, a losing one as "0", grouped like "1,000".
        Assert.Equal(prizes.Select((prize) => string.Format("{0:#,0}", prize)).Distinct().OrderBy((text) => text), payoutsShown.OrderBy((text) => text));
        // Both prizes are added to the 10,000 start, in memory and in the save file.
        Assert.Equal(10000 + prizes.Sum(), main.CoinsManager.Coins);
        Assert.Equal(10000 + prizes.Sum(), Game.SavedCoins(save));
        Assert.NotNull(Game.Shown("DailyRewardDrawResultMenu"));

        Game.Click("BackButton");
        Assert.NotNull(Game.Shown("MainMenu"));
        Assert.NotNull(Game.Shown("MainBalls"));
        Assert.Null(Game.Shown("DailyRewardBalls"));
    }

    [Fact]
    public void RecordsMenuListsPastDrawsNewestFirstWithTheirGoldenMarks()
    {
        var save = Game.Start();
        var records = Game.Main.DrawRecordsManager;
        // Four records are added in order and saved, then the game boots again so the menu reads
        // them back from disk.
        records.DrawRecords.Add(Record(false, 0, 10, 20, 30, 40, 50, 7));
        records.DrawRecords.Add(Record(true, -200, 1, 2, 3, 40, 50, 1));
        records.DrawRecords.Add(Record(true, 1500, 1, 2, 3, 4, 50, 7));
        records.DrawRecords.Add(Record(true, 0, 1, 20, 30, 40, 50, 7));
        records.Save();
        Game.Start(save);

        Game.Click("RecordsButton");

        var rows = ScreenPrinter.ActiveObjects().Where((gameObject) => gameObject.GetComponent<DrawRecordEntry>() != null).ToArray();
        // Rows run newest first: #4 is the last record added and #1 the first.
        Assert.Equal(new[] { "#4", "#3", "#2", "#1" }, rows.Select((row) => row.GetComponent<DrawRecordEntry>().DrawRecordNumberText.text));
        // rows[1] is record #3, the one with a gain of 1500 and four golden main balls.
        var newest = rows[1].GetComponent<DrawRecordEntry>();
        Assert.Equal("5+1", newest.GoldenBallsFortuneInfoPanelGoldenBallCountText.text);
        // A positive gain gets a plus sign and a thousands separator; zero is "0" and a loss keeps
        // its minus sign.
        Assert.Equal("+1,500", newest.GoldenBallsFortuneInfoPanelNetGainText.text);
        // Each ball's golden mark comes from its record: 1 to 4 golden, 50 plain.
        Assert.Equal(new[] { "GoldenBall1", "GoldenBall2", "GoldenBall3", "GoldenBall4", "MainBall50" }, newest.DrawnMainBallImages.Select((image) => image.sprite.name));
        Assert.Equal("Powerball7", newest.DrawnPowerballImage.sprite.name);
        Assert.Equal("0", rows[0].GetComponent<DrawRecordEntry>().GoldenBallsFortuneInfoPanelNetGainText.text);
        Assert.Equal("-200", rows[2].GetComponent<DrawRecordEntry>().GoldenBallsFortuneInfoPanelNetGainText.text);
        // Record #2 drew powerball 1, which is golden in a golden draw.
        Assert.Equal("GoldenBall1", rows[2].GetComponent<DrawRecordEntry>().DrawnPowerballImage.sprite.name);
        // A non-golden record hides the golden info panel.
        Assert.False(rows[3].GetComponent<DrawRecordEntry>().GoldenBallsFortuneInfoPanel.activeSelf);
        Assert.Equal("MainBall10", rows[3].GetComponent<DrawRecordEntry>().DrawnMainBallImages[0].sprite.name);

        Game.Click("BackButton");
        Assert.NotNull(Game.Shown("MainMenu"));
        // No record rows remain active after going back.
        Assert.DoesNotContain(ScreenPrinter.ActiveObjects(), (gameObject) => gameObject.GetComponent<DrawRecordEntry>() != null);
    }

    /// <summary>
    /// A record of five main balls and a powerball; in a golden one, main balls up to 5 and
    /// powerball 1 are golden, as 5+1 picked.
    /// </summary>
    public static DrawRecordsManager.DrawRecord Record(bool isGolden, long netCoinsGain, params int[] numbers)
    {
        // The first five numbers are the main balls and the sixth the powerball, so at least six
        // are needed; Record(true, 0, 1, 20, 30, 40, 50, 7) marks only main ball 1 golden.
        return new DrawRecordsManager.DrawRecord
        {
            DrawnMainBalls = numbers.Take(5).Select((number) => new DrawRecordsManager.DrawnBall { Number = number, IsGolden = isGolden && number <= 5 }).ToArray(),
            DrawnPowerballs = new[] { new DrawRecordsManager.DrawnBall { Number = numbers[5], IsGolden = isGolden && numbers[5] == 1 } },
            IsGoldenBallsFortuneDraw = isGolden,
            PickedGoldenMainBallCount = isGolden ? 5 : 0,
            PickedGoldenPowerballCount = isGolden ? 1 : 0,
            NetCoinsGain = netCoinsGain,
        };
    }

    [Fact]
    public void CameraOrbitsZoomsAndRisesWithinItsLimitsDuringADraw()
    {
        Game.Start();
        Game.Click("LuckyNumbersButton");
        var camera = Game.Shown("ManualCamera").transform;
        // The expected positions below use a 12° height angle and a 45° horizontal angle.
        var sin12 = (float)Math.Sin(12 * Math.PI / 180);
        var cos12 = (float)Math.Cos(12 * Math.PI / 180);
        var sin45 = (float)Math.Sin(45 * Math.PI / 180);

        // A swipe across the screen to the right stops at 225 degrees, 45 past the default.
        Commands.Swipe(1000, 0);
        // At distance 1 the camera sits at cos12·sin45 across, sin12 up and cos12·sin45 deep.
        AssertNear(new Vector3(cos12 * sin45, sin12, cos12 * sin45), camera.position);

        // Spreading two fingers far apart stops at the nearest distance, 0.6.
        Commands.Pinch(2000, 0);
        // The same direction scaled to the nearest distance of 0.6.
        AssertNear(new Vector3(cos12 * sin45, sin12, cos12 * sin45) * 0.6f, camera.position);

        // Two fingers dragged down the screen raise the view to its highest, 0.2.
        Commands.Pinch(0, -2000);
        // The scaled orbit with 0.2 added to the height only.
        AssertNear(new Vector3(cos12 * sin45 * 0.6f, sin12 * 0.6f + 0.2f, cos12 * sin45 * 0.6f), camera.position);
    }

    /// <summary>
    /// Each axis may be off by up to 0.01 either way.
    /// </summary>
    private static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.InRange(actual.x, expected.x - 0.01f, expected.x + 0.01f);
        Assert.InRange(actual.y, expected.y - 0.01f, expected.y + 0.01f);
        Assert.InRange(actual.z, expected.z - 0.01f, expected.z + 0.01f);
    }

    [Fact]
    public void RateThisGameOpensTheStorePage()
    {
        Game.Start();

        // OpenURL prints the address instead of opening it, so the captured output shows which
        // address the tap opened.
        var output = Game.CaptureConsole((soFar) => Game.Click("RateThisGameButton"));

        // Only the start of the store address is checked.
        Assert.StartsWith("OpenURL: market://details?id=", output);
    }

    [Fact]
    public void InterstitialIsShownWhenTheResultEnds()
    {
        Game.Start();
        Game.Click("LuckyNumbersButton");
        // Holds the output as it stood at the last frame before the result state, which must still
        // be empty.
        var shownBeforeTheEnd = string.Empty;

        var output = Game.CaptureConsole((soFar) => Game.RunUntil(() => Game.State == GameState.DrawResultMenu, () =>
        {
            // The observer runs after each frame; on the frame the result state begins it leaves
            // the value alone.
            if (Game.State != GameState.DrawResultMenu)
            {
                shownBeforeTheEnd = soFar.ToString();
            }
        }));

        Assert.Equal(string.Empty, shownBeforeTheEnd);
        // The whole draw prints exactly one line, the interstitial notice.
        Assert.Equal("Interstitial ad shown: YOUR_AD_UNIT_ID" + Environment.NewLine, output);
    }

    [Fact]
    public void SoundsFollowTheDraw()
    {
        Game.Start();
        // 1.5 s in the main menu lets the music fade all the way in.
        Engine.RunFor(1.5f);
        var main = Game.Main;
        var bgm = main.BgmAudioSource.GetComponent<AudioSource>();
        var rolling = main.MainBallsMachine.BallsRollingAudioSource.GetComponent<AudioSource>();
        Assert.Equal(1f, bgm.volume);

        Game.Click("DailyRewardButton");
        Assert.True(main.ButtonConfirmAudioSource.isPlaying);
        Engine.RunFor(0.5f);
        // Half a second after the tap the music is partway through fading out.
        Assert.InRange(bgm.volume, 0.1f, 0.9f);
        Engine.RunFor(1f);
        // By 1.5 s the music has stopped, and the rolling sound has not started yet.
        Assert.False(bgm.isPlaying);
        Assert.False(rolling.isPlaying);

        // The door closes 4.3 s into the mix and the stirrer speeds up: the rolling fades in.
        Engine.RunFor(3f);
        Assert.True(rolling.isPlaying);
        Assert.InRange(rolling.volume, 0.1f, 0.9f);

        // The draw slows the stirrer down 13 s after the start: the rolling fades out.
        Game.RunUntil(() => main.MainBallsMachine.Stirrer.Mode == StirrerMode.LowSpeed);
        // 1.1 s after the slow-down the rolling sound has faded out and stopped.
        Engine.RunFor(1.1f);
        Assert.False(rolling.isPlaying);

        Game.RunUntil(() => main.DailyRewardPrizeEffecs.Any((effect) => effect.activeInHierarchy));
        // The reward sound plays once a prize effect is shown.
        Assert.True(main.RewardAudioSource.isPlaying);
        Game.RunUntil(() => main.CoinsGainAudioSource.isPlaying);
        Assert.True(bgm.isPlaying);
        // When coins start counting in, the music is back on and fading in again.
        Assert.InRange(bgm.volume, 0.5f, 1f);

        Engine.RunUntilIdle();
        Game.Click("BackButton");
        Assert.True(main.ButtonBackAudioSource.isPlaying);
    }

    [Fact]
    public void CoinsChoicesRecordsAndTheDailyDateSurviveARestart()
    {
        var save = Game.Start();
        Game.PickGolden(5, 1);
        Game.Click("StartDrawButton");
        Engine.RunUntilIdle();
        // Back leaves the golden draw's result and the daily reward is then started from the main
        // menu.
        Game.Click("BackButton", "DailyRewardButton");
        Engine.RunUntilIdle();
        Game.Click("BackButton");
        // Coins after both the golden draw and the daily reward.
        var coins = Game.Main.CoinsManager.Coins;
        var record = Game.Main.DrawRecordsManager.DrawRecords.Single();

        Game.Start(save);

        Assert.Equal(coins, Game.Main.CoinsManager.Coins);
        Assert.Equal(string.Format("{0:#,0}", coins), Game.Text("CoinsText"));
        // After the restart the daily reward button is not tappable, since the day's reward was
        // already taken.
        Assert.False(Game.Main.DailyRewardAccessControlManager.DailyRewardButton.interactable);
        var restored = Game.Main.DrawRecordsManager.DrawRecords.Single();
        Assert.Equal(record.DrawnMainBalls, restored.DrawnMainBalls);
        Assert.Equal(record.DrawnPowerballs, restored.DrawnPowerballs);
        Assert.Equal(record.NetCoinsGain, restored.NetCoinsGain);
        Game.Click("GoldenBallsFortuneButton");
        // The 5+1 choice made before the golden draw is restored too.
        Assert.Equal("5+1", Game.Text("GoldenBallCountText"));
    }
}
