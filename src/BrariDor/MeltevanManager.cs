/*
 * Bundles a settings wrapper and a database accessor, both assigned through properties after
 * construction, and releases the accessor when the manager is disposed.
 */
using System;

using BrariDor.DataAccess;

namespace BrariDor
{
    public class MeltevanManager : IDisposable
    {
        private ExternalSettings settingsNode;
        private MeltevanDbAccessor dbAccessor;

        public MeltevanManager()
        { }

        public ExternalSettings SettingsNode
        {
            get { return settingsNode; }
            set { settingsNode = value; }
        }

        public MeltevanDbAccessor DataAccessor
        {
            get { return dbAccessor; }
            set { dbAccessor = value; }
        }

        /// <summary>
        /// An accessor that was never assigned stays null and is skipped, so Dispose does not
        /// throw.
        /// </summary>
        public void Dispose()
        {
            if (dbAccessor != null)
            {
                dbAccessor.Dispose();
            }
        }
    }
}
