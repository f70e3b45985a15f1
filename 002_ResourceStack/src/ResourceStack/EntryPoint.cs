/*
 * Starts the plugin by registering three networked events and then applying every Harmony patch in
 * the assembly. Two of the events form a handshake: a client asks the master whether stacking is
 * on, and the master's reply turns the client's flag on. The third event is a request channel
 * through which a client asks the master to stack an item it is picking up.
 */
using BepInEx;
using BepInEx.Unity.IL2CPP;
using HarmonyLib;
using Nidhogg.Managers;
using ResourceStack.Data;
using ResourceStack.Utils;
using SNetwork;

namespace ResourceStack
{
    [BepInDependency("com.kasuromi.nidhogg", BepInDependency.DependencyFlags.HardDependency)]
    [BepInPlugin(PluginInfo.PLUGIN_GUID, PluginInfo.PLUGIN_NAME, PluginInfo.PLUGIN_VERSION)]
    public class EntryPoint : BasePlugin
    {
        public override void Load()
        {
            RegisterEventsInNidhogg();
            new Harmony(PluginInfo.PLUGIN_GUID).PatchAll();
            Logs.Info("OK");
        }

        private void RegisterEventsInNidhogg()
        {
            // The reply carries no data, and receiving it from any sender is what sets the flag.
            NetworkingManager.RegisterEvent<ResourceStackData.IsEnabled>("ResourceStack_IsEnabled_Reply", delegate
            {
                ResourceStackData.IsStackEnabled = true;
            });
            NetworkingManager.RegisterEvent<ResourceStackData.IsEnabled>("ResourceStack_IsEnabled", delegate(ulong senderId, ResourceStackData.IsEnabled packet)
            {
                // Requests from senders that can't be resolved to a player are ignored, so no
                // reply is sent.
                if (!SNet.TryGetPlayer(senderId, out var player) || player == null)
                {
                    return;
                }
                NetworkingManager.InvokeEvent("ResourceStack_IsEnabled_Reply", default(ResourceStackData.IsEnabled), player);
            });
            NetworkingManager.RegisterEvent<ResourceStackData.RequestStackItem>("ResourceStack_RequestStackItem", delegate(ulong senderId, ResourceStackData.RequestStackItem packet)
            {
                if (!SNet.TryGetPlayer(senderId, out var player) || player == null)
                {
                    return;
                }
                ResourceStackInteractions.TryStackItem(packet.data, player);
            });
        }
    }
}
