/*
 * Constants identifying the plugin; GUID also names its Harmony instance.
 */
namespace Solrelix.ResourceStack;
public static class PluginInfo 
{
	public const string GUID = "Solrelix.ResourceStack";
	public const string NAME = "ResourceStack";
	public const string VERSION = "2.1.0";
}
