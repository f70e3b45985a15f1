/*
 * Loads the plugin: binds each setting in a config file named after the plugin GUID, copies the
 * values into static fields of DamageDisplay, picks the language, registers the Timer and
 * DamageDisplay types with the IL2CPP runtime, and applies all Harmony patches in the assembly.
 * The order in Load matters. Settings are copied before any patch can fire. The types are
 * registered before a DamageDisplay is constructed. The static damageDisplay instance is the one
 * the damage patches call into.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Unity.IL2CPP;
using DamageAnalyzer.Lang;
using DamageAnalyzer.Utils;
using HarmonyLib;
using Il2CppInterop.Runtime.Injection;
using System.IO;
using UnityEngine;

namespace DamageAnalyzer.Entry
{
    [BepInPlugin(PluginInfo.GUID, PluginInfo.NAME, PluginInfo.VERSION)]
    public class EntryPoint : BasePlugin
    {
        public override void Load()
        {
            // Runs first so that DamageDisplay's static settings and language are set before the
            // patches applied below can report any hit.
            setPlugin();
            // Il2CppInterop needs a managed type registered before any instance of it is created,
            // so both calls come ahead of the construction below and of the AddComponent call made
            // when the game starts.
            ClassInjector.RegisterTypeInIl2Cpp<Timer>();
            ClassInjector.RegisterTypeInIl2Cpp<DamageDisplay>();
            damageDisplay = new();
            // PatchAll applies every [HarmonyPatch] class in this assembly, here the damage hooks
            // and the start-up hook that adds the DamageDisplay component; from this point hits
            // can reach damageDisplay.
            new Harmony("Beltavik.DamageAnalyzer").PatchAll();
            Logs.Info("OK");
        }

        /// <summary>
        /// A static constructor runs before Load, so configFile already exists when setPlugin
        /// binds entries. Passing true writes the file when it is created.
        /// </summary>
        static EntryPoint()
        {
            configFile = new ConfigFile(Path.Combine(Paths.ConfigPath, PluginInfo.GUID + ".cfg"), true);
        }

        /// <summary>
        /// Shared instance on which the damage patches call damagerInfoParser, setDamageInfo and
        /// restartTimer; it is assigned in Load before the patches are applied.
        /// </summary>
        public static DamageDisplay damageDisplay;

        public static ConfigFile configFile;

        public static ConfigEntry<string> language { get; set; }

        public static ConfigEntry<float> lastingTime { get; set; }

        public static ConfigEntry<int> barFontSize { get; set; }

        public static ConfigEntry<int> hintFontSize { get; set; }

        public static ConfigEntry<int> barLength { get; set; }

        public static ConfigEntry<int> labelWidthOffset { get; set; }

        public static ConfigEntry<int> labelHeightOffset { get; set; }

        public static ConfigEntry<int> labelWidth { get; set; }

        public static ConfigEntry<int> labelHeight { get; set; }

        public static ConfigEntry<bool> showHints { get; set; }

        public static ConfigEntry<string> barFillChar_Remaining { get; set; }

        public static ConfigEntry<string> barFillChar_Losted { get; set; }

        public static ConfigEntry<bool> showHPBar { get; set; }

        public static ConfigEntry<bool> showName { get; set; }

        public static ConfigEntry<bool> showPos { get; set; }

        public static ConfigEntry<bool> showDamage { get; set; }

        /// <summary>
        /// Bind returns the value already stored in the file under the same section and key, or the
        /// given default when there is none, so an edited file overrides these defaults.
        /// </summary>
        private void setPlugin()
        {
            language = configFile.Bind("Language Settings", "Language", "en-us", "Language. zh-cn or en-us.");
            barFontSize = configFile.Bind("Font Size Settings", "BarFontSize", 13, "Bar Font Size.");
            hintFontSize = configFile.Bind("Font Size Settings", "HintFontSize", 13, "Hint Font Size.");
            barLength = configFile.Bind("General Settings", "HPBarLength", 70, "HP Bar Length.");
            labelWidth = configFile.Bind("General Settings", "LabelWidth", 720, "Label Width.");
            labelHeight = configFile.Bind("General Settings", "LabelHeight", 120, "Label Height.");
            lastingTime = configFile.Bind("General Settings", "LastingTime", 2.25f, "How Long Bar will Lasting before Disapper. In Sec..");
            labelWidthOffset = configFile.Bind("General Settings", "LabelWidthOffset", 40, "Label Width Offset.");
            labelHeightOffset = configFile.Bind("General Settings", "LabelHeightOffset", 92, "Label Height Offset.");
            showHints = configFile.Bind("General Settings", "ShowHints", true, "Show Kill, Immortal and HP Reduce Hints.");
            showHPBar = configFile.Bind("HP Bar Settings", "ShowHPBar", true, "Show HP Bar.");
            barFillChar_Remaining = configFile.Bind("HP Bar Settings", "HPBarFillChar_Remaining", "#", "HP Bar Fill Character. (Remaining HP)");
            barFillChar_Losted = configFile.Bind("HP Bar Settings", "HPBarFillChar_Losted", "=", "HP Bar Fill Character. (Losted HP)");
            showName = configFile.Bind("Hit Info Settings", "ShowName", true, "Show Name.");
            showPos = configFile.Bind("Hit Info Settings", "ShowPos", true, "Show Hit Position.");
            showDamage = configFile.Bind("Hit Info Settings", "ShowDamage", false, "Show Damage Each Hit. (Disabled)");
            // Plain values are copied once here, so a change to an entry after Load does not reach
            // these DamageDisplay fields through this method.
            DamageDisplay.lastingTime = lastingTime.Value;
            DamageDisplay.barFontSize = barFontSize.Value;
            DamageDisplay.hintFontSize = hintFontSize.Value;
            DamageDisplay.barLength = barLength.Value;
            DamageDisplay.labelwidth = labelWidth.Value;
            DamageDisplay.labelheight = labelHeight.Value;
            DamageDisplay.labelWidthOffset = labelWidthOffset.Value;
            DamageDisplay.labelHeightOffset = labelHeightOffset.Value;
            DamageDisplay.showHints = showHints.Value;
            DamageDisplay.barFillChar_Remaining = barFillChar_Remaining.Value;
            DamageDisplay.barFillChar_Losted = barFillChar_Losted.Value;
            DamageDisplay.showHPBar = showHPBar.Value;
            DamageDisplay.showName = showName.Value;
            DamageDisplay.showPos = showPos.Value;
            DamageDisplay.showDamage = showDamage.Value;
            // String equality is exact and case-sensitive: only "zh-cn" selects Simplified
            // Chinese, and any other value, such as "ZH-CN" or "fr-fr", falls back to English.
            if (language.Value == "zh-cn")
            {
                DamageDisplay.language = new DamageAnalyzer.Lang.SimplifiedChinese();
            } 
            else
            {
                DamageDisplay.language = new DamageAnalyzer.Lang.English();
            }
        }
    }
}
