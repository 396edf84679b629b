/*
 * Drives the game through scripted command lists to check what follows the end of a battle: the
 * win and lose screens and their buttons, revive, the helicopter, supply drops, anger and the
 * mountain speed-up, along with the saved flags each one leaves. Each test builds one Game and
 * feeds it scripts whose show commands print the screen. Shows then cuts the printed output into
 * chunks that are checked in order, with shows[1] holding the first show. Scripts are built from
 * shared prefixes: Lose, LoseThenDieAgain and the Endless helper. Several Run calls on one Game
 * share its saves, so a later call is a fresh start that sees what the earlier one stored.
 */
using static Program.Tests.Game;

namespace Program.Tests;

/// <summary>Issue 5: results, revive, helicopter, supply drops, anger and the mountain speed-up.</summary>
public class ResultsTests
{
    /// <summary>Level 1 from a fresh folder, nobody acts: the house dies at ~64 s, UI_Lose.</summary>
    static readonly string[] Lose = ["wait 78"];

    /// <summary>Round two reaches wave 2 again; its house dies at ~64 s.</summary>
    static readonly string[] LoseThenDieAgain = [.. Lose, "click UI_Lose/btn_ReStart", "wait 80"];

    /// <summary>After a first win: the upgrade screen switched to Endless, a battle with the cheat
    /// and 15 damage upgrades, then the given seconds (wave 3 ~ 27 s, wave 6 ~ 77 s, wave 9 ~ 157 s).</summary>
    static string Endless(Game game, int seconds, params string[] then)
    {
        // Ending with quit leaves the win saved; the next Run starts afresh and, with that win on
        // record, lands on the upgrade screen, where btn_ChangeModel switches to Endless.
        game.Run([.. Win, "quit"]);
        // Key P is the currency cheat that pays for the 15 Upgrade clicks; any commands the caller
        // passes run after the wait, once the chosen wave has been reached.
        return game.Run(["wait 3", "click UI_LevelUp/btn_ChangeModel", "wait 1", "click UI_LevelUp/btn_Start",
            "wait 3", "key P", .. Enumerable.Repeat(Upgrade, 15), $"wait {seconds}", .. then]);
    }

    [Fact]
    public void VictoryShowsTheWinScreenWhoseButtonLeadsThroughTheCurtainToTheLobbyThenTheUpgradeScreen()
    {
        using var game = new Game();
        // shows[0] is the output before the first show, so shows[1] to shows[3] are the win
        // screen, the lobby two seconds after the return button, and the upgrade screen three
        // seconds after Start.
        var shows = Shows(game.Run([.. Win, "show", "click UI_Win/btn_ReturnMenu", "wait 2", "show",
            "click UI_Login/btn_Start", "wait 3", "show"]));
        Assert.Contains("[UI_Win]", shows[1]);
        Assert.Contains("GameOverType=GameVictory", shows[1]);
        Assert.Contains("[UI_Login]", shows[2]);
        Assert.DoesNotContain("[UI_Win]", shows[2]);
        Assert.Contains("[UI_LevelUp]", shows[3]);
        // Winning saves IsWinGame and a MaxWaveIndex of 4.
        Assert.Equal("True", game.Saved("PlayerInfo", "IsWinGame"));
        Assert.Equal("4", game.Saved("PlayerInfo", "MaxWaveIndex"));
    }

    /// <summary>
    /// Each row pairs one lose-screen button with the screen expected two seconds after clicking
    /// it.
    /// </summary>
    [Theory]
    [InlineData("btn_ReStart", "[UI_InGame]")]
    [InlineData("btn_LevelUp", "[UI_LevelUp]")]
    [InlineData("btn_ReturnMenu", "[UI_Login]")]
    [InlineData("btn_Reborn", "[UI_Win]")] // the reborn battle goes on from the lost round's last wave
    public void DefeatShowsTheCrystalsAndEachExitLeadsOn(string button, string next)
    {
        using var game = new Game();
        var shows = Shows(game.Run([.. Lose, "show", $"click UI_Lose/{button}", "wait 2", "show"]));
        Assert.Contains("[UI_Lose]", shows[1]);
        // The crystal reward must be a positive whole number with no leading zero.
        Assert.Matches("Crystal/Text: \"[1-9][0-9]*\"", shows[1]);
        Assert.DoesNotContain("[UI_Lose]", shows[2]);
        Assert.Contains(next, shows[2]);
    }

    [Fact]
    public void ReviveIsOfferedInTheSecondRoundAndAcceptingRebornsTheHouse()
    {
        using var game = new Game();
        // LoseThenDieAgain puts the game in its second round, where the dying house brings up the
        // revive page with HP at 0; accepting and waiting 2.2 seconds should leave the house at
        // 104 HP and the dialog closed.
        var shows = Shows(game.Run([.. LoseThenDieAgain, "show", "click UI_ADRequest/Panel/button_Accept",
            "wait 2.2", "show"]));
        Assert.Contains("Page_Reborn", shows[1]);
        Assert.Contains("Hp/Text: \"0\"", shows[1]);
        Assert.Contains("所有怪物都死了", shows[1]);
        Assert.Contains("Hp/Text: \"104\"", shows[2]);
        Assert.DoesNotContain("[UI_ADRequest]", shows[2]);
        Assert.Equal("True", game.Saved("PlayerInfo", "IsUnLockReborn"));
    }

    [Fact]
    public void HelicopterShootsTheLivingMonstersWhileTheSpeedToggleIsLocked()
    {
        using var game = new Game();
        // Accepting revive brings the helicopter, whose hit messages appear before the first show;
        // one second in, the speed toggle is locked, and 1.2 seconds later it is free again and no
        // beast is left.
        var shows = Shows(game.Run([.. LoseThenDieAgain, "click UI_ADRequest/Panel/button_Accept", "wait 1",
            "show", "wait 1.2", "show"]));
        Assert.Matches("被直升机打了[1-9]", shows[0]);
        Assert.Contains("Toggle_Speed: not interactable", shows[1]);
        Assert.DoesNotContain("Toggle_Speed: not interactable", shows[2]);
        Assert.DoesNotContain("Beast/Name", shows[2]);
    }

    [Fact]
    public void ParaDropPlaneLandsTheBoxAndThePhoneAnswers()
    {
        using var game = new Game();
        // Splitting at the phone click leaves the plane's flight and landing log in parts[0] and
        // the phone's answer in parts[1]; 170 seconds puts the battle past the wave 9 mark.
        var parts = Endless(game, 170, "click ParaDrop/BoxPhone/PhoneButton").Split("> click ParaDrop");
        Assert.Contains("飞了", parts[0]);
        Assert.Contains("落地了", parts[0]);
        Assert.Contains("************", parts[1]);
    }

    [Fact]
    public void AngerRunsItsBarFor20SecondsThenCoolsDownFor50()
    {
        using var game = new Game();
        // Worked numbers: one second into the 20-second run the activation bar is near 19/20 =
        // 0.95, matching 0.9x. Twenty seconds later the cooldown bar has just started near 0 and
        // the button callback has logged. After a further 50 seconds the cooldown bar is full at
        // 1.00.
        var shows = Shows(Endless(game, 90, "click UI_PlayerInfo/Anger/Button_Press", "wait 1", "show",
            "wait 20", "show", "wait 50", "show"));
        Assert.Matches(@"Anger/image_ActivationBar: fill 0\.9\d", shows[1]);
        Assert.Matches(@"Anger/Image_Bar: fill 0\.0\d", shows[2]);
        Assert.Contains("按钮回调", shows[2]);
        Assert.Contains("Anger/Image_Bar: fill 1.00", shows[3]);
    }

    [Fact]
    public void MountainSpeedUpIsGrantedThroughTheAdDialog()
    {
        using var game = new Game();
        // Pressing the mountain button opens the ad dialog on Page_AddMountain; accepting closes
        // it and a second later the progress text reads 99%.
        var shows = Shows(Endless(game, 45, "click UI_PlayerInfo/AddSpeedMountain/Button_Press", "show",
            "click UI_ADRequest/Panel/button_Accept", "wait 1", "show"));
        Assert.Contains("Page_AddMountain", shows[1]);
        Assert.Contains("AddSpeedMountain/CoolProcessText: \"99%\"", shows[2]);
        Assert.DoesNotContain("[UI_ADRequest]", shows[2]);
    }

    [Fact]
    public void WaveUnlocksComeOnlyFromTheSecondRound()
    {
        using var game = new Game();
        // The Win run alone is round one, so all four unlock flags must still be False; only the
        // endless battle run to 170 seconds sets them and shows the mountain and anger bars.
        game.Run([.. Win, "quit"]);
        string[] flags = ["IsUnLockReborn", "IsUnLockCrystalAddSpeed", "IsUnLockAnger", "IsUnLockParaDrop"];
        Assert.All(flags, flag => Assert.Equal("False", game.Saved("PlayerInfo", flag)));
        string output = game.Run(["wait 3", "click UI_LevelUp/btn_ChangeModel", "wait 1", "click UI_LevelUp/btn_Start",
            "wait 3", "key P", .. Enumerable.Repeat(Upgrade, 15), "wait 170", "show"]);
        Assert.All(flags, flag => Assert.Equal("True", game.Saved("PlayerInfo", flag)));
        Assert.Contains("AddSpeedMountain/Image_Bar", output);
        Assert.Contains("Anger/Image_Bar", output);
    }

    [Fact]
    public void LeavingABattleFromSettingsWarnsThenTheCurtainLeadsToTheUpgradeScreen()
    {
        using var game = new Game();
        // Eight seconds into a battle, the exit from settings shows the warning first. The curtain
        // is up 0.2 seconds after confirming, and three seconds later only the upgrade screen
        // remains.
        var shows = Shows(game.Run("wait 8", "click UI_InGame/Setting", "click UI_Setup/Panel/Button_BackToLobby",
            "show", "click UI_Setup/WarnWindows/WarnExit", "wait 0.2", "show", "wait 3", "show"));
        Assert.Contains("WarnWindows/Tip: \"退出游戏只会保留当前技能的解锁等级，游戏内金币升级不会保留。确认退出吗？\"", shows[1]);
        Assert.Contains("[UI_CurtainCall]", shows[2]);
        Assert.Contains("[UI_LevelUp]", shows[3]);
        Assert.DoesNotContain("[UI_InGame]", shows[3]);
        Assert.DoesNotContain("[UI_CurtainCall]", shows[3]);
    }

    [Fact]
    public void HouseDeathWithoutTheUnlockOrAfterGivingUpEndsTheRound()
    {
        using var game = new Game();
        // Splitting at the restart click leaves round one in parts[0], which must show no ad
        // dialog when the house dies. In parts[1], giving up in round two ends on the lose screen.
        var parts = game.Run([.. LoseThenDieAgain, "click UI_ADRequest/Panel/button_GiveUp", "wait 3", "show"])
            .Split("click UI_Lose/btn_ReStart");
        Assert.DoesNotContain("[UI_ADRequest]", parts[0]);
        Assert.Contains("[UI_Lose]", Shows(parts[1])[1]);
    }

    [Fact]
    public void MountainAdIsOfferedOnlyWhileTwoOrFewerMinutesRemain()
    {
        using var game = new Game();
        string[] buy = ["click UI_PlayerInfo/AddSpeedMountain/Button_Press", "click UI_ADRequest/Panel/button_Accept"];
        // After three accepted speed-ups, a fourth press opens no dialog, and 65 seconds later the
        // progress text still reads between 60% and 69%.
        var shows = Shows(Endless(game, 45, [.. buy, .. buy, .. buy, "click UI_PlayerInfo/AddSpeedMountain/Button_Press",
            "show", "wait 65", "show"]));
        Assert.DoesNotContain("[UI_ADRequest]", shows[1]);
        Assert.Matches("AddSpeedMountain/CoolProcessText: \"6[0-9]%\"", shows[2]);
    }

    [Fact]
    public void AnUnlockedAngerStartsTheNextBattleCoolingAndItsAdEndsTheCooldown()
    {
        using var game = new Game();
        // The first endless battle, run to 90 seconds and quit, unlocks anger. The next start
        // resumes it with btn_Continue and the anger bar begins near 0. The unpressable button
        // opens the anger ad page, and after accepting, a press drains the activation bar from
        // 0.9x.
        Endless(game, 90, "quit");
        var shows = Shows(game.Run("wait 3", "click UI_LevelUp/btn_ChangeModel", "wait 1", "click UI_LevelUp/btn_Continue",
            "wait 3", "show", "click UI_PlayerInfo/Anger/Button_Unpressible", "show",
            "click UI_ADRequest/Panel/button_Accept", "wait 1", "click UI_PlayerInfo/Anger/Button_Press", "wait 1", "show"));
        Assert.Matches(@"Anger/Image_Bar: fill 0\.0\d", shows[1]);
        Assert.Contains("Page_PlayerAngery", shows[2]);
        Assert.Matches(@"Anger/image_ActivationBar: fill 0\.9\d", shows[3]);
    }

    [Fact]
    public void LeavingAnEndlessBattleFromSettingsKeepsItsProgress()
    {
        using var game = new Game();
        // Leaving an endless battle through settings shows the variant of the warning that
        // mentions kept progress, and after quitting the saved EndlessWaveIndex is above zero.
        var output = Endless(game, 60, "click UI_InGame/Setting", "click UI_Setup/Panel/Button_BackToLobby", "show",
            "click UI_Setup/WarnWindows/WarnExit", "wait 3", "quit");
        Assert.Contains("但会保存关卡进度", Shows(output)[1]);
        Assert.True(int.Parse(game.Saved("PlayerInfo", "EndlessWaveIndex")) > 0);
    }
}
