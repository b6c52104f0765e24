// Stand-in setting of the host program: where the root folder is, which culture, which user with which
// rights, the database port and the default schedule. The example host and the tests fill it.
using System.Collections.Generic;
using System.IO;
using Solrovan.Plugins;

namespace Stubs
{
    public static class HostSettings
    {
        public static string RootPath = Path.Combine(Path.GetTempPath(), "host-root");
        public static int Culture = 1033;
        public static string UserName = "operator";
        public static int UserId = 1;
        public static HashSet<string> Rights = new HashSet<string>();
        public static int DbPort = 14330;
        public static string DefaultSchedule;
        public static ValueContainer SettingsRoot = new ValueContainer();

        /// <summary>Points the host at a root folder and loads the settings saved there.</summary>
        public static void UseRoot(string root_path)
        {
            RootPath = root_path;
            SettingsRoot = ValueContainer.LoadFile(Path.Combine(root_path, "settings.xml"));
        }
    }
}
