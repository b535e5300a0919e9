/*
 * Common identity that each pipeline plugin interface inherits: a numeric ID and a display name.
 */
namespace org.dorrolio.RetroToolkit
{
    public interface IPlugin
    {
        int getPluginID();
        string getPluginName();
    }
}
