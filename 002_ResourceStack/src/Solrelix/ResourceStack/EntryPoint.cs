/*
 * On load, stores itself in a static field, applies every Harmony patch in this assembly under the
 * plugin GUID, then logs a message.
 */
using BepInEx.Unity.IL2CPP;
using BepInEx;
using HarmonyLib;
using LevelGeneration;
using SNetwork;
using static Solrelix.ResourceStack.PluginInfo;

namespace Solrelix.ResourceStack;

internal class EntryPoint : BasePlugin
{
    public static EntryPoint Instance;
    private Harmony m_Harmony;

    public override void Load()
    {
        Instance = this;
        m_Harmony = new Harmony(GUID);
        m_Harmony.PatchAll();
        Log.LogMessage("OK");
    }
}
