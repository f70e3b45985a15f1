/*
 * Harmony hooks that tie the game to the self-revive state. After a LocalPlayerAgent is set up,
 * its object receives the updater and interaction handler once, and the manager stores that agent
 * and updater. While self-revive is allowed, the world-interaction update is skipped entirely.
 * Item pick-up, in-pack and removal events refresh the stored resource-pack item.
 */
using HarmonyLib;
using Player;
using SelfRevive.Handlers;

namespace SelfRevive.Patches
{
    [HarmonyPatch]
    internal static class LocalPlayerAgent_Patch
    {
        [HarmonyPatch(typeof(LocalPlayerAgent), nameof(LocalPlayerAgent.Setup))]
        [HarmonyPostfix]
        private static void LocalPlayerAgent__Setup__Postfix(LocalPlayerAgent __instance)
        {
            var gameObject = __instance.gameObject;
            // This check stops a repeated Setup from adding duplicate components or storing the
            // agent again.
            if (gameObject.GetComponent<SelfReviveUpdater>() == null)
            {
                var selfReviveUpdater = gameObject.AddComponent<SelfReviveUpdater>();
                gameObject.AddComponent<SelfReviveInteractionHandler>();

                SelfReviveManager.localPlayerAgent = __instance;
                SelfReviveManager.selfReviveUpdater = selfReviveUpdater;
            }
        }
    }

    [HarmonyPatch]
    internal static class PlayerInteraction_Patch
    {
        [HarmonyPatch(typeof(PlayerInteraction), nameof(PlayerInteraction.UpdateWorldInteractions))]
        [HarmonyPrefix]
        private static bool UpdateWorldInteractions_Prefix()
        {
            // Returning false from a Harmony prefix skips the original method.
            return !SelfReviveManager.InteractionAllowed;
        }
    }

    [HarmonyPatch]
    internal static class GameEventManager_Patch
    {
        [HarmonyPatch(typeof(GameEvent.GameEventManager), nameof(GameEvent.GameEventManager.PostEvent), typeof(GameEvent.eGameEvent), typeof(Player.PlayerAgent), typeof(float), typeof(string), typeof(Il2CppSystem.Collections.Generic.Dictionary<string, string>))]
        [HarmonyPostfix]
        private static void GameEventManager__PostEvent__Postfix(GameEvent.eGameEvent e)
        {
            // All other events are ignored.
            switch (e)
            {
                case GameEvent.eGameEvent.ItemPickUp:
                case GameEvent.eGameEvent.ItemInPack_Broadcast:
                case GameEvent.eGameEvent.ItemRemoved_Broadcast:
                    // Before the Setup postfix has stored the updater, or once its agent is
                    // destroyed, there is nothing to refresh.
                    if (SelfReviveManager.selfReviveUpdater != null)
                        SelfReviveManager.selfReviveUpdater.UpdateBackPackItem();
                    break;
            }
        }
    }
}
