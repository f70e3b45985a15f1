/*
 * After the game's start-up method runs, creates a GameObject hosting a DamageDisplay component
 * and keeps it across scene loads.
 */
using HarmonyLib;
using UnityEngine;

namespace DamageAnalyzer.Patches
{
    [HarmonyPatch(typeof(StartMainGame), nameof(StartMainGame.Start))]
    internal static class PrepareInjection
    {
        private static bool InjectedFlag;

        [HarmonyPostfix]
        public static void PostFix()
        {
            // The flag keeps later Start calls from adding another holder.
            if (!InjectedFlag)
            {
                InjectedFlag = true;
                var GUIHolder = new GameObject();
                GUIHolder.AddComponent<DamageDisplay>();
                Object.DontDestroyOnLoad(GUIHolder);
            }
        }
    }
}
