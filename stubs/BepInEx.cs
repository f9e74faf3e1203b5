// Stand-in for the BepInEx mod loader: only the members the plug-in calls. Logging goes to the console.
using System;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version) { }
    }

    public class BaseUnityPlugin
    {
        protected Logging.ManualLogSource Logger { get; } = new Logging.ManualLogSource();
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public void LogDebug(object data) => Console.WriteLine($"[Debug] {data}");
        public void LogError(object data) => Console.WriteLine($"[Error] {data}");
    }
}
