/*
 * Constants that identify the plugin; the GUID also names the Harmony instance and the log source.
 */
namespace ResourceStack
{
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "Solrelix.ResourceStack";
        public const string PLUGIN_NAME = "ResourceStack";
        public const string PLUGIN_VERSION = "1.0.2";
        public const string AUTHOR = "山田 太郎";
    }
}
