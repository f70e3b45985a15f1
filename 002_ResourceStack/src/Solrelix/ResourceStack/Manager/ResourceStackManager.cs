/*
 * Pools the ammo of a resource pack or consumable with a matching item already in the player's
 * backpack slot, up to a cap.
 */
using GameData;
using Player;
using SNetwork;

namespace Solrelix.ResourceStack.Manager;

internal static class ResourceStackManager
{
    public static void TryStackItem(Item item, SNet_Player player)
    {
        // Other slots have no shared ammo pool, so they are left untouched.
        if (item.pItemData.slot != InventorySlot.ResourcePack && item.pItemData.slot != InventorySlot.Consumable)
            return;
        PlayerBackpack backpack;
        if (!PlayerBackpackManager.TryGetBackpack(player, out backpack))
        {
            return;
        }
        BackpackItem backpackItem;
        if (!backpack.TryGetBackpackItem(item.pItemData.slot, out backpackItem))
        {
            return;
        }
        // Only items with the same gear CRC are merged.
        if (backpackItem.Instance.pItemData.itemID_gearCRC == item.pItemData.itemID_gearCRC)
        {
            float AmmoCap = item.ItemDataBlock.ConsumableAmmoMax;
            // Resource packs use a fixed cap of 100 rather than the data block's consumable
            // maximum.
            if (item.pItemData.slot == InventorySlot.ResourcePack)
                AmmoCap = 100f;
            AmmoType ammoType = (item.pItemData.slot == InventorySlot.ResourcePack) ? AmmoType.ResourcePackRel : AmmoType.CurrentConsumable;
            float currentStackAmmo = backpack.AmmoStorage.GetAmmoInPack(ammoType);
            float newStackAmmo = item.pItemData.custom.ammo + currentStackAmmo;
            pItemData_Custom custom = item.GetCustomData();
            // For example, 70 on the item plus 60 in the pack makes 130: the item is set to 100
            // and the backpack keeps 30.
            if (newStackAmmo > AmmoCap)
            {
                custom.ammo = AmmoCap;
                item.SetCustomData(custom, false);
                backpack.AmmoStorage.SetAmmo(ammoType, newStackAmmo - AmmoCap);
                return;
            }
            // Within the cap, the backpack item is removed and this item carries the whole sum.
            PlayerBackpackManager.MasterRemoveItem(backpackItem.Instance, player);
            custom.ammo = newStackAmmo;
            item.SetCustomData(custom, false);
        }
    }
}
