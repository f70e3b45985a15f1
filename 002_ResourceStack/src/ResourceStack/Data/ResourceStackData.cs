/*
 * Shared state and packet payloads: the lobby patches set the two flags, and the pickup patch
 * reads them.
 */
using SNetwork;
using System.Runtime.InteropServices;

namespace ResourceStack.Data
{
    internal static class ResourceStackData
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct RequestStackItem
        {
            public Player.pItemData data;
        }

        public struct IsEnabled
        {
        }

        public static bool IsStackEnabled = false;

        public static bool IsMaster = false;
    }
}
