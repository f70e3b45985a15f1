using Player;
using UnityEngine;

namespace SelfRevive.Handlers
{
    /// <summary>
    /// Lives on the local player object and refreshes the cached resource pack.
    /// </summary>
    internal sealed class SelfReviveUpdater : MonoBehaviour
    {
        private bool _PlayerDown;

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

        private void Update()
        {
            // Going down or being revived raises no pack event, so the manager re-evaluates when
            // the down state changes.
            if (SelfReviveManager.localPlayerAgent == null || SelfReviveManager.IsPlayerDown() == _PlayerDown) return;
            _PlayerDown = !_PlayerDown;
            SelfReviveManager.Update();
        }

        public void UpdateBackPackItem()
        {
            // A failed lookup leaves backpackItem null, which disallows interaction.
            PlayerBackpackManager.m_localPlayerBackpack.TryGetBackpackItem(InventorySlot.ResourcePack, out var backpackItem);
            SelfReviveManager.SetBackPackItem(backpackItem);
        }
    }
}
