/*
 * Forwards plugin messages to a BepInEx log source named after the plugin GUID, which the static
 * constructor creates and registers once before any logging call runs.
 */
using BepInEx.Logging;

namespace DamageAnalyzer
{
    internal static class Logs
    {
        private static readonly ManualLogSource _logger;

        static Logs()
        {
            _logger = new ManualLogSource(Entry.PluginInfo.GUID);
            BepInEx.Logging.Logger.Sources.Add(_logger);
        }

        /// <summary>
        /// Calls ToString directly, so passing null throws NullReferenceException.
        /// </summary>
        private static string Format(object msg)
        {
            return msg.ToString();
        }

        public static void Info(object data)
        {
            // Info writes at BepInEx Message level, while Verbose and Debug both write at Debug
            // level.
            _logger.LogMessage(Format(data));
        }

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
