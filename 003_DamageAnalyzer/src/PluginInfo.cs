/*
 * Holds compile-time constants for the plugin's unique identifier, name and version.
 */
namespace DamageAnalyzer;

public static class PluginInfo
{
    public const string GUID = "Solrelix.DamageAnalyzer";
    public const string NAME = "DamageAnalyzer";
    public const string VERSION = "1.3.0";
}
