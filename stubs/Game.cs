// Stand-in for the game (plain): the network session and its players, per-player backpacks with
// slot items and ammo, items in the level and their pickup sync, player health and revive, the
// interaction prompt layer, game events, enemies with their damage, and the main-game start.
// Only the members the plug-ins call, with the parameter names their Harmony patches bind.
using System;
using System.Collections.Generic;
using Agents;
using AIGraph;
using GameData;
using Il2CppInterop.Runtime.InteropTypes.Arrays;
using LevelGeneration;
using Player;
using SNetwork;
using UnityEngine;

namespace SNetwork
{
    public class SNet_Player
    {
        public ulong Lookup;
        public bool HasCharacterSlot = true;

        public pPlayer Get_pPlayer() => new() { lookup = Lookup };
    }

    public struct pPlayer
    {
        public ulong lookup;

        public bool TryGetPlayer(out SNet_Player player) => SNet.TryGetPlayer(lookup, out player);
    }

    public static class SNet
    {
        public static List<SNet_Player> Players { get; } = new();
        public static SNet_Player LocalPlayer { get; set; }
        public static SNet_Player Master { get; set; }
        public static bool IsMaster => LocalPlayer != null && LocalPlayer == Master;

        public static bool TryGetPlayer(ulong lookup, out SNet_Player player)
        {
            player = Players.Find(p => p.Lookup == lookup);
            return player != null;
        }
    }

    public static class SNet_SyncManager
    {
        /// <summary>Raised when a player's agent spawns in the session.</summary>
        public static void OnPlayerSpawnedAgent(SNet_Player player) { }
    }
}

namespace Player
{
    public enum InventorySlot { None, GearStandard, GearSpecial, GearMelee, GearClass, ResourcePack, Consumable }

    public enum AmmoType { Standard, Special, Class, ResourcePackRel, CurrentConsumable }

    public struct pItemData_Custom
    {
        public float ammo;
    }

    public struct pItemData
    {
        public InventorySlot slot;
        public uint itemID_gearCRC;
        public pItemData_Custom custom;
        public uint replicatorID;
    }

    public struct pSetHealthData
    {
        public SFloat16 health;
    }

    public struct pAmmoStorageData
    {
        public pPlayer owner;
        public SFloat16 resourcePackAmmo, consumableAmmo;
    }

    public class InventorySlotAmmo
    {
        public float AmmoInPack;
    }

    public class PlayerAmmoStorage
    {
        private readonly Dictionary<InventorySlot, float> _inPack = new();
        internal SNet_Player Owner;

        internal float this[InventorySlot slot]
        {
            get => _inPack.GetValueOrDefault(slot);
            set => _inPack[slot] = value;
        }

        private static InventorySlot SlotOf(AmmoType type) => type == AmmoType.ResourcePackRel ? InventorySlot.ResourcePack : type == AmmoType.CurrentConsumable ? InventorySlot.Consumable : InventorySlot.None;

        public float GetAmmoInPack(AmmoType type) => this[SlotOf(type)];

        public void SetAmmo(AmmoType type, float ammo) => this[SlotOf(type)] = ammo;

        public InventorySlotAmmo GetInventorySlotAmmo(InventorySlot slot) => new() { AmmoInPack = this[slot] };

        public pAmmoStorageData GetStorageData()
        {
            var data = new pAmmoStorageData { owner = Owner.Get_pPlayer() };
            data.resourcePackAmmo.Set(this[InventorySlot.ResourcePack], 100f);
            data.consumableAmmo.Set(this[InventorySlot.Consumable], 100f);
            return data;
        }
    }

    public class BackpackItem
    {
        public Item Instance;
    }

    public class PlayerBackpack
    {
        internal readonly Dictionary<InventorySlot, BackpackItem> Slots = new();

        public PlayerAmmoStorage AmmoStorage { get; } = new();

        public bool TryGetBackpackItem(InventorySlot slot, out BackpackItem item) => Slots.TryGetValue(slot, out item);
    }

    public class PlayerBackpackManager
    {
        private static readonly Dictionary<ulong, PlayerBackpack> s_backpacks = new();

        public static PlayerBackpackManager Current { get; } = new();

        public static PlayerBackpack LocalBackpack => SNet.LocalPlayer == null ? null : GetBackpack(SNet.LocalPlayer);

        public static PlayerBackpack m_localPlayerBackpack => LocalBackpack;

        public static PlayerBackpack GetBackpack(SNet_Player player)
        {
            if (!s_backpacks.TryGetValue(player.Lookup, out var backpack))
                s_backpacks[player.Lookup] = backpack = new PlayerBackpack { AmmoStorage = { Owner = player } };
            return backpack;
        }

        /// <summary>Players in the session have a backpack; anyone else has none.</summary>
        public static bool TryGetBackpack(SNet_Player player, out PlayerBackpack backpack)
        {
            backpack = SNet.Players.Contains(player) ? GetBackpack(player) : null;
            return backpack != null;
        }

        public static void RemoveItem(SNet_Player player, pItemData data) => GetBackpack(player).Slots.Remove(data.slot);

        public static void MasterRemoveItem(Item item, SNet_Player player)
        {
            var backpack = GetBackpack(player);
            if (backpack.TryGetBackpackItem(item.pItemData.slot, out var carried) && carried.Instance == item)
                backpack.Slots.Remove(item.pItemData.slot);
        }

        public static bool TryGetItemInLevelFromItemData(pItemData data, out Item item)
        {
            item = ItemInLevel.InLevel.Find(i => i.pItemData.replicatorID == data.replicatorID);
            return item != null;
        }

        /// <summary>Applies synced ammo to the backpack of the player the data belongs to.</summary>
        public void ReceiveAmmoSync(pAmmoStorageData data)
        {
            if (!data.owner.TryGetPlayer(out var player)) return;
            var storage = GetBackpack(player).AmmoStorage;
            storage[InventorySlot.ResourcePack] = data.resourcePackAmmo.Get(100f);
            storage[InventorySlot.Consumable] = data.consumableAmmo.Get(100f);
        }
    }

    public class PlayerAgent : Agent
    {
    }

    public class LocalPlayerAgent : PlayerAgent
    {
        public Dam_PlayerDamageLocal Damage { get; } = new();

        public void Setup() { }
    }

    public class Dam_PlayerDamageLocal
    {
        public float Health = 100f;
        public float HealthMax = 100f;

        public void OnRevive(pSetHealthData data) => Health = data.health.Get(HealthMax);
    }

    public class PlayerInteraction
    {
        /// <summary>Counts the world-interaction updates that ran.</summary>
        public int WorldInteractionUpdates;

        public void UpdateWorldInteractions() => WorldInteractionUpdates++;
    }
}

namespace GameData
{
    public class ItemDataBlock
    {
        public float ConsumableAmmoMax;
    }
}

namespace AIGraph
{
    public class AIG_CourseNode
    {
    }
}

namespace LevelGeneration
{
    public enum ePickupItemInteractionType { Place, Pickup }

    public struct pPickupItemInteraction
    {
        public ePickupItemInteractionType type;
        public pPlayer pPlayer;
    }

    public class ItemInLevel : Item
    {
        /// <summary>The items lying in the level.</summary>
        public static List<Item> InLevel { get; } = new();
        private readonly LG_PickupItem_Sync _sync;

        public ItemInLevel(string publicName, InventorySlot slot, float ammo, uint gearCRC = 0, float consumableAmmoMax = 100f)
            : base(publicName, slot, ammo, gearCRC, consumableAmmoMax)
        {
            _sync = new LG_PickupItem_Sync { item = this };
            InLevel.Add(this);
        }

        public LG_PickupItem_Sync GetSyncComponent() => _sync;
    }

    public class LG_PickupItem_Sync
    {
        public Item item;

        public void AttemptPickupInteraction(ePickupItemInteractionType interaction, SNet_Player player, pItemData_Custom custom = default, Vector3 position = default,
            Quaternion rotation = default, AIG_CourseNode node = null, bool droppedOnFloor = false, bool forceUpdate = false)
            => AttemptInteract(new pPickupItemInteraction { type = interaction, pPlayer = player.Get_pPlayer() });

        /// <summary>
        /// Pickup moves the item from the level into the player's slot; an item already carried there
        /// goes back to the level with the slot's ammo. Place puts the item back in the level.
        /// </summary>
        public void AttemptInteract(pPickupItemInteraction interaction)
        {
            if (!interaction.pPlayer.TryGetPlayer(out var player)) return;
            if (interaction.type == ePickupItemInteractionType.Place)
            {
                PlayerBackpackManager.MasterRemoveItem(item, player);
                if (!ItemInLevel.InLevel.Contains(item)) ItemInLevel.InLevel.Add(item);
                return;
            }
            if (!ItemInLevel.InLevel.Remove(item)) return;
            var backpack = PlayerBackpackManager.GetBackpack(player);
            var slot = item.pItemData.slot;
            if (backpack.TryGetBackpackItem(slot, out var carried))
            {
                var custom = carried.Instance.GetCustomData();
                custom.ammo = backpack.AmmoStorage[slot];
                carried.Instance.SetCustomData(custom, false);
                ItemInLevel.InLevel.Add(carried.Instance);
            }
            backpack.Slots[slot] = new BackpackItem { Instance = item };
            backpack.AmmoStorage[slot] = item.pItemData.custom.ammo;
        }
    }
}

namespace GameEvent
{
    public enum eGameEvent { None, ItemPickUp, ItemInPack_Broadcast, ItemRemoved_Broadcast }

    public static class GameEventManager
    {
        public static void PostEvent(eGameEvent e, PlayerAgent player, float delay = 0f, string additionalInfo = "", Il2CppSystem.Collections.Generic.Dictionary<string, string> properties = null) { }
    }
}

namespace Agents
{
    public class Agent : MonoBehaviour
    {
    }
}

namespace Enemies
{
    public enum eLimbDamageType { Normal, Weakspot, Armor }

    public class EnemyBalancingData
    {
        public bool AllowDamgeBonusFromBehind = true;
    }

    public class EnemyAgent : Agent
    {
        public uint EnemyDataID;
        public Vector3 Forward = new(0f, 0f, 1f);
        public EnemyBalancingData EnemyBalancingData = new();
    }

    public class Dam_EnemyDamageLimb : MonoBehaviour
    {
        public eLimbDamageType m_type;
    }

    public class Dam_EnemyDamageBase
    {
        public EnemyAgent Owner;
        public float Health = 100f;
        public float HealthMax = 100f;
        public bool IsImortal;
        public Il2CppReferenceArray<Dam_EnemyDamageLimb> DamageLimbs;

        public bool MeleeDamage(float dam, Agent sourceAgent, Vector3 position, Vector3 direction, int limbID = 0, float staggerMulti = 1f, float precisionMulti = 1f, float backstabberMulti = 1f, float sleeperMulti = 1f)
            => TakeDamage(dam);

        public bool BulletDamage(float dam, Agent sourceAgent, Vector3 position, Vector3 direction, Vector3 normal, bool allowDirectionalBonus, int limbID = 0, float staggerMulti = 1f, float precisionMulti = 1f)
            => TakeDamage(dam * precisionMulti);

        private bool TakeDamage(float damage)
        {
            if (!IsImortal) Health = Math.Max(0f, Health - damage);
            return Health <= 0f;
        }
    }
}

/// <summary>
/// Keeps the clamped float whole, where the game's SFloat16 packs it into 16 bits relative to max,
/// so values read back there come out rounded.
/// </summary>
public struct SFloat16
{
    private float _value;

    public void Set(float value, float max) => _value = Math.Clamp(value, 0f, max);

    public float Get(float max) => Math.Min(_value, max);
}

public class Item : MonoBehaviour
{
    private static uint s_lastReplicatorID;
    public string PublicName;
    public pItemData pItemData;
    public ItemDataBlock ItemDataBlock;

    public Item(string publicName, InventorySlot slot, float ammo, uint gearCRC, float consumableAmmoMax)
    {
        PublicName = publicName;
        ItemDataBlock = new ItemDataBlock { ConsumableAmmoMax = consumableAmmoMax };
        pItemData = new pItemData { slot = slot, itemID_gearCRC = gearCRC, custom = { ammo = ammo }, replicatorID = ++s_lastReplicatorID };
    }

    public pItemData Get_pItemData() => pItemData;

    public pItemData_Custom GetCustomData() => pItemData.custom;

    public void SetCustomData(pItemData_Custom custom, bool sync = true) => pItemData.custom = custom;
}

public enum ePUIMessageStyle { Default }

public class InteractionGuiLayer
{
    public bool InteractPromptVisible;
    public string Message = "", Button = "";
    public float Timer;

    public void SetInteractPrompt(string message, string button, ePUIMessageStyle style)
    {
        Message = message;
        Button = button;
    }

    public void SetTimer(float progress) => Timer = progress;
}

public static class GuiManager
{
    public static InteractionGuiLayer InteractionLayer { get; } = new();
}

public class StartMainGame
{
    public void Start() { }
}

public static class GS_Lobby
{
    /// <summary>Raised when the session's master changes.</summary>
    public static void OnMasterChanged() { }
}
