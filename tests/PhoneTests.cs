/*
 * Runs sessions through Game and checks the phone-service calls the game prints, plus the
 * preferences saved afterwards. Ints and FirstStartTime parse game.Prefs as JSON on every call, so
 * each read sees the preferences as they stand after the latest Run. Several tests call Run more
 * than once on one Game, so preferences written by an earlier run carry into the next. SetSaved
 * between runs plants values, such as claim or login times, before the game reads them.
 */
using System.Globalization;
using System.Text.Json;

namespace Program.Tests;

/// <summary>Issue 7: phone services — the ad SDK start, ad calls, remote parameters, the store, analytics, the daily reward.</summary>
public class PhoneTests
{
    static JsonElement Ints(Game game) => JsonDocument.Parse(game.Prefs).RootElement.GetProperty("ints");

    static string FirstStartTime(Game game) =>
        JsonDocument.Parse(game.Prefs).RootElement.GetProperty("strings").GetProperty("FirstStartTime").GetString();

    [Fact]
    public void SdkStartsLogsInMapsBackToQuitAndKeepsTheLaunchRecords()
    {
        using var game = new Game();
        // Escape is sent before quit, and the AppQuit line checks that the back key reaches the
        // platform quit call.
        string output = game.Run("frames 10", "key Escape", "quit");
        Assert.Contains("ZYTools.Init(, android, )", output);
        Assert.Contains("ZYTools.InitAdsdk()", output);
        Assert.Contains("currentActivity.Login()", output);
        Assert.Contains("currentActivity.AppQuit()", output);
        string first = FirstStartTime(game);
        // A fresh start records zero for RunTime, if_timing and timing.
        Assert.Equal(0, Ints(game).GetProperty("RunTime").GetInt32());
        Assert.Equal(0, Ints(game).GetProperty("if_timing").GetInt32());
        Assert.Equal(0, Ints(game).GetProperty("timing").GetInt32());

        // The pause makes the second run start more than a second later. FirstStartTime must still
        // hold the first run's value, and RunTime must stay 0.
        Thread.Sleep(1100);
        game.Run("frames 10");
        Assert.Equal(first, FirstStartTime(game));
        Assert.Equal(0, Ints(game).GetProperty("RunTime").GetInt32());
    }

    [Fact]
    public void AdsAskForBannerAndInterstitialWithTheSwitchesOffAndTheDefeatExitOpensTheRatePrompt()
    {
        using var game = new Game();
        string output = game.Run("wait 1", "click UI_Login/btnSetting", "click Button_Close_OnLobby", "wait 78", "show",
            "click UI_Lose/btn_LevelUp");
        Assert.Contains("[UI_Lose]", output);
        Assert.Contains("log_:False", output);
        Assert.Contains("FENVIVIK_Banner: 0", output);
        Assert.DoesNotContain("ShowBannerAd", output);
        Assert.DoesNotContain("DestroyBannerAd", output);
        Assert.DoesNotContain("ShowInterstitialAd", output);
        Assert.DoesNotContain("VideoAd", output);
        // Only the output after the defeat screen's button click is searched, so the rate prompt
        // must follow that click.
        Assert.Contains("ZYTools.RateWithTip(", output.Substring(output.IndexOf("> click UI_Lose/btn_LevelUp")));
    }

    [Fact]
    public void WithoutRemoteParametersTheDefaultGiftAndWaitStand()
    {
        using var game = new Game();
        // The first Run sets up the preferences, and the second then reads the gift panel as it
        // stands with no remote parameters.
        game.Run("frames 10");
        string output = game.Run("wait 1", "show");
        Assert.DoesNotContain("在线参数", output);
        Assert.Contains("UI_DailyReward/tex_CrystalCount/Text: \"x50\"", output);
        // The wait must read at most one minute, from 00:00 to 01:00.
        Assert.Matches("UI_DailyReward/tex_RemainTime/Text: \"(00:[0-5][0-9]|01:00)\"", output);
    }

    [Fact]
    public void StoreStartsWithTheRemoveAdsProductAndItsButtonsStayHidden()
    {
        using var game = new Game();
        string output = game.Run("wait 1", "click UI_Login/RemoveAd");
        Assert.Contains("UnityPurchasing.Initialize(TD_NoAD)", output);
        Assert.Contains("IAP初始化成功", output);
        Assert.Contains("UI_Login/RemoveAd is inactive", output);
        // These clicks land on buttons that are already inactive.
        output = game.Run("wait 1", "click UI_LevelUp/RemoveAd", "click UI_LevelUp/RestoreRemoveAd");
        Assert.Contains("UI_LevelUp/RemoveAd is inactive", output);
        Assert.Contains("UI_LevelUp/RestoreRemoveAd is inactive", output);
        // No Store: line and a saved RemoveAd of False show that none of the clicks started a
        // purchase.
        Assert.DoesNotContain("Store:", output);
        Assert.Equal("False", game.Saved("PlayerInfo", "RemoveAd"));
    }

    [Fact]
    public void VictoryExitSendsTheGameOverEventWithItsCounters()
    {
        using var game = new Game();
        var script = new List<string> { "wait 6", "key P" };
        script.AddRange(Enumerable.Repeat("click UI_SkillPanel/SkillScrollView/Skill0/CanUpdate/UpgradeButton", 10));
        // The ten Skill0 upgrade clicks come before the 74 s wait. The exit click on the win
        // screen must send an event with wave 4 and zero for every Use…Times counter.
        script.AddRange(new[] { "wait 74", "show", "click UI_Win/btn_ReturnMenu" });
        string output = game.Run(script.ToArray());
        Assert.Contains("[UI_Win]", output);
        Assert.Contains("Umeng.Analytics.Event(GameOver, GameOverType=GameVictory, GameModel=Normal, GameOverWave=4, "
            + "UseAngerTimes=0, UseAddMountainTimes=0, UseRebornTimes=0, UseRequestHelicopterTimes=0)", output);
    }

    [Fact]
    public void DailyGiftClaimedAfterItsWaitAddsCrystalsThenTheNextGiftWaits()
    {
        using var game = new Game();
        game.Run("frames 10");
        // Setting the last claim two minutes back, in invariant-culture form, puts the gift past
        // its wait, which the earlier test bounds at one minute.
        game.SetSaved("DailyCrystalGetTime", DateTime.Now.AddMinutes(-2).ToString(CultureInfo.InvariantCulture));
        // The second click comes during the new wait and must change nothing: the count stays 1
        // and the crystals stay 50.
        string output = game.Run("wait 2", "click UI_DailyReward/btn_DailyCrystal", "wait 3", "show",
            "click UI_DailyReward/btn_DailyCrystal", "wait 1");
        // Only the text from the show onward is checked, which is the panel after the first claim.
        string shown = output.Substring(output.IndexOf("> show"));
        Assert.Contains("Crystal/crystalsText: \"50\"", shown);
        Assert.Contains("UI_DailyReward/tex_CrystalCount/Text: \"x100\"", shown);
        // After a claim, the next gift is x100 with a wait of about five minutes, from 05:00 down
        // to 04:50.
        Assert.Matches("UI_DailyReward/tex_RemainTime/Text: \"(05:00|04:5[0-9])\"", shown);
        Assert.Equal("1", game.Saved("PlayerInfo", "DailyCrystalGetCount"));
        Assert.Equal("50", game.Saved("PlayerInfo", "crystalsNormalModel"));
    }

    [Fact]
    public void DailyGiftsEndAfterTheThirdAndComeBackTheNextDay()
    {
        using var game = new Game();
        game.Run("frames 10");
        // Three claims already made, with a login dated today, leave no gift: the count text is
        // gone and the button is inactive.
        game.SetSaved("DailyCrystalGetCount", "3");
        game.SetSaved("LastLoginTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
        string output = game.Run("wait 1", "show", "click UI_DailyReward/btn_DailyCrystal");
        Assert.DoesNotContain("tex_CrystalCount", output);
        Assert.Contains("UI_DailyReward/btn_DailyCrystal is inactive", output);
        Assert.Equal("3", game.Saved("PlayerInfo", "DailyCrystalGetCount"));

        // Moving the last login back one day resets the count to 0 and the gift to x50.
        game.SetSaved("LastLoginTime", DateTime.Now.AddDays(-1).ToString(CultureInfo.InvariantCulture));
        output = game.Run("wait 1", "show");
        Assert.Contains("UI_DailyReward/tex_CrystalCount/Text: \"x50\"", output);
        Assert.Equal("0", game.Saved("PlayerInfo", "DailyCrystalGetCount"));
    }
}
