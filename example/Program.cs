// Does the mod loader's part: creates the plug-in, calls its Awake as the loader does, then loads
// each file named on the command line into the stand-in Terminal as a node and prints what it shows.
using System;
using System.IO;
using System.Reflection;
using ThaiCompany;

var plugin = new ThaiCompanyPlugin();
typeof(ThaiCompanyPlugin).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, null);
foreach (string file in args)
{
    var terminal = new Terminal();
    terminal.LoadNewNode(new TerminalNode { displayText = File.ReadAllText(file) });
    Console.WriteLine(terminal.currentText);
}
