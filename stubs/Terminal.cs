// Stand-in for the game's terminal: TextPostProcess returns the text as given (the game's own
// token substitution is not rebuilt), and LoadNewNode shows a node through it as the game does.
using System.Runtime.CompilerServices;

public class TerminalNode
{
    public string displayText;
}

public class Terminal
{
    public string currentText;

    public void LoadNewNode(TerminalNode node)
    {
        currentText = TextPostProcess(node.displayText, node);
    }

    // Not inlined, so that the plug-in's Harmony patch on it is always reached.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private string TextPostProcess(string modifiedDisplayText, TerminalNode node)
    {
        return modifiedDisplayText;
    }
}
