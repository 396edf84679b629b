using System.Diagnostics;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Program.Tests;

/// <summary>Runs the game as its start does, in its own process and folder, with a command script.</summary>
public sealed class Game : IDisposable
{
    public string Folder { get; } = Directory.CreateTempSubdirectory("game-").FullName;

    static string ProgramDll => Path.GetFullPath(Path.Combine(AppContext.BaseDirectory.Replace(
        Path.DirectorySeparatorChar + "tests" + Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar,
        Path.DirectorySeparatorChar + "src" + Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar), "Program.dll"));

    /// <summary>The language and region the next starts run in (LC_ALL), or null for this machine's.</summary>
    public string Culture;

    /// <summary>Runs one start with the commands; returns what it printed.</summary>
    public string Run(params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet", ProgramDll)
        {
            WorkingDirectory = Folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        if (Culture != null)
        {
            info.Environment["LC_ALL"] = Culture;
        }
        using var process = Process.Start(info)!;
        var error = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEndAsync();
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        if (!process.WaitForExit(120_000))
        {
            process.Kill(true);
            throw new TimeoutException("the game did not end");
        }
        return output.Result + error.Result;
    }

    /// <summary>Buys a level of the skill panel's first row (damage).</summary>
    public const string Upgrade = "click UI_SkillPanel/SkillScrollView/Skill0/CanUpdate/UpgradeButton";

    /// <summary>Level 1 from a fresh folder with the cheat's gold spent on ten damage upgrades: UI_Win at ~68 s.</summary>
    public static readonly string[] Win = ["wait 6", "key P", .. Enumerable.Repeat(Upgrade, 10), "wait 74"];

    /// <summary>The output split at each "> show": index 1 is the first show.</summary>
    public static string[] Shows(string output) => output.Split("> show");

    public string Prefs => File.ReadAllText(Path.Combine(Folder, "PlayerPrefs.json"));

    /// <summary>A field of a saved object, as SaveDataManager writes it: PlayerPrefs key, then the object's JSON.</summary>
    public string Saved(string key, string field) => Saved(Prefs, key, field);

    /// <summary>The same, read from the text of a PlayerPrefs file.</summary>
    public static string Saved(string prefsText, string key, string field)
    {
        using var prefs = JsonDocument.Parse(prefsText);
        using var outer = JsonDocument.Parse(prefs.RootElement.GetProperty("strings").GetProperty(key).GetString()!);
        using var inner = JsonDocument.Parse(outer.RootElement.GetProperty(key == "UnlockSkill" ? "SkillManager" : key).GetString()!);
        return inner.RootElement.GetProperty(field).ToString();
    }

    /// <summary>Changes one field of the saved PlayerInfo between two starts.</summary>
    public void SetSaved(string field, string value)
    {
        string path = Path.Combine(Folder, "PlayerPrefs.json");
        var prefs = JsonNode.Parse(File.ReadAllText(path));
        var outer = JsonNode.Parse(prefs["strings"]["PlayerInfo"].GetValue<string>());
        var inner = JsonNode.Parse(outer["PlayerInfo"].GetValue<string>());
        inner[field] = field == "DailyCrystalGetCount" ? JsonValue.Create(int.Parse(value)) : JsonValue.Create(value);
        outer["PlayerInfo"] = inner.ToJsonString();
        prefs["strings"]["PlayerInfo"] = outer.ToJsonString();
        File.WriteAllText(path, prefs.ToJsonString());
    }

    public void Dispose() => Directory.Delete(Folder, true);
}
