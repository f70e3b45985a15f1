/*
 * Constants identifying the plugin to BepInEx; NAME and GUID hold the same identifier string.
 */
namespace DamageAnalyzer
{
    public static class VersionInfo
    {
        public const string NAME = "Solrelix.DamageAnalyzer";
        public const string AUTHOR = "Taro Example";
        public const string VERSION = "1.0.0";
        public const string GUID = "Solrelix.DamageAnalyzer";
    }
}
