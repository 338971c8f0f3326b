/*
 * Holds the plugin host shared by static code such as SqlLite.
 */
using GALDALIA.Plugin.Core;

namespace GALDALIA.FenraRen.Plugin.Core
{
    public class StaticHost
    {
        public static IPluginHost Host;
    }
}
