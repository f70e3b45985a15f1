/*
 * Plugin entry point: it binds the self-revive key from a config file in the BepInEx config folder
 * and hands the key to the interaction handler. It then registers both MonoBehaviour types with
 * the IL2CPP runtime so they can be added as components, and applies every Harmony patch in the
 * assembly.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Unity.IL2CPP;
using HarmonyLib;
using Il2CppInterop.Runtime.Injection;
using System.IO;
using UnityEngine;
using SelfRevive.Handlers;

namespace SelfRevive
{
    [BepInPlugin(PluginInfo.GUID, PluginInfo.NAME, PluginInfo.VERSION)]
    public class EntryPoint : BasePlugin
    {
        public static ConfigFile configFile = new(Path.Combine(Paths.ConfigPath, PluginInfo.GUID + ".cfg"), true);

        public static ConfigEntry<KeyCode> keyCode { get; set; }

        public override void Load()
        {
            keyCode = configFile.Bind("General Settings", "keyCode", KeyCode.H, "Set the self-revive button");
            // The handler keeps its own copy of the key, so a config change made after Load does
            // not reach it.
            SelfReviveInteractionHandler.keyCode = keyCode.Value;
            ClassInjector.RegisterTypeInIl2Cpp<SelfReviveUpdater>();
            ClassInjector.RegisterTypeInIl2Cpp<SelfReviveInteractionHandler>();
            new Harmony("Beltavik.SelfRevive").PatchAll();

            Logs.Info("OK");
        }
    }
}
