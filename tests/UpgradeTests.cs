/*
 * Covers the upgrade screen and in-battle upgrades: crystal and gold purchases, unlock timers,
 * number formats under another culture, tips and guides, endless mode and the hidden CMD panel.
 * Tests begin either from a fresh Game, which goes from the lobby into a battle, or from
 * SecondStart, after which each Run opens the upgrade screen. SetSaved edits a PlayerInfo value
 * between runs to set up states such as huge crystal counts or a late endless wave. Shared scripts
 * chain a win into the upgrade screen, six quick taps for the CMD panel, and an exit from battle
 * through settings.
 */
using static Program.Tests.Game;

namespace Program.Tests;

/// <summary>Issue 6: the upgrade screen, skill upgrades, unlocks, tips, guides, endless mode, the CMD panel.</summary>
public class UpgradeTests
{
    // Level 1 won from a fresh folder (cheat P and ten gold upgrades), then back to the lobby and on to the upgrade screen.
    static readonly string[] WinThenUpgradeScreen = [.. Win, "click UI_Win/btn_ReturnMenu", "wait 3", "click UI_Login/btn_Start", "wait 3"];

    /// <summary>
    /// Six taps on one spot in quick succession open the CMD panel; a later test shows that a
    /// one-second gap among them breaks the count.
    /// </summary>
    static readonly string[] SixTaps = Enumerable.Repeat("tap 10 10", 6).ToArray();

    /// <summary>
    /// Settings, back to the lobby, confirm the warning, then three seconds for the curtain, which
    /// ends on the upgrade screen.
    /// </summary>
    static readonly string[] LeaveBattle = { "click UI_InGame/Setting", "click Button_BackToLobby", "click WarnExit", "wait 3" };

    /// <summary>
    /// Runs only a short first launch so that every later Run on the returned Game is a repeat
    /// launch; the caller owns the Game and disposes it.
    /// </summary>
    static Game SecondStart()
    {
        var game = new Game();
        game.Run("frames 10");
        return game;
    }

    [Fact]
    public void SecondStartOpensTheUpgradeScreenWhoseStartButtonEntersTheBattle()
    {
        using var game = SecondStart();
        // The attack tab is selected by default, and Start enters the battle at day 1, wave 1.
        var shows = Shows(game.Run("wait 2", "show", "click UI_LevelUp/btn_Start", "wait 2", "show"));
        Assert.Contains("[UI_LevelUp]", shows[1]);
        Assert.Contains("UI_SkillPanel/Tabs/ToggleAtk: on", shows[1]);
        Assert.Contains("StartGame", shows[1]);
        Assert.DoesNotContain("[UI_LevelUp]", shows[2]);
        Assert.Contains("waveDay: \"第1天：第1波\"", shows[2]);
    }

    [Fact]
    public void CrystalsBuyAPermanentLevelOnTheUpgradeScreen()
    {
        using var game = SecondStart();
        // Worked numbers: key P gives 9000000 crystals and one Upgrade costs 10, leaving 8999990.
        // That prints as 8.9M, cut rather than rounded to 9.0M. Damage goes from 6 to 8 and the
        // next price is 25.
        var shows = Shows(game.Run("wait 2", "key P", Upgrade, "wait 1", "show"));
        Assert.Contains("Crystal/crystalsText: \"8.9M\"", shows[1]);
        Assert.Contains("Skill0/CanUpdate/nowValueText: \"8\"", shows[1]);
        Assert.Contains("Skill0/CanUpdate/UpgradeButton/moneyText: \"25\"", shows[1]);
        Assert.Equal("8999990", game.Saved("PlayerInfo", "crystalsNormalModel"));
    }

    [Fact]
    public void CrystalCountsShowInMillionsUpToABillion()
    {
        using var game = SecondStart();
        // 150000000 prints as 150M and 1500000000 as 1.5B, so M covers amounts below a billion.
        game.SetSaved("crystalsNormalModel", "150000000");
        string millions = game.Run("wait 2", "show");
        game.SetSaved("crystalsNormalModel", "1500000000");
        string billions = game.Run("wait 2", "show");
        Assert.Contains("Crystal/crystalsText: \"150M\"", millions);
        Assert.Contains("Crystal/crystalsText: \"1.5B\"", billions);
    }

    [Fact]
    public void GoldBuysATemporaryLevelInBattleThatLeavingDrops()
    {
        using var game = new Game();
        // A fresh Game is in battle after six seconds. Two gold upgrades take damage from 6 to 11
        // and leave 8.9M gold. After leaving the battle the upgrade screen shows damage back at 6.
        var shows = Shows(game.Run(new[] { "wait 6", "key P", Upgrade, Upgrade, "wait 1", "show" }
            .Concat(LeaveBattle).Append("show").ToArray()));
        Assert.Contains("Gold/Text: \"8.9M\"", shows[1]);
        Assert.Contains("Skill0/CanUpdate/nowValueText: \"11\"", shows[1]);
        // Gold prices 20, 30, then 40 (each rounded up to tens).
        Assert.Contains("Skill0/CanUpdate/UpgradeButton/moneyText: \"40\"", shows[1]);
        Assert.Contains("[UI_LevelUp]", shows[2]);
        Assert.Contains("Skill0/CanUpdate/nowValueText: \"6\"", shows[2]);
    }

    [Fact]
    public void AnUnlockTimerAndALevelBoughtOnTheUpgradeScreenOutlastARestart()
    {
        using var game = SecondStart();
        // The crystal level and the Health unlock started here are checked in the next Run, a
        // fresh launch.
        game.Run("wait 2", "key P", Upgrade, "click UI_SkillPanel/Tabs/ToggleSpecial", "click UnlockLeft/CanUnlocked/btn_Unlock", "wait 1");
        var shows = Shows(game.Run("wait 2", "show", "click UI_SkillPanel/Tabs/ToggleSpecial", "show"));
        Assert.Contains("Skill0/CanUpdate/nowValueText: \"8\"", shows[1]);
        Assert.Contains("UnlockLeft/Unlocking/text_UnlockName: \"Health\"", shows[2]);
    }

    [Fact]
    public void SavesAndTablesReadTheSameAfterTheDevicesLanguageChanges()
    {
        // The saves are written under an English culture and read under German, where the 1.2
        // multiplier prints with a comma; the screen must still load the skill's name and value.
        using var game = new Game { Culture = "en_US.UTF-8" };
        game.Run("frames 10");
        game.Culture = "de_DE.UTF-8";
        var shows = Shows(game.Run("wait 2", "key T", "wait 1", "click UI_SkillPanel/Tabs/ToggleEconomics", "show"));
        Assert.Contains("[UI_LevelUp]", shows[1]);
        Assert.Contains("Skill2/CannotUpdate/nowSkillName: \"Gold Multi\"", shows[1]);
        Assert.Contains("Skill2/CannotUpdate/nowValueText: \"1,2\"", shows[1]);
    }

    [Fact]
    public void UnlockPaysCrystalsRunsATimerThatSpeedUpsFinishThenOffersTheNextSkill()
    {
        using var game = SecondStart();
        // The Health unlock starts a timer that the two speed-up clicks finish. Critical is then
        // offered, and Health joins the toughness tab at 22, rising to 26 after one Upgrade.
        var shows = Shows(game.Run("wait 2", "key P", "click UI_SkillPanel/Tabs/ToggleSpecial",
            "click UnlockLeft/CanUnlocked/btn_Unlock", "wait 1", "show",
            "click UnlockLeft/Unlocking/AddSpeed", "wait 1", "click UnlockLeft/Unlocking/AddSpeed", "wait 1", "show",
            "click UI_SkillPanel/Tabs/ToggleToughness", "show", Upgrade, "show"));
        Assert.Contains("UnlockLeft/Unlocking/text_UnlockName: \"Health\"", shows[1]);
        Assert.Contains("AddSpeed/AddSpeedTimeTip: \"加速5秒\"", shows[1]);
        Assert.Equal("8999970", game.Saved("PlayerInfo", "crystalsNormalModel")); // 20 for the unlock, 10 for the level
        Assert.Contains("UnlockLeft/CanUnlocked/text_UnlockName: \"Critical\"", shows[2]);
        Assert.Contains("Skill0/CanUpdate/nowSkillName: \"Health\"", shows[3]);
        Assert.Contains("Skill0/CanUpdate/nowValueText: \"22\"", shows[3]);
        Assert.Contains("Skill0/CanUpdate/nowValueText: \"26\"", shows[4]);
    }

    [Fact]
    public void SelectingOrHoldingASkillShowsItsDescription()
    {
        using var game = SecondStart();
        // A 0.3-second hold shows no tip while a 0.6-second hold does; clicking an unlock card
        // that cannot be bought shows its tip too.
        var shows = Shows(game.Run("wait 2", "hold Skill0/CannotUpdate/SelectButton 0.3", "show",
            "hold Skill0/CannotUpdate/SelectButton 0.6", "show",
            "click UI_SkillPanel/Tabs/ToggleSpecial", "click UnlockRight/CannotUnlocked/btn_Unlock", "show"));
        Assert.DoesNotContain("UI_TipsNote", shows[1]);
        Assert.Contains("UI_TipsNote/Text: \"Bullet damage up\"", shows[2]);
        Assert.Contains("UI_TipsNote/Text: \"Gold per wave\"", shows[3]);
    }

    [Fact]
    public void GuidesOpenOnceEachAndTheirCompletionIsSaved()
    {
        using var game = new Game();
        // The gold guide opens only once key P has supplied gold, closes after the first upgrade,
        // and saves IsCompleteGoldGuide.
        var battle = Shows(game.Run("wait 6", "show", "key P", "wait 1", "show", Upgrade, "wait 1", "show"));
        Assert.DoesNotContain("[UITips_GoldLevelUp]", battle[1]);
        Assert.Contains("[UITips_GoldLevelUp]", battle[2]);
        Assert.DoesNotContain("[UITips_GoldLevelUp]", battle[3]);
        Assert.Equal("True", game.Saved("PlayerInfo", "IsCompleteGoldGuide"));

        // This Run is a new launch on the upgrade screen. The crystal guide shows on the special
        // tab, but not again after an upgrade. The unlock guide shows until an unlock is started,
        // and both completions are saved.
        var screen = Shows(game.Run("wait 2", "show", "key P", "click UI_SkillPanel/Tabs/ToggleSpecial", "wait 1", "show",
            "click UI_SkillPanel/Tabs/ToggleAtk", Upgrade, "click UI_SkillPanel/Tabs/ToggleSpecial", "wait 1", "show",
            "click UnlockLeft/CanUnlocked/btn_Unlock", "wait 1", "show"));
        Assert.Contains("[UITips_CrystalLevelUP]", screen[1]);
        Assert.DoesNotContain("[UITips_", screen[2]);
        Assert.Contains("[UITips_CrystalUnlock]", screen[3]);
        Assert.DoesNotContain("[UITips_CrystalLevelUP]", screen[3]);
        Assert.DoesNotContain("[UITips_", screen[4]);
        Assert.Equal("True", game.Saved("PlayerInfo", "IsCompleteCrystalGuide"));
        Assert.Equal("True", game.Saved("PlayerInfo", "IsCompleteCrystalUnlockGuide"));
    }

    [Fact]
    public void EndlessAfterAWinPlaysGeneratedWavesThenContinuesOrRestarts()
    {
        using var game = new Game();
        // After 110 seconds of endless play the battle is on wave 6 and the screen's Start button
        // is inactive. Continue resumes at wave 6, and Restart goes back to wave 1 and saves
        // EndlessWaveIndex as 0.
        var shows = Shows(game.Run(WinThenUpgradeScreen
            .Concat(new[] { "click UI_LevelUp/btn_ChangeModel", "wait 2", "click UI_LevelUp/btn_Start", "wait 110", "show" })
            .Concat(LeaveBattle)
            .Concat(new[] { "click UI_LevelUp/btn_Start", "click UI_LevelUp/btn_Continue", "wait 3", "show" })
            .Concat(LeaveBattle)
            .Concat(new[] { "click UI_LevelUp/btn_Restart", "wait 3", "show", "quit" }).ToArray()));
        Assert.Contains("StartEndlessGame", shows[0]);
        Assert.Contains("waveDay: \"第1天：第6波\"", shows[1]);
        Assert.Contains("click: UI_LevelUp/btn_Start is inactive", shows[1]);
        Assert.Contains("waveDay: \"第1天：第6波\"", shows[2]);
        Assert.Contains("waveDay: \"第1天：第1波\"", shows[3]);
        Assert.Equal("0", game.Saved("PlayerInfo", "EndlessWaveIndex"));
    }

    [Fact]
    public void AnEndlessBossWaveBringsMonstersBesideTheBoss()
    {
        using var game = SecondStart();
        // A saved win and an endless wave index of 59 are set directly; continuing plays that
        // wave, which brings zombies together with the boss.
        game.SetSaved("IsWinGame", "True");
        game.SetSaved("EndlessWaveIndex", "59");
        var shows = Shows(game.Run("wait 2", "click UI_LevelUp/btn_ChangeModel", "wait 2", "click UI_LevelUp/btn_Continue", "wait 10", "show"));
        Assert.Contains("Beast/Name: \"Boss Queen\"", shows[1]);
        Assert.Contains("Beast/Name: \"Zombie\"", shows[1]);
    }

    [Fact]
    public void SixQuickClicksOpenTheCmdPanelWhichSetsASkillsLevel()
    {
        using var game = SecondStart();
        // The panel opens with empty inputs. Index 6 at level 5 logs 6---5 and sets Health, shown
        // on the toughness tab, to 50.
        var shows = Shows(game.Run(new[] { "wait 2" }.Concat(SixTaps).Concat(new[] { "show",
            "type InputFieldIndex 6", "type InputFieldLevel 5", "click CMD/Panel/Ok",
            "click UI_SkillPanel/Tabs/ToggleToughness", "show" }).ToArray()));
        Assert.Contains("[Panel]", shows[1]);
        Assert.Contains("InputFieldIndex: input \"\"", shows[1]);
        Assert.Contains("6---5", shows[1]);
        Assert.Contains("Skill0/CannotUpdate/nowSkillName: \"Health\"", shows[2]);
        Assert.Contains("Skill0/CannotUpdate/nowValueText: \"50\"", shows[2]);
    }

    [Fact]
    public void CmdPanelNeedsSixClicksCloseTogetherAndItsLevelStopsAtTheMax()
    {
        using var game = SecondStart();
        // Five taps, a one-second gap and one more tap leave the panel shut, and the six quick
        // taps after them open it. Level 99 for index 1 stops at the top, so Damage shows its Max
        // card at 440 and no CannotUpdate card.
        var shows = Shows(game.Run(Enumerable.Repeat("tap 10 10", 5).Concat(new[] { "wait 1", "tap 10 10", "show" })
            .Concat(SixTaps).Concat(new[] { "type InputFieldIndex 1", "type InputFieldLevel 99", "click CMD/Panel/Ok",
                "click UI_SkillPanel/Tabs/ToggleToughness", "click UI_SkillPanel/Tabs/ToggleAtk", "show" })
            .ToArray()));
        Assert.DoesNotContain("[Panel]", shows[1]);
        Assert.Contains("Skill0/Max/nowSkillName: \"Damage\"", shows[2]);
        Assert.Contains("Skill0/Max/nowSkillValue: \"440\"", shows[2]);
        Assert.DoesNotContain("Skill0/CannotUpdate", shows[2]);
    }

    [Fact]
    public void TheGoldGuideOpensForAttackRowsOnly()
    {
        using var game = new Game();
        // Index 6 at level 1 makes Health upgradable in battle. After key P the gold guide stays
        // hidden on the toughness tab and opens only on the attack tab.
        var shows = Shows(game.Run(new[] { "wait 6" }.Concat(SixTaps).Concat(new[] {
            "type InputFieldIndex 6", "type InputFieldLevel 1", "click CMD/Panel/Ok",
            "click UI_SkillPanel/Tabs/ToggleToughness", "key P", "wait 1", "show",
            "click UI_SkillPanel/Tabs/ToggleAtk", "wait 1", "show" }).ToArray()));
        Assert.Contains("Skill0/CanUpdate/nowSkillName: \"Health\"", shows[1]);
        Assert.DoesNotContain("[UITips_GoldLevelUp]", shows[1]);
        Assert.Contains("Skill0/CanUpdate/nowSkillName: \"Damage\"", shows[2]);
        Assert.Contains("[UITips_GoldLevelUp]", shows[2]);
    }

    [Fact]
    public void WithoutCrystalsTheCardsOnlyShowTips()
    {
        using var game = SecondStart();
        // With no crystals, the upgrade and unlock buttons only show tips: damage stays at 6, the
        // locked Health card shows a 10-second timer, and the saved crystals remain 0.
        var shows = Shows(game.Run("wait 2", "click Skill0/CannotUpdate/UpgradeButton", "wait 1", "show",
            "click UI_SkillPanel/Tabs/ToggleSpecial", "click UnlockLeft/CannotUnlocked/btn_Unlock", "wait 1", "show"));
        Assert.Contains("UI_TipsNote/Text: \"Bullet damage up\"", shows[1]);
        Assert.Contains("Skill0/CannotUpdate/nowValueText: \"6\"", shows[1]);
        Assert.Contains("UI_TipsNote/Text: \"House max health\"", shows[2]);
        Assert.Contains("UnlockLeft/CannotUnlocked/text_UnlockTime: \"00:10\"", shows[2]);
        Assert.Equal("0", game.Saved("PlayerInfo", "crystalsNormalModel"));
    }
}
