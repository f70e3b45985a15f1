/*
 * Constants naming the plugin; GUID prefixes NAME, and Logs uses GUID as its log source name.
 */
namespace DamageAnalyzer.Entry
{
    public static class PluginInfo
    {
        public const string NAME = "DamageAnalyzer";
        public const string AUTHOR = "Aoi Tanaka";
        public const string VERSION = "1.1.4";
        public const string GUID = "Solrelix." + NAME;
    }
}
