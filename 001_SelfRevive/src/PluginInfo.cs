/*
 * Plugin name, version and GUID; the GUID names the config file and the log source.
 */
namespace SelfRevive
{
    public static class PluginInfo
    {
        public const string NAME = "SelfRevive";
        public const string AUTHOR = "Aoi Tsukishima";
        public const string VERSION = "1.0.1";
        public const string GUID = $"Solrelix.{NAME}";
    }
}
