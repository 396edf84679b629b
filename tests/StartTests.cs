/*
 * Checks the launch path: the loading bar, the lobby, the launch counter in the saves, lobby
 * settings, the lobby's own battle start and the cheat keys. Each Run call starts the program over
 * the same Game's saves, so a second Run in one test is a second launch.
 */
namespace Program.Tests;

/// <summary>Issue 3: start and load, saves, the lobby and settings, the cheat keys.</summary>
public class StartTests
{
    [Fact]
    public void StartLoadsWithTheBarRisingThenOpensTheLobby()
    {
        using var game = new Game();
        // Two frames in, the bar shows 25%. After ten more frames the last show must list the
        // lobby without the loading screen.
        string output = game.Run("frames 2", "show", "frames 10", "show");
        Assert.Contains("Process: \"25%...\"", output);
        Assert.Contains("Loading完毕", output);
        string lobby = output.Substring(output.LastIndexOf("> show"));
        Assert.Contains("[UI_Login]", lobby);
        Assert.DoesNotContain("[UI_Loading]", lobby);
    }

    [Fact]
    public void SecondStartReadsTheSavesAndTakesTheUpgradeScreenPath()
    {
        using var game = new Game();
        // LoginTimes counts launches. The second launch goes through State_LobbyToLevelUp to the
        // upgrade screen even though nothing has been won.
        game.Run("frames 10");
        Assert.Equal("1", game.Saved("PlayerInfo", "LoginTimes"));
        string output = game.Run("frames 10", "show");
        Assert.Equal("2", game.Saved("PlayerInfo", "LoginTimes"));
        Assert.Contains("State_LobbyToLevelUp", output);
        Assert.Contains("[UI_LevelUp]", output);
    }

    [Fact]
    public void LobbySettingsOpenFlipAndCloseThenStartLeadsToBattle()
    {
        using var game = new Game();
        string output = game.Run("wait 1", "click UI_Login/btnSetting", "click Toggle_Sound", "show",
            "click Button_Close_OnLobby", "show", "click UI_Login/btn_Start", "wait 1");
        var shows = output.Split("> show");
        Assert.Contains("Panel/Toggle_Sound: off", shows[1]);
        Assert.Contains("Panel/Toggle_Music: on", shows[1]);
        Assert.DoesNotContain("[UI_Setup]", shows[2]);
        Assert.Contains("Umeng.Analytics.Event(GameOver, GameOverType=GamePlayToLevelUp", output);
        Assert.Contains("State_LobbyToInGame", shows[2]);
    }

    [Fact]
    public void LobbyStartsTheBattleByItselfBeforeTheFirstWin()
    {
        using var game = new Game();
        // Before any win the lobby is still up at two seconds and starts the battle by itself
        // within the next five.
        var output = game.Run("wait 2", "show", "wait 5").Split("> wait 5");
        Assert.Contains("[UI_Login]", output[0]);
        Assert.DoesNotContain("State_LobbyToInGame", output[0]);
        Assert.Contains("State_LobbyToInGame", output[1]);
    }

    [Fact]
    public void CheatKeysAddCurrencyAndClearTheSaves()
    {
        using var game = new Game();
        game.Run("wait 1", "key P");
        Assert.Equal("9000000", game.Saved("PlayerInfo", "crystalsNormalModel"));
        // After Delete and quit, the stored prefs text no longer holds the cheat amount of
        // 9000000.
        game.Run("wait 1", "key Delete", "quit");
        Assert.DoesNotContain("9000000", game.Prefs);
    }
}
