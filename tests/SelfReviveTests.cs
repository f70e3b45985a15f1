/*
 * Checks self-revive for a downed local host: Carry picks up a pack, sets health and posts
 * ItemPickUp so eligibility is re-checked, and Hold presses J, the key set by the written config.
 * The expected behaviour is a prompt only at zero health with a MediPack, and a revive to 20
 * health after 6.5 to 7.5 s of holding, which costs 20 pack ammo.
 */
using System.IO;
using GameEvent;
using LevelGeneration;
using Player;
using SelfRevive.Handlers;
using SNetwork;
using UnityEngine;
using Xunit;

public class SelfReviveTests
{
    private readonly LocalPlayerAgent _agent;
    private readonly SNet_Player _player;

    public SelfReviveTests()
    {
        Game.Load();
        PlayerLoop.LoadScene();
        _player = Game.NewHost();
        _agent = new GameObject().AddComponent<LocalPlayerAgent>();
        _agent.Setup();
    }

    private void Carry(string pack, float ammo, float health)
    {
        new ItemInLevel(pack, InventorySlot.ResourcePack, ammo).GetSyncComponent().AttemptPickupInteraction(ePickupItemInteractionType.Pickup, _player);
        _agent.Damage.Health = health;
        // The event triggers an immediate re-check, while health changes made without it are
        // picked up on the next frame step, as the prompt test shows.
        GameEventManager.PostEvent(eGameEvent.ItemPickUp, _agent);
    }

    private static void Hold(float seconds)
    {
        Input.SetKey(KeyCode.J, true);
        Game.Frames(seconds);
        Input.SetKey(KeyCode.J, false);
        // One step after release, so the key-up is processed before the assertions run.
        PlayerLoop.Step(0.1f);
    }

    private float PackAmmo => PlayerBackpackManager.GetBackpack(_player).AmmoStorage.GetAmmoInPack(AmmoType.ResourcePackRel);

    [Fact]
    public void KeyWrittenInConfigIsTheHoldKey()
    {
        Assert.Contains("keyCode = J", File.ReadAllText(Path.Combine(Game.ConfigPath, "Solrelix.SelfRevive.cfg")));
        Carry("MediPack", 60f, 0f);
        // The button prompt names the configured key.
        Assert.Equal("按住'J'", GuiManager.InteractionLayer.Button);
        Hold(7.5f);
        Assert.Equal(20f, _agent.Damage.Health);
    }

    [Fact]
    public void PromptShowsOnlyWhileDownWithAMediPack()
    {
        Carry("MediPack", 60f, 0f);
        Assert.True(GuiManager.InteractionLayer.InteractPromptVisible);
        Assert.Equal("正在使用医疗包自救", GuiManager.InteractionLayer.Message);

        Carry("AmmoPack", 60f, 0f);
        Assert.False(GuiManager.InteractionLayer.InteractPromptVisible);
        Assert.Equal("", GuiManager.InteractionLayer.Message);

        Carry("MediPack", 60f, 30f);
        Assert.False(SelfReviveManager.InteractionAllowed);
        Assert.Equal("", GuiManager.InteractionLayer.Button);

        _agent.Damage.Health = 0f;
        PlayerLoop.Step(0.1f);
        Assert.True(GuiManager.InteractionLayer.InteractPromptVisible);
        _agent.Damage.Health = 50f;
        PlayerLoop.Step(0.1f);
        Assert.False(SelfReviveManager.InteractionAllowed);
    }

    [Fact]
    public void PackEventBeforeSetupIsIgnored()
    {
        // With no updater set up, posting the pickup event must not throw, and the test passes by
        // finishing.
        SelfReviveManager.selfReviveUpdater = null;
        GameEventManager.PostEvent(eGameEvent.ItemPickUp, _agent);
    }

    [Fact]
    public void HoldingSevenSecondsRevivesAndSpendsThePack()
    {
        Carry("MediPack", 20f, 0f);
        // 6.5 s is short of the revive time, so health stays at 0.
        Hold(6.5f);
        Assert.Equal(0f, _agent.Damage.Health);

        Hold(7.5f);
        Assert.Equal(20f, _agent.Damage.Health);
        // A 20-ammo pack is spent entirely and leaves the slot, while below a 60-ammo pack drops
        // to 40.
        Assert.False(PlayerBackpackManager.GetBackpack(_player).TryGetBackpackItem(InventorySlot.ResourcePack, out _));

        Carry("MediPack", 60f, 0f);
        Hold(7.5f);
        Assert.Equal(20f, _agent.Damage.Health);
        Assert.Equal(40f, PackAmmo);
        Assert.True(GuiManager.InteractionLayer.Timer > 0.98f);

        Carry("MediPack", 60f, 0f);
        // Calling DoReviveSelf directly also revives, which ends eligibility.
        SelfReviveManager.DoReviveSelf();
        Assert.False(SelfReviveManager.InteractionAllowed);
    }

    [Fact]
    public void LosingEligibilityWhileHoldingCancels()
    {
        Carry("MediPack", 60f, 0f);
        Input.SetKey(KeyCode.J, true);
        Game.Frames(3f);
        // Losing the MediPack mid-hold cancels: 3 + 5 s exceeds the revive time, yet health stays
        // at 0.
        Carry("AmmoPack", 60f, 0f);
        Game.Frames(5f);
        Input.SetKey(KeyCode.J, false);
        PlayerLoop.Step(0.1f);
        Assert.Equal(0f, _agent.Damage.Health);
    }

    [Fact]
    public void WorldInteractionsSkippedOnlyWhileEligible()
    {
        var interaction = new PlayerInteraction();
        Carry("MediPack", 60f, 0f);
        // While the player is eligible, world-interaction updates are skipped, and at 50 health
        // one runs.
        interaction.UpdateWorldInteractions();
        Assert.Equal(0, interaction.WorldInteractionUpdates);

        Carry("MediPack", 60f, 50f);
        interaction.UpdateWorldInteractions();
        Assert.Equal(1, interaction.WorldInteractionUpdates);
    }
}
