// Stand-in for the broadcast host's system library (logging, configuration, users, media database,
// media processing): only the members the plug-in calls. Not the host's code.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using Stubs;

namespace Solrovan
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class RequirementAttribute : Attribute
    {
        public RequirementAttribute(string name, string value) { }
    }

    public static class SolrovanEnvironment
    {
        public static Sys.MdbEngineImpl MdbEngineImpl { get; } = new Sys.MdbEngineImpl();
        public static Sys.ConfigurationImpl ConfigurationImpl { get; } = new Sys.ConfigurationImpl();
    }
}

namespace Solrovan.Sys
{
    public enum EVT_LOG_TYPE
    {
        EVT_LOG_TYPE_NONE,
        EVT_LOG_TYPE_WARNING,
        EVT_LOG_TYPE_ERROR,
        EVT_LOG_TYPE_FATAL_ERROR,
        ELT_VERY_IMPORTANT,
        LOG_PROCESS_ABORTED,
        ALL
    }

    /// <summary>Writes the plug-in's log lines to debug.log in the root folder.</summary>
    public static class DebugLog
    {
        private static readonly object sync = new object();

        public static void Register(string module, string description, bool own_file) { }

        public static void DoDbgLog(string module, string kind, string message, EVT_LOG_TYPE type)
        {
            var line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2} {3}: {4}", DateTime.Now, module, kind, type, message);
            lock (sync)
                File.AppendAllText(Path.Combine(Configuration.GetCurrentRootPath(), "debug.log"), line + Environment.NewLine);
        }
    }

    public class ConfigurationImpl
    {
        public string GetCurrentRootPath() { return Configuration.GetCurrentRootPath(); }
    }

    public static class Configuration
    {
        public static string GetCurrentRootPath()
        {
            Directory.CreateDirectory(HostSettings.RootPath);
            return HostSettings.RootPath;
        }

        public static int GetCurrentCulture() { return HostSettings.Culture; }

        /// <summary>The stand-in holds no licences: every check is refused.</summary>
        public static int CheckLicense(string feature) { return 0; }

        /// <summary>Persists the settings nodes to settings.xml in the root folder.</summary>
        public static void SavePrivateParameters()
        {
            HostSettings.SettingsRoot.SaveFile(Path.Combine(GetCurrentRootPath(), "settings.xml"));
        }
    }

    public enum RIGHTS
    {
        RIGHT_CAN_ADD_COMMERCIAL,
        RIGHT_CAN_ADD_NEWS,
        RIGHT_CAN_ADD_PROGRAM,
        RIGHT_CAN_ADD_MUSIC,
        RIGHT_CAN_ADD_BLOCK
    }

    public class User
    {
        public int DbId { get; set; }
        public string Name { get; set; }
    }

    public static class Administration
    {
        public static User CurrentUser
        {
            get { return HostSettings.UserName == null ? null : new User { DbId = HostSettings.UserId, Name = HostSettings.UserName }; }
        }

        public static bool CheckPermission(RIGHTS right, string object_path, string object_kind)
        {
            return HostSettings.Rights.Contains(right.ToString());
        }
    }

    public enum DB_STR_TYPE
    {
        DST_USER_AUTH,
        DB_STR_MOON
    }

    public static class MdbEngine
    {
        public static string GetDbConnectionString(DB_STR_TYPE type)
        {
            return string.Format("Data Source=127.0.0.1,{0};User ID=host;Password=host;Encrypt=false", HostSettings.DbPort);
        }
    }
}
