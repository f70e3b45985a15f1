using Player;
using UnityEngine;

namespace SelfRevive.Handlers
{
    /// <summary>
    /// Lives on the local player object and refreshes the cached resource pack.
    /// </summary>
    internal sealed class SelfReviveUpdater : MonoBehaviour
    {
        private void Awake()
        {
            // Clears state on create and destroy so a stale pack never carries over between player
            // agents.
            SelfReviveManager.Clear();
        }

        private void OnDestroy()
        {
            SelfReviveManager.Clear();
        }

        public void UpdateBackPackItem()
        {
            // A failed lookup leaves backpackItem null, which disallows interaction.
            PlayerBackpackManager.m_localPlayerBackpack.TryGetBackpackItem(InventorySlot.ResourcePack, out var backpackItem);
            SelfReviveManager.SetBackPackItem(backpackItem);
        }
    }
}
