// Stand-in for the host's SQL Server database: creates the schema of Database.sql (and its demo rows)
// in a SQLite file that has no tables yet.
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace Stubs.SqlServer
{
    internal static class Database
    {
        const string DemoMarker = "-- DEMO DATA";

        public static void CreateIfEmpty(SqliteConnection db, bool demoData)
        {
            using (var count = db.CreateCommand())
            {
                count.CommandText = "select count(*) from sqlite_master where type = 'table'";
                if (Convert.ToInt64(count.ExecuteScalar()) > 0) return;
            }
            string sql;
            using (var stream = typeof(Database).Assembly.GetManifestResourceStream("Stubs.SqlServer.Database.sql"))
            using (var reader = new StreamReader(stream))
                sql = reader.ReadToEnd();
            if (!demoData) sql = sql.Substring(0, sql.IndexOf(DemoMarker, StringComparison.Ordinal));
            using (var tx = db.BeginTransaction())
            using (var cmd = db.CreateCommand())
            {
                cmd.Transaction = tx;
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                tx.Commit();
            }
        }
    }
}
