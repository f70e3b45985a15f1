/*
 * Loads the plugin's settings from its own config file, copies them into static fields on
 * DamageDisplay, picks a language object, then registers two types with the IL2CPP runtime,
 * creates the shared display instance and applies Harmony patches. All of this runs once in Load,
 * and the order matters: settings are copied before the display is created, and types are
 * registered before it is constructed. DamageDisplay keeps only the values read at load time.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Unity.IL2CPP;
using HarmonyLib;
using System.IO;

namespace DamageAnalyzer
{
    /// <summary>
    /// BepInEx reads this attribute to identify the plugin; GUID and NAME hold the same string in
    /// VersionInfo.
    /// </summary>
    [BepInPlugin(VersionInfo.GUID, VersionInfo.NAME, VersionInfo.VERSION)]
    public class EntryPoint : BasePlugin
    {
        // hp bar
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

        // hit info
        public static ConfigEntry<bool> showName { get; set; }
        public static ConfigEntry<bool> showPos { get; set; }

        /// <summary>
        /// Single shared instance, made in Load once its type is registered; its settings live in
        /// static fields set in Load.
        /// </summary>
        public static DamageDisplay damageDisplay;
        /// <summary>
        /// As a static initializer this runs before Load; the true argument makes BepInEx save the
        /// file on creation, named after the GUID with a .cfg extension in the config folder.
        /// </summary>
        public static ConfigFile configFile = new(Path.Combine(Paths.ConfigPath, VersionInfo.GUID + ".cfg"), true);

        public override void Load()
        {
            language = configFile.Bind("Language Settings", "Language", "en-us", "Language. zh-cn or en-us.");
            barFontSize = configFile.Bind("Font Size Settings", "BarFontSize", 13, "Bar Font Size.");
            hintFontSize = configFile.Bind("Font Size Settings", "HintFontSize", 13, "Hint Font Size.");
            barLength = configFile.Bind("General Settings", "HPBarLength", 70, "HP Bar Length.");
            labelWidth = configFile.Bind("General Settings", "LabelWidth", 720, "Label Width.");
            labelHeight = configFile.Bind("General Settings", "LabelHeight", 100, "Label Height.");
            // Seconds; the default is written as a float literal because Bind infers the entry
            // type from the default value.
            lastingTime = configFile.Bind("General Settings", "LastingTime", 2.25f, "How Long Bar will Lasting before Disapper. In Sec..");
            labelWidthOffset = configFile.Bind("General Settings", "LabelWidthOffset", 40, "Label Width Offset.");
            labelHeightOffset = configFile.Bind("General Settings", "LabelHeightOffset", 72, "Label Height Offset.");
            showHints = configFile.Bind("General Settings", "ShowHints", true, "Show Kill, Immortal and HP Reduce Hints.");
            showHPBar = configFile.Bind("HP Bar Settings", "ShowHPBar", true, "Show HP Bar.");
            barFillChar_Remaining = configFile.Bind("HP Bar Settings", "barFillChar_Remaining", "#", "HP Bar Fill Character. (Remaining HP)");
            barFillChar_Losted = configFile.Bind("HP Bar Settings", "barFillChar_Losted", "=", "HP Bar Fill Character. (Losted HP)");
            showName = configFile.Bind("Hit Info Settings", "showName", true, "Show Name.");
            showPos = configFile.Bind("Hit Info Settings", "showPos", true, "Show Hit Position."); 
            

            // These are plain copies, so later changes to the config entries do not reach these
            // DamageDisplay fields.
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

            // Exact, case-sensitive match: only "zh-cn" selects Chinese, and any other value, such
            // as "ZH-CN" or a typo, falls back to English.
            if (language.Value == "zh-cn")
            {
                DamageDisplay.language = new Lang.SimplifiedChinese();
            }
            else
            {
                DamageDisplay.language = new Lang.English();
            }

            // Injected managed types must be registered with IL2CPP before an instance is made, so
            // constructing DamageDisplay ahead of these calls would fail.
            Il2CppInterop.Runtime.Injection.ClassInjector.RegisterTypeInIl2Cpp<Utils.Timer>();
            Il2CppInterop.Runtime.Injection.ClassInjector.RegisterTypeInIl2Cpp<DamageDisplay>();
            damageDisplay = new();

            // PatchAll applies every Harmony patch class in this assembly; it runs last, after the
            // settings and the display instance are in place.
            new Harmony("Beltavik.DamageAnalyzer").PatchAll();
            Log.LogMessage("OK");
        }
    }
}
