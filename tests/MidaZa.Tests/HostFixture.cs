using System;
using System.Collections.Generic;
using System.IO;
using Solrovan.Plugins;
using Stubs;
using Stubs.SqlServer;
using Xunit;

namespace MidaZa.Tests
{
    /// <summary>
    /// A fresh host for one test: an empty root folder, settings, and the SQL Server stand-in on a
    /// free loopback port with a new database (the demo data when asked). Tests that use it belong
    /// to the "Host" collection, so they do not run at the same time.
    /// </summary>
    public sealed class TestHost : IDisposable
    {
        public TestHost(bool demoData = true)
        {
            Root = Path.Combine(Path.GetTempPath(), "midaza-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Server = TdsServer.Start(Path.Combine(Root, "test.db"), 0, demoData);
            HostSettings.UseRoot(Root);
            HostSettings.DbPort = Server.Port;
            HostSettings.Rights = new HashSet<string>();
            HostSettings.DefaultSchedule = null;
        }

        public string Root { get; }

        public TdsServer Server { get; }

        public string ConnectionString
        {
            get { return Server.ConnectionString; }
        }

        /// <summary>The day file of a schedule folder under Schedules in the root.</summary>
        public string DayFile(string folder, DateTime date)
        {
            return Path.Combine(Root, "Schedules", folder, date.ToString("yyyy-MM-dd") + ".xml");
        }

        /// <summary>Runs SQL with the values as @p0, @p1, ... and returns the first value of its result.</summary>
        public object Sql(string text, params object[] values)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(ConnectionString))
            using (var command = new System.Data.SqlClient.SqlCommand(text, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            System.Data.SqlClient.SqlConnection.ClearAllPools();
            Server.Dispose();
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("Host", DisableParallelization = true)]
    public class HostCollection
    {
    }
}
