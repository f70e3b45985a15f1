// The game's part: short sessions that drive each plug-in through the stand-in game.
using System;
using System.IO;
using GameEvent;
using LevelGeneration;
using Player;
using SNetwork;
using UnityEngine;

Loader.LoadPlugins(Path.Combine(AppContext.BaseDirectory, "config"));

// 001 SelfRevive: the local player goes down carrying a MediPack and holds the key for 7 s.
var host = new SNet_Player { Lookup = 1 };
SNet.Players.Add(host);
SNet.LocalPlayer = SNet.Master = host;
var agent = new GameObject().AddComponent<LocalPlayerAgent>();
agent.Setup();
new ItemInLevel("MediPack", InventorySlot.ResourcePack, 60f).GetSyncComponent().AttemptPickupInteraction(ePickupItemInteractionType.Pickup, host);
agent.Damage.Health = 0f;
GameEventManager.PostEvent(eGameEvent.ItemPickUp, agent);
var prompt = GuiManager.InteractionLayer;
Console.WriteLine($"001 prompt: visible={prompt.InteractPromptVisible} \"{prompt.Message}\" \"{prompt.Button}\"");
var key = SelfRevive.EntryPoint.keyCode.Value;
Input.SetKey(key, true);
for (var frame = 0; frame < 75; frame++) PlayerLoop.Step(0.1f);
Input.SetKey(key, false);
PlayerLoop.Step(0.1f);
Console.WriteLine($"001 result: health {agent.Damage.Health} of {agent.Damage.HealthMax}, pack {PlayerBackpackManager.GetBackpack(host).AmmoStorage.GetAmmoInPack(AmmoType.ResourcePackRel)}");
