// BepInEx's part, as the host runs it: finds every [BepInPlugin] class in the plug-in DLLs,
// keeps one per GUID (the highest version), creates it and calls Load().
using System;
using System.Linq;
using System.Reflection;
using BepInEx;
using BepInEx.Unity.IL2CPP;

public static class Loader
{
    public static readonly string[] PluginDlls = { "SelfRevive", "ResourceStack", "DamageAnalyzer" };

    public static void LoadPlugins(string configPath)
    {
        Paths.ConfigPath = configPath;
        var plugins = PluginDlls.SelectMany(name => Assembly.Load(name).GetTypes())
            .Select(type => (type, info: type.GetCustomAttribute<BepInPlugin>()))
            .Where(p => p.info != null && typeof(BasePlugin).IsAssignableFrom(p.type))
            .GroupBy(p => p.info.GUID)
            .Select(g => g.OrderByDescending(p => p.info.Version).First());
        foreach (var (type, info) in plugins)
        {
            Console.WriteLine($"Loading [{info.Name} {info.Version}]");
            ((BasePlugin)Activator.CreateInstance(type, true)).Load();
        }
    }
}
