/*
 * Routes the text produced by Terminal.TextPostProcess through the Thai translator and returns the
 * translated string instead.
 */
using HarmonyLib;
using ThaiCompanyTranslator;

namespace ThaiCompany.Patches
{
    [HarmonyPatch(typeof(Terminal), "TextPostProcess")]
    class TerminalPatch
    {
        static string Postfix(string modifiedDisplayText, TerminalNode node)
        {
            // A new translator is built on each call, so both JSON mapping files are read and
            // parsed every time the terminal text is processed.
            return new ThaiCompanyTerminal().translate(ref modifiedDisplayText, ref node);
        }
    }
}
