/*
 * Merges the ammo of a picked-up consumable or resource pack into the item of the same public name
 * already in the player's backpack. If the total is over the cap, the picked-up item is filled to
 * the cap and the rest stays in the backpack. Otherwise the backpack item is removed and the
 * picked-up item carries the whole sum. The second overload runs on the master: it resolves the
 * level item from packet data, merges, syncs the leftover and performs the pickup itself.
 */
using AIGraph;
using LevelGeneration;
using ResourceStack.Data;
using UnityEngine;

namespace ResourceStack.Utils
{
    internal static class ResourceStackInteractions
    {
        public static void TryStackItem(Item item, SNetwork.SNet_Player player)
        {
            if (item.pItemData.slot != Player.InventorySlot.Consumable && item.pItemData.slot != Player.InventorySlot.ResourcePack)
            {
                return;
            }

            var backpack = Player.PlayerBackpackManager.GetBackpack(player);

            if (!backpack.TryGetBackpackItem(item.pItemData.slot, out var instance))
            {
                return;
            }
            
            if (instance.Instance.PublicName == item.PublicName)
            {
                float maxAmmo = item.ItemDataBlock.ConsumableAmmoMax;
                // Resource packs use a fixed cap of 100 instead of the item data block's maximum.
                if (item.pItemData.slot == Player.InventorySlot.ResourcePack)
                {
                    maxAmmo = 100f;
                }


                Player.AmmoType ammoType = (item.pItemData.slot == Player.InventorySlot.ResourcePack) ? Player.AmmoType.ResourcePackRel : Player.AmmoType.CurrentConsumable;
                float currentStackAmmo = backpack.AmmoStorage.GetAmmoInPack(ammoType);
                float newStackAmmo = item.pItemData.custom.ammo + currentStackAmmo;

                Player.pItemData_Custom custom = item.GetCustomData();
                // Example: with a cap of 100, 60 on the item plus 70 in the backpack gives 130, so
                // the item becomes 100 and the backpack keeps 30.
                if (newStackAmmo > maxAmmo)
                {
                    custom.ammo = maxAmmo;
                    item.SetCustomData(custom);
                    backpack.AmmoStorage.SetAmmo(ammoType, newStackAmmo - maxAmmo);
                    return;
                }
                
                // Example: 30 plus 50 gives 80, which is not over the cap, so the backpack item is
                // removed and the item takes all 80.
                Player.PlayerBackpackManager.MasterRemoveItem(instance.Instance, player);
                custom.ammo = newStackAmmo;
                item.SetCustomData(custom);
            }
        }

        public static void TryStackItem(Player.pItemData data, SNetwork.SNet_Player player)
        {
            //called from master
            if (player == null || !Player.PlayerBackpackManager.TryGetItemInLevelFromItemData(data, out var itemInLevel) || itemInLevel == null)
            {
                return;
            }

            if (itemInLevel.TryCast<ItemInLevel>() == null)
            {
                return;
            }

            var slot = itemInLevel.pItemData.slot;

            // Items in other slots are picked up unchanged.
            if (slot != Player.InventorySlot.Consumable && slot != Player.InventorySlot.ResourcePack)
            {
                itemInLevel.TryCast<ItemInLevel>().GetSyncComponent().AttemptPickupInteraction(ePickupItemInteractionType.Pickup, player);
                return;
            }

            var backpack = Player.PlayerBackpackManager.GetBackpack(player);

            // With nothing in that slot there is nothing to merge, so the item is simply picked
            // up.
            if (!backpack.TryGetBackpackItem(slot, out var instance))
            {
                itemInLevel.TryCast<ItemInLevel>().GetSyncComponent().AttemptPickupInteraction(ePickupItemInteractionType.Pickup, player);
                return;
            }

            if (instance.Instance.PublicName == itemInLevel.PublicName)
            {
                float maxAmmo = itemInLevel.ItemDataBlock.ConsumableAmmoMax;
                if (slot == Player.InventorySlot.ResourcePack)
                {
                    maxAmmo = 100f;
                }


                Player.AmmoType ammoType = (slot == Player.InventorySlot.ResourcePack) ? Player.AmmoType.ResourcePackRel : Player.AmmoType.CurrentConsumable;
                float currentStackAmmo = backpack.AmmoStorage.GetAmmoInPack(ammoType);
                float newStackAmmo = itemInLevel.pItemData.custom.ammo + currentStackAmmo;

                Player.pItemData_Custom custom = itemInLevel.GetCustomData();
                if (newStackAmmo > maxAmmo)
                {
                    custom.ammo = maxAmmo;
                    itemInLevel.SetCustomData(custom);
                    backpack.AmmoStorage.SetAmmo(ammoType, newStackAmmo - maxAmmo);

                    // The leftover is also written into the storage sync data and passed to the
                    // current backpack manager's ReceiveAmmoSync.
                    Player.pAmmoStorageData storageData = backpack.AmmoStorage.GetStorageData();
                    if (ammoType == Player.AmmoType.ResourcePackRel)
                    {
                        storageData.resourcePackAmmo.Set(newStackAmmo - maxAmmo, 100f);
                    }
                    else
                    {
                        storageData.consumableAmmo.Set(newStackAmmo - maxAmmo, 100f);
                    }
                    Player.PlayerBackpackManager.Current.ReceiveAmmoSync(storageData);

                    itemInLevel.TryCast<ItemInLevel>().GetSyncComponent().AttemptPickupInteraction(ePickupItemInteractionType.Pickup, player);
                    return;
                }

                Player.PlayerBackpackManager.MasterRemoveItem(instance.Instance, player);
                custom.ammo = newStackAmmo;
                itemInLevel.SetCustomData(custom);
            }

            // Reached after a merge under the cap, or when the names differ, in which case the
            // item keeps its own ammo.
            itemInLevel.TryCast<ItemInLevel>().GetSyncComponent().AttemptPickupInteraction(ePickupItemInteractionType.Pickup, player);
        }
    }
}
