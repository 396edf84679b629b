/*
 * Plays whole level-1 sessions through Game.Run, which takes text commands (wait seconds, show,
 * key, click, tap) and returns output that echoes each command after "> ". The tests check that
 * output, the screens that Shows cuts out of it, and preferences read back with Saved. Each test
 * builds its own Game inside a using, so nothing carries over between tests. Waits add up: "wait
 * 6" then "wait 15" puts the next show at 21 s of play. WinScript and Every only build command
 * lists, and Every formats its step with the invariant culture so 0.5 never prints as 0,5.
 */
using System.Text.RegularExpressions;

using static Program.Tests.Game;

namespace Program.Tests;

/// <summary>Issue 4: level 1 from the lobby — waves, monsters, the house's fire, rewards, the round's end.</summary>
public class BattleTests
{
    // Level 1 won (the cheat's gold buys ten damage upgrades) after the given commands, with a show in battle and one at the end.
    static string[] WinScript(params string[] before) => [.. before, .. Win[..^1], "wait 10", "show", "wait 64", "show"];

    // A show every step seconds, count times.
    static IEnumerable<string> Every(double step, int count) =>
        Enumerable.Range(0, count).SelectMany(_ => new[] { FormattableString.Invariant($"wait {step}"), "show" });

    [Fact]
    public void LobbyEntersTheBattleWithTheGameScreenAndTheHouseHud()
    {
        using var game = new Game();
        string output = game.Run("wait 6", "show");
        Assert.Contains("State_LobbyToInGame", output);
        Assert.Contains("GamePlay", output);
        // Shows puts the first show's screen at index 1, so the tests read the nth show as
        // shows[n].
        string screen = Shows(output)[1];
        Assert.Contains("[UI_InGame]", screen);
        Assert.Contains("Toggle_Speed: off", screen);
        Assert.Contains("[UI_PlayerInfo]", screen);
        Assert.Contains("Hp/Text: \"104\"", screen);
    }

    [Fact]
    public void WavesAdvanceDayAndWaveWithTheBannerAndNightUpToTheLevelsLastWave()
    {
        using var game = new Game();
        // The shows fall at 6, 21, 34.5, 35.5 and 50.5 s, so shows[3] and shows[4] fall on either
        // side of the start of the second day.
        var shows = Shows(game.Run("wait 6", "show", "wait 15", "show", "wait 13.5", "show", "wait 1", "show", "wait 15", "show"));
        Assert.Contains("waveDay: \"第1天：第1波\"", shows[1]);
        Assert.Contains("waveDay: \"第1天：第2波\"", shows[2]);
        Assert.DoesNotContain("UI_DayTips", shows[3]);
        Assert.Contains("waveDay: \"第2天：第3波\"", shows[4]);
        Assert.Contains("UI_DayTips/Text: \"第2天\"", shows[4]);
        // The table's fourth and last wave plays (GetNextWave's index).
        Assert.Contains("waveDay: \"第2天：第4波\"", shows[5]);
        // The capture keeps only digits and dots, and invariant parsing keeps the decimal point
        // valid on any machine. A fill strictly between 0.01 and 0.99 means the last wave's timer
        // is running, neither empty nor full.
        string fill = Regex.Match(shows[5], "WaveTimeFillAmount: fill ([0-9.]+)").Groups[1].Value;
        Assert.InRange(double.Parse(fill, System.Globalization.CultureInfo.InvariantCulture), 0.01, 0.99);
    }

    [Fact]
    public void WaveThreeTurnsTheHouseLightsToNight()
    {
        using var game = new Game();
        // Splitting at the echoed command puts everything up to 34 s in output[0] and what the
        // next 2 s print in output[1].
        var output = game.Run("wait 34", "show", "wait 2").Split("> wait 2");
        Assert.DoesNotContain("It's Night", output[0]);
        Assert.Contains("It's Night", output[1]);
    }

    [Fact]
    public void MonstersHitTheHouseBombersBlowUpAndTheBoxerSplits()
    {
        using var game = new Game();
        // Every(1, 42) expands to 42 pairs of "wait 1" and "show", so the shows run from 7 to 48
        // s.
        string output = game.Run(new[] { "wait 6" }.Concat(Every(1, 42)).ToArray());
        Assert.Contains("Name: \"Small Bugs\"", output);
        Assert.Contains("Dead-----", output);
        Assert.Contains("101---House (PlayerAvatar)", output);
        // Only the last show's Hp counts: a value from 1 to 60 means the house has taken heavy
        // hits but still stands.
        int hp = int.Parse(Regex.Match(Shows(output).Last(), "Hp/Text: \"(\\d+)\"").Groups[1].Value);
        Assert.InRange(hp, 1, 60);
    }

    [Fact]
    public void WithTheRegenSkillTheHouseHealsAfterBeingHit()
    {
        using var game = new Game();
        // Every(0.5, 160) adds 80 s of shows, one each half second, after the skills are set with
        // key T.
        string output = game.Run(new[] { "wait 1", "key T", "wait 5" }.Concat(Every(0.5, 160)).ToArray());
        var hp = Regex.Matches(output, "Hp/Text: \"(\\d+)\"").Select(m => int.Parse(m.Groups[1].Value)).ToList();
        // Each Hp after the first is paired with the one before it, and the test passes if any
        // rose. For example, Hp values 104, 98, 99 give false, true, which passes.
        Assert.Contains(hp.Skip(1).Select((h, i) => h > hp[i]), rose => rose);
    }

    [Fact]
    public void TheHouseShootsMonstersInRangeAndTheyDie()
    {
        using var game = new Game();
        // The 26 half-second shows cover 6.5 to 19 s of play.
        string output = game.Run(new[] { "wait 6" }.Concat(Every(0.5, 26)).ToArray());
        Assert.Contains("BloodInfo(Clone)/Text: \"-16\"", output);
        // Killed monsters pay gold (the Golds log) and their panels go.
        Assert.Contains("Error: 1", output);
        Assert.DoesNotContain("Beast/Name", Shows(output).Last());
    }

    [Fact]
    public void OwnedMinesLandAndBlowUpUnderMonsters()
    {
        using var game = new Game();
        // All skills at level 1, then the Mines skill raised to 6 mines: one on each mine point.
        var mines = Enumerable.Repeat("click UI_SkillPanel/SkillScrollView/Skill4/CanUpdate/UpgradeButton", 4);
        // The four upgrade clicks come after key P and the tab click, so they act on the
        // UI_SkillPanel tab that holds Skill4.
        string output = game.Run(new[] { "wait 1", "key T", "wait 5", "key P", "click UI_SkillPanel/Tabs/ToggleToughness" }
            .Concat(mines).Concat(Every(0.5, 160)).ToArray());
        Assert.Contains("Skill4/CanUpdate/nowValueText: \"6\"", output);
        // Mine damage: 3 bullets' worth (16).
        Assert.Contains("BloodInfo(Clone)/Text: \"-48\"", output);
    }

    [Fact]
    public void TappingTheHouseShowsItsRangeAndATapElsewhereHidesIt()
    {
        using var game = new Game();
        // After the split, output[1] holds what the tap at 540 960 printed and output[2] what the
        // tap at 540 200 printed.
        var output = game.Run("wait 6", "tap 540 960", "tap 540 200").Split("> tap");
        Assert.Contains("玩家", output[1]);
        Assert.Contains("没达到玩家", output[2]);
    }

    [Fact]
    public void KillsAndWavesPayGoldAndTheBossPaysCrystals()
    {
        using var game = new Game();
        // All skills at level 1 (dig 7 crystals a batch, boss 10 + 16 crystals), then the won level.
        string output = game.Run(WinScript("wait 1", "key T"));
        Assert.Contains("Mine/OreMountainJump: \"7\"", output);
        // The wave-money log line must appear exactly three times in the whole run.
        Assert.Equal(3, Regex.Matches(output, "第二波加钱").Count);
        // The test treats the saved count minus 9000000 as the crystals this run earned.
        int crystals = int.Parse(game.Saved("PlayerInfo", "crystalsNormalModel")) - 9000000;
        // Those crystals must be the boss's 26 plus at least one whole batch of 7. For example, 40
        // passes (40 − 26 = 14, two batches), while 26 and 30 fail.
        Assert.True(crystals > 26 && (crystals - 26) % 7 == 0, crystals.ToString());
        // Only gold logs after the last Upgrade text count, so gold must end higher than it stood
        // right after that point.
        var golds = Regex.Matches(output.Substring(output.LastIndexOf(Upgrade)), "Error: (\\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToList();
        Assert.True(golds.Last() > golds.First());
    }

    [Fact]
    public void MonstersCarryInfoPanelsAndHitsShowNumbers()
    {
        using var game = new Game();
        // By 56 s the bombers have reached the house, so it has shown a number of its own.
        string output = game.Run(new[] { "wait 6" }.Concat(Every(0.5, 100)).ToArray());
        Assert.Contains("Infos/BeastInfo(Clone)/Beast/Name: \"Zombie\"", output);
        Assert.Contains("Infos/BeastInfo(Clone)/Beast/ATK: \"5\"", output);
        // The [^\[]* part stops at the next bracketed screen header, so the hit number must sit
        // inside the UI_PlayerInfo section.
        Assert.Matches("\\[UI_PlayerInfo\\][^\\[]*BloodInfo\\(Clone\\)/Text: \"-\\d+\"", output);
    }

    [Fact]
    public void TheSpeedToggleRunsTheWavesTwiceAsFast()
    {
        using var game = new Game();
        // The toggle is pressed at 6 s, and 16 s at double speed is 32 s of play, 38 s in all.
        // That is past the 35.5 s at which the normal-speed test already sees wave three.
        var shows = Shows(game.Run("wait 6", "click UI_InGame/Toggle_Speed", "wait 16", "show"));
        Assert.Contains("Toggle_Speed: on", shows[1]);
        Assert.Contains("waveDay: \"第2天：第3波\"", shows[1]);
    }

    [Fact]
    public void TheOreMountainYieldsCrystalsEachCycle()
    {
        using var game = new Game();
        // The shows fall at 6, 14 and 30 s: first no yield, then 5, then 15, which is two more
        // yields of 5 in the last 16 s.
        var shows = Shows(game.Run("wait 6", "show", "wait 8", "show", "wait 16", "show"));
        Assert.DoesNotContain("OreMountainJump", shows[1]);
        Assert.Contains("Mine/OreMountainJump: \"5\"", shows[2]);
        Assert.Contains("Crystal/Text: \"5\"", shows[2]);
        Assert.Contains("Crystal/Text: \"15\"", shows[3]);
    }

    [Fact]
    public void TheLevelIsWonAfterTheLastWaveOnceEveryMonsterIsDead()
    {
        using var game = new Game();
        string output = game.Run(WinScript());
        Assert.Contains("[UI_Win]", Shows(output).Last());
        Assert.Equal("True", game.Saved("PlayerInfo", "IsWinGame"));
        // MaxWaveIndex 4 matches the fourth and last wave of the level's table.
        Assert.Equal("4", game.Saved("PlayerInfo", "MaxWaveIndex"));
    }

    [Fact]
    public void TheRoundIsLostWhenTheHouseFalls()
    {
        using var game = new Game();
        // The shows fall at 60 and 78 s: the house still stands at the first and has fallen by the
        // second.
        var shows = Shows(game.Run("wait 60", "show", "wait 18", "show"));
        Assert.DoesNotContain("[UI_Lose]", shows[1]);
        Assert.Contains("[UI_Lose]", shows[2]);
        // The lose screen replaces the game screen rather than covering it.
        Assert.DoesNotContain("[UI_InGame]", shows[2]);
        Assert.Equal("False", game.Saved("PlayerInfo", "IsWinGame"));
    }
}
