/*
 * Intercepts pickup and place interactions that the local player starts on consumables and
 * resource packs while stacking is on. A client forwards a pickup to the master and cancels its
 * own local pickup. The master merges the ammo first and then lets the original pickup run.
 */
using HarmonyLib;
using LevelGeneration;
using Nidhogg.Managers;
using ResourceStack.Data;
using ResourceStack.Utils;
using UnityEngine;

namespace ResourceStack.Patches
{
    [HarmonyPatch(typeof(LG_PickupItem_Sync))]
    internal static class LG_PickupItem_Sync_Patch
    {
        [HarmonyPatch(typeof(LG_PickupItem_Sync), nameof(LG_PickupItem_Sync.AttemptPickupInteraction))]
        [HarmonyPrefix]
        private static bool AttemptPickupInteraction_Prefix(ref LG_PickupItem_Sync __instance, ePickupItemInteractionType interaction, SNetwork.SNet_Player player,
            Player.pItemData_Custom custom = default, Vector3 position = default, Quaternion rotation = default, AIGraph.AIG_CourseNode node = null,
            bool droppedOnFloor = false, bool forceUpdate = false)
        {
            // Returning true lets the original method run, so each early exit leaves other
            // players, other slots and a disabled session untouched.
            if (player != SNetwork.SNet.LocalPlayer)
                return true;

            if (!ResourceStackData.IsStackEnabled)
                return true;

            if (__instance.item.pItemData.slot != Player.InventorySlot.Consumable && __instance.item.pItemData.slot != Player.InventorySlot.ResourcePack)
                return true;

            if (interaction == ePickupItemInteractionType.Pickup)
            {
                if (!ResourceStackData.IsMaster)
                {
                    NetworkingManager.InvokeEvent("ResourceStack_RequestStackItem", new ResourceStackData.RequestStackItem() { data = __instance.item.Get_pItemData() }, SNetwork.SNet.Master);
                    // False cancels the local pickup; the master performs it for this player after
                    // merging.
                    return false;
                }
                ResourceStackInteractions.TryStackItem(__instance.item, player);
            }

            // A Place is cancelled when the item's ammo is 0 or less; every other interaction type
            // runs normally.
            return interaction != ePickupItemInteractionType.Place || __instance.item.pItemData.custom.ammo > 0f;
        }
    }
}
