/*
 * Merges a picked-up resource pack or consumable with the matching item the player already
 * carries, on the master only. The prefix runs before the pickup interaction is handled and passes
 * pickups by players with a character slot to TryStackItem. TryStackItem sums both amounts into
 * the world item, capped at the slot maximum, then either keeps the overflow in the carried stack
 * or removes the carried item.
 */
using LevelGeneration;
using Enemies;
using SNetwork;
using HarmonyLib;
using Player;

namespace Solrelix.ResourceStack.Patches;

[HarmonyPatch]
internal static class Patch_LG_PickupItem_Sync
{
    [HarmonyPatch(typeof(LG_PickupItem_Sync), nameof(LG_PickupItem_Sync.AttemptInteract))]
    [HarmonyPrefix]
    private static void LG_PickupItem_Sync__AttemptInteract__Prefix(LG_PickupItem_Sync __instance, pPickupItemInteraction interaction)
    {
        // On any peer that is not the master, the prefix returns without merging.
        if (!SNet.IsMaster)
            return;

        if (interaction.type == ePickupItemInteractionType.Pickup && interaction.pPlayer.TryGetPlayer(out var player) && player.HasCharacterSlot)
        {
            TryStackItem(__instance.item, player);
        }
    }

    public static void TryStackItem(Item item, SNet_Player player)
    {
        if (item.pItemData.slot != InventorySlot.ResourcePack && item.pItemData.slot != InventorySlot.Consumable)
            return;

        if (!PlayerBackpackManager.TryGetBackpack(player, out var backpack))
            return;

        if (!backpack.TryGetBackpackItem(item.pItemData.slot, out var backpackItem))
            return;

        // Only items with the same gear CRC merge; a different item in the slot is left alone.
        if (backpackItem.Instance.pItemData.itemID_gearCRC == item.pItemData.itemID_gearCRC)
        {
            // Consumables cap at their data block's maximum, while resource packs always cap at
            // 100.
            float max = item.ItemDataBlock.ConsumableAmmoMax;
            if (item.pItemData.slot == InventorySlot.ResourcePack)
                max = 100;
            // A carried stack already at or above the cap means nothing is merged.
            if (backpackItem.Instance.pItemData.custom.ammo >= max)
                return;

            var ammoType = item.pItemData.slot == InventorySlot.ResourcePack ? AmmoType.ResourcePackRel : AmmoType.CurrentConsumable;
            var currentStackAmmo = backpack.AmmoStorage.GetAmmoInPack(ammoType);
            var newStackAmmo = item.pItemData.custom.ammo + currentStackAmmo;
            var custom = item.GetCustomData();
            // For example, a resource pack with 60 picked up while holding 70 gives 130, so the
            // world item becomes 100 and the carried stack keeps 30.
            if (newStackAmmo > max)
            {
                custom.ammo = max;
                item.SetCustomData(custom, false);
                backpack.AmmoStorage.SetAmmo(ammoType, newStackAmmo - max);
            }
            else
            {
                // When the sum fits, the carried item is removed and its whole amount moves into
                // the world item.
                PlayerBackpackManager.MasterRemoveItem(backpackItem.Instance, player);
                custom.ammo = newStackAmmo;
                item.SetCustomData(custom, false);
            }
        }
    }
}
