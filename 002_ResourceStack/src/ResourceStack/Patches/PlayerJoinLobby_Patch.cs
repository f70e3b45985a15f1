/*
 * Keeps the master and stacking flags in step with the lobby. The master always turns stacking on
 * for itself. A client turns it off and asks the master, and it stays off until the reply event
 * arrives.
 */
using HarmonyLib;
using Nidhogg.Managers;
using ResourceStack.Data;
using SNetwork;

namespace ResourceStack.Patches
{
    [HarmonyPatch]
    internal static class PlayerJoinLobby_Patch
    {
        [HarmonyPatch(typeof(SNet_SyncManager), nameof(SNet_SyncManager.OnPlayerSpawnedAgent))]
        [HarmonyPostfix]
        private static void SNet_SyncManager__OnPlayerSpawnedAgent__Postfix(SNet_Player player)
        {
            ResourceStackData.IsMaster = SNet.IsMaster;
            if (ResourceStackData.IsMaster)
            {
                ResourceStackData.IsStackEnabled = true;
            }
            else
            {
                // Only the local player's own spawn triggers the query, so other players spawning
                // neither reset the flag nor resend the request.
                if (player == SNet.LocalPlayer)
                {
                    ResourceStackData.IsStackEnabled = false;
                    NetworkingManager.InvokeEvent("ResourceStack_IsEnabled", default(ResourceStackData.IsEnabled), SNet.Master);
                }
            }
        }

        [HarmonyPatch(typeof(GS_Lobby), nameof(GS_Lobby.OnMasterChanged))]
        [HarmonyPostfix]
        private static void GS_Lobby__OnMasterChanged__Postfix()
        {
            ResourceStackData.IsMaster = SNet.IsMaster;
            if (ResourceStackData.IsMaster)
            {
                ResourceStackData.IsStackEnabled = true;
            }
            else
            {
                // Unlike the spawn hook, every master change makes a client reset its flag and
                // query the new master.
                ResourceStackData.IsStackEnabled = false;
                NetworkingManager.InvokeEvent("ResourceStack_IsEnabled", default(ResourceStackData.IsEnabled), SNet.Master);
            }
        }
    }
}
