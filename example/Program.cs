// The game's part: short sessions that drive each plug-in through the stand-in game.
using System;
using System.IO;
using System.Linq;
using Enemies;
using GameEvent;
using LevelGeneration;
using Player;
using SNetwork;
using UnityEngine;

// Sets the config folder beside the program, then creates and loads each plug-in before any game
// object below exists.
Loader.LoadPlugins(Path.Combine(AppContext.BaseDirectory, "config"));

// 001 SelfRevive: the local player goes down carrying a MediPack and holds the key for 7 s.
var host = new SNet_Player { Lookup = 1 };
SNet.Players.Add(host);
// The host is the only player, local and master at once, so SNet.IsMaster is true here.
SNet.LocalPlayer = SNet.Master = host;
var agent = new GameObject().AddComponent<LocalPlayerAgent>();
agent.Setup();
// The pickup moves the pack from the level into the host's ResourcePack slot, with 60 in that
// slot's ammo.
new ItemInLevel("MediPack", InventorySlot.ResourcePack, 60f).GetSyncComponent().AttemptPickupInteraction(ePickupItemInteractionType.Pickup, host);
agent.Damage.Health = 0f;
GameEventManager.PostEvent(eGameEvent.ItemPickUp, agent);
var prompt = GuiManager.InteractionLayer;
Console.WriteLine($"001 prompt: visible={prompt.InteractPromptVisible} \"{prompt.Message}\" \"{prompt.Button}\"");
var key = SelfRevive.EntryPoint.keyCode.Value;
Input.SetKey(key, true);
// 75 frames of 0.1 s make 7.5 s; GetKeyDown is true in the first frame only, as each frame's end
// clears the pressed set.
for (var frame = 0; frame < 75; frame++) PlayerLoop.Step(0.1f);
Input.SetKey(key, false);
// One more frame lets GetKeyUp read true before the frame's end clears it.
PlayerLoop.Step(0.1f);
Console.WriteLine($"001 result: health {agent.Damage.Health} of {agent.Damage.HealthMax}, pack {PlayerBackpackManager.GetBackpack(host).AmmoStorage.GetAmmoInPack(AmmoType.ResourcePackRel)}");

// 002 ResourceStack: a client joins (handshake), then picks up a MediPack of 60 carrying one of 70.
var client = new SNet_Player { Lookup = 2 };
SNet.Players.Add(client);
// Pickups now run as the client while the host stays master, so SNet.IsMaster is false.
SNet.LocalPlayer = client;
SNet_SyncManager.OnPlayerSpawnedAgent(client);
new ItemInLevel("MediPack", InventorySlot.ResourcePack, 70f).GetSyncComponent().AttemptPickupInteraction(ePickupItemInteractionType.Pickup, client);
// The slot holds the 70 pack, so the game returns it to the level with the slot's ammo (70) and
// puts the 60 pack in the slot.
new ItemInLevel("MediPack", InventorySlot.ResourcePack, 60f).GetSyncComponent().AttemptPickupInteraction(ePickupItemInteractionType.Pickup, client);
SNet.LocalPlayer = host;
foreach (var player in SNet.Players)
{
    var backpack = PlayerBackpackManager.GetBackpack(player);
    backpack.TryGetBackpackItem(InventorySlot.ResourcePack, out var held);
    Console.WriteLine($"002 player {player.Lookup} holds {held?.Instance.PublicName ?? "nothing"} with {backpack.AmmoStorage.GetAmmoInPack(AmmoType.ResourcePackRel)}");
}
Console.WriteLine("002 in the level: " + string.Join(", ", ItemInLevel.InLevel.Select(item => $"{item.PublicName} with {item.pItemData.custom.ammo}")));

// 003 DamageAnalyzer: the main game starts, a bullet hits an enemy's head, frames run past LastingTime.
new StartMainGame().Start();
var enemy = new Dam_EnemyDamageBase
{
    Owner = new EnemyAgent { EnemyDataID = 20 },
    DamageLimbs = new[] { new Dam_EnemyDamageLimb { name = "Chest" }, new Dam_EnemyDamageLimb { name = "Head", m_type = eLimbDamageType.Weakspot } },
};
// Limb 1 is the Head weakspot; the game's BulletDamage takes 12 × 2.5 = 30, leaving 70 of 100
// health.
enemy.BulletDamage(12f, agent, default, new Vector3(0f, 0f, 1f), default, false, 1, 1f, 2.5f);
for (var frame = 1; frame <= 25; frame++)
{
    PlayerLoop.Step(0.1f);
    if (frame == 1 || frame == 25)
        Console.WriteLine($"003 frame {frame}: " + (GUI.Drawn.Count == 0 ? "nothing drawn" : string.Join(" | ", GUI.Drawn.Select(label => $"at ({label.rect.x}, {label.rect.y}): {label.text.Replace("\n", " / ")}"))));
}
