/*
 * Drives the game through the Game helper: each test starts a save folder, clicks named buttons,
 * and checks the state, the trigger set on named texts, the deny sound and coin totals.
 * Game.Start(save) restarts from files an earlier run wrote, so tests can rewrite those files in
 * between.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests
{
    [Fact]
    public void GoldenDrawNeedsFivePlusOneGoldenBallsAndTheCoinsForTheCost()
    {
        // Each pick is one short of the 5+1 minimum on one side, and each gets a fresh start so
        // one refusal cannot carry into the next.
        foreach (var picks in new[] { new[] { 4, 1 }, new[] { 5, 0 } })
        {
            var save = Game.Start();
            Game.PickGolden(picks[0], picks[1]);
            Game.Click("StartDrawButton");

            // A refused count stays on the menu, warns only the count text, plays the deny sound
            // and leaves the saved 10,000 coins untouched.
            Assert.Equal(GameState.GoldenBallsFortuneMenu, Game.State);
            Assert.Equal("Warning", Game.Trigger("GoldenBallCountText"));
            Assert.Null(Game.Trigger("CostText"));
            Assert.Null(Game.Trigger("CoinsText"));
            Assert.True(Game.Main.ButtonDenyAudioSource.isPlaying);
            Assert.Equal(10000, Game.SavedCoins(save));
        }

        Game.Start();
        Game.PickGolden(5, 1);
        Game.Click("StartDrawButton");
        Assert.Equal(GameState.Draw, Game.State);
        // A 5+1 pick is C(5,5) x 1 x 2 = 2 coins, taken as the draw starts.
        Assert.Equal(10000 - 2, Game.Main.CoinsManager.Coins);

        // 15+2 golden balls cost C(15,5) x 2 x 2 = 12,012, more than the 10,000 coins.
        var shortSave = Game.Start();
        Game.PickGolden(15, 2);
        Assert.Equal("12,012", Game.Text("CostText"));
        Game.Click("StartDrawButton");
        Assert.Equal(GameState.GoldenBallsFortuneMenu, Game.State);
        // A cost refusal is the mirror of the count refusal: the cost and coins texts warn, the
        // count text does not.
        Assert.Null(Game.Trigger("GoldenBallCountText"));
        Assert.Equal("Warning", Game.Trigger("CostText"));
        Assert.Equal("Warning", Game.Trigger("CoinsText"));
        Assert.True(Game.Main.ButtonDenyAudioSource.isPlaying);
        Assert.Equal(10000, Game.Main.CoinsManager.Coins);
        Assert.Equal(10000, Game.SavedCoins(shortSave));
    }

    [Fact]
    public void GoldenTryAgainIsRefusedWhenTheCoinsLeftAreShort()
    {
        Game.Start();
        var coins = Game.Main.CoinsManager;
        // 10000 + (2 - 10000) leaves exactly 2 coins, the price of one 5+1 draw.
        coins.Deposit(2 - 10000);
        Game.PickGolden(5, 1);
        Game.Click("StartDrawButton");
        // The draw runs to its end here, so any prize is already counted in coinsLeft.
        Engine.RunUntilIdle();
        var coinsLeft = coins.Coins;

        Game.Click("TryAgainButton");

        // Only a winning draw leaves the 2 coins that another 5+1 bet costs.
        if (coinsLeft < 2)
        {
            Assert.Equal(GameState.DrawResultMenu, Game.State);
            Assert.Equal("Warning", Game.Trigger("CoinsText"));
            Assert.Equal("Warning", Game.Trigger("CostText"));
            Assert.True(Game.Main.ButtonDenyAudioSource.isPlaying);
            // Refusal takes nothing.
            Assert.Equal(coinsLeft, coins.Coins);
        }
        else
        {
            Assert.Equal(GameState.Draw, Game.State);
            Assert.Equal(coinsLeft - 2, coins.Coins);
        }
    }

    [Fact]
    public void DailyRewardIsLockedUntilTheNextDay()
    {
        var save = Game.Start();
        Game.Click("DailyRewardButton");
        Engine.RunUntilIdle();
        Game.Click("BackButton");
        // The reward was claimed and the menu left, so the button must now be locked for today.
        var button = Game.Main.DailyRewardAccessControlManager.DailyRewardButton;

        Assert.False(button.interactable);
        Game.Click("DailyRewardButton");
        Assert.Equal(GameState.MainMenu, Game.State);

        // The file is rebuilt as an int 1 followed by yesterday's year, month and day, so the last
        // claim reads as the day before.
        var yesterday = DateTime.Now.Date.AddDays(-1);
        using (var writer = new BinaryWriter(File.Open(Path.Combine(save, "DailyRewardAccessControlManager.bin"), FileMode.Create)))
        {
            // This 1 fills the first byte, the one the version test changes to 2.
            writer.Write(1);
            writer.Write(yesterday.Year);
            writer.Write(yesterday.Month);
            writer.Write(yesterday.Day);
        }
        // Restarting reloads the rewritten file, which unlocks the button.
        Game.Start(save);
        Assert.True(Game.Main.DailyRewardAccessControlManager.DailyRewardButton.interactable);
        Game.Click("DailyRewardButton");
        Assert.Equal(GameState.Draw, Game.State);
    }

    [Fact]
    public void SaveFilesOfAnotherVersionAreIgnored()
    {
        var save = Game.Start();
        Game.Main.CoinsManager.Deposit(500);
        Game.Main.CoinsManager.Save();
        Game.Main.DrawRecordsManager.DrawRecords.Add(JobTests.Record(false, 0, 1, 2, 3, 4, 5, 1));
        Game.Main.DrawRecordsManager.Save();
        Game.PickGolden(5, 1);
        // Picks and the reward claim now differ from the defaults checked after the restart.
        Game.Click("BackButton", "DailyRewardButton");

        foreach (var file in Directory.GetFiles(save))
        {
            var bytes = File.ReadAllBytes(file);
            // Every save file gets 2 as its first byte, so each one reads as another version.
            bytes[0] = 2;
            File.WriteAllBytes(file, bytes);
        }
        Game.Start(save);

        // Each manager falls back to its default: 10,000 coins, no records, an unlocked reward and
        // 0+0 picks.
        Assert.Equal(10000, Game.Main.CoinsManager.Coins);
        Assert.Empty(Game.Main.DrawRecordsManager.DrawRecords);
        Assert.True(Game.Main.DailyRewardAccessControlManager.DailyRewardButton.interactable);
        Game.Click("GoldenBallsFortuneButton");
        Assert.Equal("0+0", Game.Text("GoldenBallCountText"));
    }

    [Fact]
    public void RecordsListMakesOnlyTheRowsInView()
    {
        var save = Game.Start();
        var records = Game.Main.DrawRecordsManager;
        // Forty records, numbered #1 to #40 and listed newest first.
        for (var i = 1; i <= 40; i++)
        {
            records.DrawRecords.Add(JobTests.Record(false, 0, 1, 2, 3, 4, 5, 1));
        }
        records.Save();
        // The restart loads the saved records into the list.
        Game.Start(save);
        Game.Click("RecordsButton");

        // 5.675 rows fit the view: rows 0 to 5 at the top, 34 to 39 at the bottom, 17 to 22 halfway.
        Assert.Equal(new[] { "#40", "#39", "#38", "#37", "#36", "#35" }, RowNumbers());
        // Scroll position 0 is the bottom of the list, where the oldest records are.
        Commands.Scroll(0);
        Assert.Equal(new[] { "#6", "#5", "#4", "#3", "#2", "#1" }, RowNumbers());
        Commands.Scroll(0.5f);
        Assert.Equal(new[] { "#23", "#22", "#21", "#20", "#19", "#18" }, RowNumbers());

        // Shown again, the list starts at the top.
        Game.Click("BackButton", "RecordsButton");
        Assert.Equal(new[] { "#40", "#39", "#38", "#37", "#36", "#35" }, RowNumbers());
    }

    private static string[] RowNumbers()
    {
        // One frame lets the list rebuild its rows for the latest scroll before they are read.
        Engine.RunFrame();
        // Only active objects that have a DrawRecordEntry count, so rows that are not active are
        // left out.
        return ScreenPrinter.ActiveObjects().Where((gameObject) => gameObject.GetComponent<DrawRecordEntry>() != null)
            .Select((row) => row.GetComponent<DrawRecordEntry>().DrawRecordNumberText.text).ToArray();
    }
}
