/*
 * Wraps one BepInEx log source named after the plugin GUID, which the static constructor registers
 * once. Messages are forwarded to it by level.
 */
using BepInEx.Logging;

namespace ResourceStack
{
    internal static class Logs
    {
        private static readonly ManualLogSource _logger;

        static Logs()
        {
            _logger = new ManualLogSource(PluginInfo.PLUGIN_GUID);
            Logger.Sources.Add(_logger);
        }

        private static string Format(object msg)
        {
            return msg.ToString();
        }

        public static void Info(object data)
        {
            _logger.LogMessage(Format(data));
        }

        /// <summary>
        /// Verbose and Debug both write at debug level, so their output can't be told apart in the
        /// log.
        /// </summary>
        public static void Verbose(object data)
        {
            _logger.LogDebug(Format(data));
        }

        public static void Debug(object data)
        {
            _logger.LogDebug(Format(data));
        }

        public static void Error(object data)
        {
            _logger.LogError(Format(data));
        }
    }
}
