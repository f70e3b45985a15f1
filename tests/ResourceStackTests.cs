/*
 * Checks resource-pack stacking through pickups: Spawn makes a player local and announces its
 * agent, which runs the host/client handshake, Pick creates a level item and picks it up, and Held
 * reads the backpack slot. A merge puts the total on the newly picked item, and any part above the
 * cap returns to the level on the old one.
 */
using LevelGeneration;
using Player;
using ResourceStack.Data;
using SNetwork;
using Xunit;

public class ResourceStackTests
{
    public ResourceStackTests() => Game.Load();

    private static ItemInLevel Pick(SNet_Player player, string name, float ammo, InventorySlot slot = InventorySlot.ResourcePack, uint crc = 0, float max = 100f)
    {
        // Without a crc, the first character of the name serves as the gear crc.
        var item = new ItemInLevel(name, slot, ammo, crc == 0 ? name[0] : crc, max);
        item.GetSyncComponent().AttemptPickupInteraction(ePickupItemInteractionType.Pickup, player);
        return item;
    }

    private static Item Held(SNet_Player player, InventorySlot slot = InventorySlot.ResourcePack)
        => PlayerBackpackManager.GetBackpack(player).TryGetBackpackItem(slot, out var held) ? held.Instance : null;

    private static SNet_Player Spawn(SNet_Player player)
    {
        SNet.LocalPlayer = player;
        SNet_SyncManager.OnPlayerSpawnedAgent(player);
        return player;
    }

    [Fact]
    public void HandshakeTurnsStackingOnForHostAndAnsweredClients()
    {
        Spawn(Game.NewHost());
        Assert.True(ResourceStackData.IsMaster && ResourceStackData.IsStackEnabled);

        Spawn(Game.NewPlayer());
        Assert.False(ResourceStackData.IsMaster);
        Assert.True(ResourceStackData.IsStackEnabled);

        // A player missing from SNet.Players gets no answer, so stacking stays off until it is
        // added and a master change repeats the handshake.
        var stranger = Spawn(new SNet_Player { Lookup = 999 });
        Assert.False(ResourceStackData.IsStackEnabled);
        SNet.Players.Add(stranger);
        SNet.Master = Game.NewPlayer();
        GS_Lobby.OnMasterChanged();
        Assert.True(ResourceStackData.IsStackEnabled);
        // Removed so that later tests see only registered players.
        SNet.Players.Remove(stranger);
    }

    [Fact]
    public void HostMergesSameNameUpToTheCap()
    {
        var host = Spawn(Game.NewHost());
        var carried = Pick(host, "MediPack", 30f);
        var merged = Pick(host, "MediPack", 60f);
        // 30 carried + 60 picked = 90 on the new item, and the old one leaves the level.
        Assert.Equal(90f, merged.pItemData.custom.ammo);
        Assert.Same(merged, Held(host));
        Assert.DoesNotContain(carried, ItemInLevel.InLevel);

        var full = Pick(host, "MediPack", 40f);
        Assert.Equal(100f, full.pItemData.custom.ammo);
        Assert.Contains(merged, ItemInLevel.InLevel);
        // 90 + 40 = 130: the new pack holds the cap of 100, and the old one returns to the level
        // with the remaining 30.
        Assert.Equal(30f, merged.pItemData.custom.ammo);

        var other = Pick(host, "AmmoPack", 50f);
        Assert.Equal(50f, other.pItemData.custom.ammo);
        Assert.Equal(100f, full.pItemData.custom.ammo);
    }

    [Fact]
    public void ResourcePacksCapAtHundredConsumablesAtTheirMaximum()
    {
        var host = Spawn(Game.NewHost());
        Pick(host, "Syringe", 30f, InventorySlot.Consumable, max: 50f);
        Assert.Equal(50f, Pick(host, "Syringe", 40f, InventorySlot.Consumable, max: 50f).pItemData.custom.ammo);

        Pick(host, "ToolRefill", 30f, max: 50f);
        // Resource packs cap at 100 whatever their own maximum, so 30 + 40 = 70 stands, while the
        // consumable above stops at its maximum of 50.
        Assert.Equal(70f, Pick(host, "ToolRefill", 40f, max: 50f).pItemData.custom.ammo);
    }

    [Fact]
    public void ClientPickupIsMergedByTheHost()
    {
        Spawn(Game.NewHost());
        var client = Spawn(Game.NewPlayer());
        Pick(client, "MediPack", 30f);
        var merged = Pick(client, "MediPack", 60f);
        Assert.Same(merged, Held(client));
        Assert.Equal(90f, merged.pItemData.custom.ammo);
        Assert.Same(client, SNet.LocalPlayer);
        Assert.Equal(100f, Pick(client, "MediPack", 40f).pItemData.custom.ammo);
        Assert.Equal(30f, merged.pItemData.custom.ammo);

        SNet.LocalPlayer = new SNet_Player { Lookup = 999 };
        // With an unregistered local player, the newly picked pack stays in the level.
        var unanswered = Pick(SNet.LocalPlayer, "MediPack", 60f);
        Assert.Contains(unanswered, ItemInLevel.InLevel);
    }

    [Fact]
    public void PlacingAnEmptyPackIsBlocked()
    {
        var host = Spawn(Game.NewHost());
        var empty = Pick(host, "MediPack", 0f);
        // A zero-ammo pack can't be placed and stays held, while a 30-ammo one leaves the backpack
        // for the level.
        empty.GetSyncComponent().AttemptPickupInteraction(ePickupItemInteractionType.Place, host);
        Assert.Same(empty, Held(host));

        var pack = Pick(host, "MediPack", 30f);
        pack.GetSyncComponent().AttemptPickupInteraction(ePickupItemInteractionType.Place, host);
        Assert.Null(Held(host));
        Assert.Contains(pack, ItemInLevel.InLevel);
    }

    [Fact]
    public void HostMergesAnyPlayersPickupByGearCrcBelowTheCap()
    {
        Spawn(Game.NewHost());
        var remote = Game.NewPlayer();
        // For a remote player the host merges by gear crc, not name: MediPack and MediKit share
        // crc 7 and make 70, while crc 8 stays at 20.
        Pick(remote, "MediPack", 30f, crc: 7);
        Assert.Equal(70f, Pick(remote, "MediKit", 40f, crc: 7).pItemData.custom.ammo);
        Assert.Equal(20f, Pick(remote, "MediKit", 20f, crc: 8).pItemData.custom.ammo);

        Pick(remote, "MediPack", 100f, crc: 9);
        // A carried pack already at 100 takes nothing, so the new one keeps its 40.
        Assert.Equal(40f, Pick(remote, "MediPack", 40f, crc: 9).pItemData.custom.ammo);
    }
}
