/*
 * BepInEx plugin entry point: when Unity calls Awake, it logs the load and applies the Harmony
 * patches declared in this assembly, such as TerminalPatch, under the plugin GUID.
 */
using BepInEx;
using HarmonyLib;
using Newtonsoft.Json;
using System;

namespace ThaiCompany
{
    [BepInPlugin(MyGUID, PluginName, VersionString)]

    public class ThaiCompanyPlugin : BaseUnityPlugin
    {
        private const string MyGUID = "com.lanmefen.thaicompany";
        private const string PluginName = "ThaiCompany";
        private const string VersionString = "1.0.0";
        private static readonly Harmony harmony = new Harmony(MyGUID);

        private void Awake()
        {
            Logger.LogDebug($"Plugin {MyGUID} ({PluginName}) v{VersionString} is loaded.");
            this.PatchHarmony();
        }

        void PatchHarmony()
        {
            try
            {
                harmony.PatchAll();
            }
            catch (Exception ex)
            {
                // Only the message is logged and the exception is not rethrown, so the plugin
                // still finishes loading when patching fails.
                Logger.LogError($"Error applying Harmony patches: {ex.Message}");
            }
        }
    }
}
