/*
 * Checks that, once the plug-in has started, showing a node on the terminal turns English lines
 * into Thai from ThaiCompanyMapping.json. The static constructor runs Awake before any test. Th
 * reads the "th" part of the mapping. Show sends raw text through LoadNewNode and returns what the
 * terminal shows. Expected text is built from Th lookups, so the tests follow whatever the mapping
 * file holds.
 */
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

    /// <summary>
    /// Section name, then English line, then Thai line. A missing file or "th" key makes the first
    /// use of the class fail.
    /// </summary>
    static readonly Dictionary<string, Dictionary<string, string>> Th = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, Dictionary<string, string>>>>(
        File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ThaiCompanyMapping.json")))["th"];

    static string Show(string raw)
    {
        // A new Terminal each call, so no shown text is left over from an earlier call.
        var terminal = new Terminal();
        terminal.LoadNewNode(new TerminalNode { displayText = raw });
        return terminal.currentText;
    }

    [Fact]
    public void LoadedPluginTranslatesTheWelcomeScreen()
    {
        Assert.Equal($"Happy [currentDay].\n{Th["welcome"]["Courtesy of the Company"]}", Show("Happy [currentDay].\nCourtesy of the Company"));
    }

    /// <summary>
    /// Each row pairs a token with its section and adds a line from another section; only the
    /// section's own line may change.
    /// </summary>
    [Theory]
    [InlineData("[currentDay]", "welcome", "Courtesy of the Company", "To see the list of wildlife on record.")]
    [InlineData("[numberOfItemsOnRoute]", "menu", "To see the list of wildlife on record.", "Welcome to the exomoons catalogue.")]
    [InlineData("[planetTime]", "moonCommands", "Welcome to the exomoons catalogue.", "Welcome to the Company store.")]
    [InlineData("[unlockablesSelectionList]", "storeCommands", "Welcome to the Company store.", "These are the items in storage:")]
    [InlineData("[currentScannedEnemiesList]", "bestiaryCommands", "To access a creature file, type \"INFO\" after its name.", "SIGURD'S LOG ENTRIES")]
    [InlineData("[storedUnlockablesList]", "storageCommands", "These are the items in storage:", "There was no action supplied with the word.")]
    [InlineData("[currentUnlockedLogsList]", "sigurdCommands", "SIGURD'S LOG ENTRIES", "Courtesy of the Company")]
    public void EachScreenTokenPicksOnlyItsOwnSection(string token, string section, string line, string otherLine)
    {
        Assert.Equal($"{token}\n{Th[section][line]}\n{otherLine}", Show($"{token}\n{line}\n{otherLine}"));
    }

    [Fact]
    public void ScreenWithNoTokenGetsGenericSectionsAndMessageTemplates()
    {
        string scan = "To scan for the number of items left on the current planet.";
        string noAction = "There was no action supplied with the word.";
        // Route costs are translated as a template: "41-Experimentation is $60." keeps 41 and $60,
        // takes the moon name from moonCommands and drops the full stop.
        Assert.Equal($"{Th["otherCommands"][scan]}\n{Th["misc"][noAction]}\nค่าเดินทางไป 41-{Th["moonCommands"]["Experimentation"]} คือ $60\nค่าเดินทางไป 220-{Th["moonCommands"]["Assurance"]} คือ $0",
            Show($"{scan}\n{noAction}\nThe cost to route to 41-Experimentation is $60.\nThe cost to route to 220-Assurance is $0."));
    }

    [Fact]
    public void ItemInfoGetsStoreDetails()
    {
        Assert.Equal(Th["storeDetails"]["A portable light source."], Show("A portable light source."));
    }

    [Fact]
    public void DetailPassesRunOnLongTextOnlyAndStopAtTheFirstChange()
    {
        string pad = new string('.', 169);
        // 180 characters is still too short for the detail passes, so nothing changes.
        Assert.Equal("CONDITIONS:" + pad, Show("CONDITIONS:" + pad));
        Assert.Equal(pad + pad, Show(pad + pad));
        // The moon pass has changed the text, so the bestiary line after it stays English.
        Assert.Equal($"{Th["moonDetails"]["CONDITIONS:"]}\nScientific name:\n{pad}", Show($"CONDITIONS:\nScientific name:\n{pad}"));
        Assert.Equal($"{Th["bestiaryDetails"]["Scientific name:"]}\nSigurd's log,\n{pad}", Show($"Scientific name:\nSigurd's log,\n{pad}"));
        Assert.Equal($"{Th["sigurdDetails"]["Sigurd's log,"]}\n{pad}", Show($"Sigurd's log,\n{pad}"));
    }
}
