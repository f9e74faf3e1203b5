using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using ThaiCompany;
using Xunit;

public class TerminalTests
{
    // Awake runs once per test run, as the loader does: PatchAll twice applies the postfix twice.
    static TerminalTests()
    {
        typeof(ThaiCompanyPlugin).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new ThaiCompanyPlugin(), null);
    }

    static readonly Dictionary<string, Dictionary<string, string>> Th = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, Dictionary<string, string>>>>(
        File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ThaiCompanyMapping.json")))["th"];

    static string Show(string raw)
    {
        var terminal = new Terminal();
        terminal.LoadNewNode(new TerminalNode { displayText = raw });
        return terminal.currentText;
    }

    [Fact]
    public void LoadedPluginTranslatesTheWelcomeScreen()
    {
        Assert.Equal($"Happy [currentDay].\n{Th["welcome"]["Courtesy of the Company"]}", Show("Happy [currentDay].\nCourtesy of the Company"));
    }
}
