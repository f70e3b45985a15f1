// Replacement for the Nidhogg networking library: named events delivered in-process. A payload
// reaches the handler registered under its name as received on the target's machine (SNet's
// local player is the target while the handler runs), with the sender's Lookup id.
using System;
using System.Collections.Generic;
using SNetwork;

namespace Nidhogg.Managers
{
    public static class NetworkingManager
    {
        private static readonly Dictionary<string, Delegate> s_handlers = new();

        public static void RegisterEvent<T>(string eventName, Action<ulong, T> onReceive) where T : struct => s_handlers[eventName] = onReceive;

        public static void InvokeEvent<T>(string eventName, T payload, SNet_Player target) where T : struct
        {
            if (target == null || !s_handlers.TryGetValue(eventName, out var handler) || handler is not Action<ulong, T> onReceive) return;
            var sender = SNet.LocalPlayer;
            SNet.LocalPlayer = target;
            try
            {
                onReceive(sender.Lookup, payload);
            }
            finally
            {
                SNet.LocalPlayer = sender;
            }
        }
    }
}
