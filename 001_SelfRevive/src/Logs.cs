/*
 * Wraps a single BepInEx log source named by the plugin GUID, which the static constructor
 * registers once. Each method writes the argument's ToString at a given level; Verbose and Debug
 * both log at debug level.
 */
using BepInEx.Logging;

namespace SelfRevive
{
    internal static class Logs
    {
        private static readonly ManualLogSource _logger;

        static Logs()
        {
            _logger = new ManualLogSource(PluginInfo.GUID);
            Logger.Sources.Add(_logger);
        }

        private static string Format(object msg) => msg.ToString();

        public static void Info(object data) => _logger.LogMessage(Format(data));

        public static void Verbose(object data) => _logger.LogDebug(Format(data));

        public static void Debug(object data) => _logger.LogDebug(Format(data));

        public static void Error(object data) => _logger.LogError(Format(data));

    }
}
