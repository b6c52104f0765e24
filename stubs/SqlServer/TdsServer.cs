// Stand-in for Microsoft SQL Server: a small TDS 7.4 server on the loopback address that Mono's
// System.Data.SqlClient talks to in clear text (PRELOGIN, LOGIN7, SQL batches, RPC sp_executesql,
// attention), handing the SQL on to SQLite (TSqlRunner) in one database file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace Stubs.SqlServer
{
    public sealed class TdsServer : IDisposable
    {
        const int PacketSize = 4096;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

        readonly TcpListener listener;
        readonly SqliteConnection db;
        readonly TSqlRunner runner;
        readonly List<TcpClient> clients = new List<TcpClient>();
        volatile bool stopped;

        public int Port { get; private set; }

        /// <summary>A SqlClient connection string to this server (any user and password are taken).</summary>
        public string ConnectionString
        {
            get { return "Data Source=127.0.0.1," + Port + ";Initial Catalog=main;User ID=sa;Password=sa;Encrypt=False;Connect Timeout=10"; }
        }

        /// <summary>
        /// Opens (or creates) the SQLite database file, creates the schema when it has no tables (and the demo
        /// rows when demoData is set), and listens on 127.0.0.1:port (0 picks a free port).
        /// </summary>
        public static TdsServer Start(string databaseFile, int port, bool demoData = false)
        {
            return new TdsServer(databaseFile, port, demoData);
        }

        TdsServer(string databaseFile, int port, bool demoData)
        {
            db = new SqliteConnection("Data Source=" + databaseFile);
            db.Open();
            Database.CreateIfEmpty(db, demoData);
            runner = new TSqlRunner(db);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "TdsServer accept" }.Start();
        }

        public void Dispose()
        {
            if (stopped) return;
            stopped = true;
            listener.Stop();
            lock (clients) foreach (var c in clients) c.Close();
            lock (runner) db.Dispose();
        }

        void AcceptLoop()
        {
            while (!stopped)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (clients) clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true, Name = "TdsServer connection" }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            try
            {
                var stream = client.GetStream();
                byte type;
                byte[] msg;
                while (!stopped && (msg = ReadMessage(stream, out type)) != null)
                {
                    var w = new TokenWriter();
                    switch (type)
                    {
                        case 0x12: Prelogin(w); break;
                        // The LOGIN7 body is not read, so any user, password and database are
                        // accepted and the session always starts in main, while SQL Server checks
                        // the login and opens the requested database.
                        case 0x10: Login(w); break;
                        case 0x01: Execute(w, Encoding.Unicode.GetString(msg, HeadersLength(msg), msg.Length - HeadersLength(msg)), null, false); break;
                        case 0x03: Rpc(w, msg); break;
                        case 0x06: w.Done(0xFD, 0x20, 0); break; // attention: the batch is already done
                        default: w.Error("Request type " + type + " is not supported by the stand-in."); w.Done(0xFD, 0x02, 0); break;
                    }
                    Send(stream, w.ToArray());
                }
            }
            catch (Exception) { /* connection closed */ }
            finally
            {
                lock (clients) clients.Remove(client);
                client.Close();
            }
        }

        static byte[] ReadMessage(Stream s, out byte type)
        {
            type = 0;
            var body = new MemoryStream();
            var header = new byte[8];
            while (true)
            {
                if (!ReadFully(s, header, 8)) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                var data = new byte[length - 8];
                if (!ReadFully(s, data, data.Length)) return null;
                body.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0) return body.ToArray();
            }
        }

        static bool ReadFully(Stream s, byte[] buffer, int count)
        {
            for (int read = 0, n; read < count; read += n)
                if ((n = s.Read(buffer, read, count - read)) <= 0) return false;
            return true;
        }

        static void Send(Stream s, byte[] payload)
        {
            int offset = 0, id = 1;
            do
            {
                int n = Math.Min(PacketSize - 8, payload.Length - offset);
                bool last = offset + n == payload.Length;
                var packet = new byte[n + 8];
                packet[0] = 0x04; // tabular result
                packet[1] = (byte)(last ? 1 : 0);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = (byte)id++;
                Buffer.BlockCopy(payload, offset, packet, 8, n);
                s.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < payload.Length);
            s.Flush();
        }

        static int HeadersLength(byte[] msg) { return msg.Length >= 4 ? BitConverter.ToInt32(msg, 0) : 0; }

        static void Prelogin(TokenWriter w)
        {
            // options: VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS; then the data
            byte[][] data = { new byte[] { 12, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int offset = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                w.U8((byte)i); w.U8((byte)(offset >> 8)); w.U8((byte)offset); w.U8(0); w.U8((byte)data[i].Length);
                offset += data[i].Length;
            }
            w.U8(0xFF);
            foreach (var d in data) w.Bytes(d);
        }

        static void Login(TokenWriter w)
        {
            w.EnvChange(1, "main", "master");
            w.U8(0xE3); w.U16(8); w.U8(7); w.U8(5); w.Bytes(Collation); w.U8(0); // collation
            w.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
            var name = Encoding.Unicode.GetBytes("Microsoft SQL Server");
            w.U8(0xAD); // LOGINACK
            w.U16((ushort)(1 + 4 + 1 + name.Length + 4));
            w.U8(1);
            w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
            w.U8((byte)(name.Length / 2)); w.Bytes(name);
            w.Bytes(new byte[] { 12, 0, 0x07, 0xD0 });
            w.Done(0xFD, 0, 0);
        }

        void Rpc(TokenWriter w, byte[] msg)
        {
            var r = new BinaryReader(new MemoryStream(msg), Encoding.Unicode);
            r.BaseStream.Position = HeadersLength(msg);
            int nameLength = r.ReadUInt16();
            // Of procedures called by id only 10 is taken as sp_executesql; other ids and every
            // procedure name but sp_executesql end in a not-found error, while SQL Server runs
            // them.
            string proc = nameLength == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "?") : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
            r.ReadUInt16(); // option flags
            var values = new List<KeyValuePair<string, object>>();
            try
            {
                while (r.BaseStream.Position < msg.Length)
                {
                    string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                    r.ReadByte(); // status flags
                    values.Add(new KeyValuePair<string, object>(name, ParamReader.Read(r)));
                }
            }
            catch (NotSupportedException ex) { w.Error(ex.Message); w.Done(0xFE, 0x02, 0); return; }
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count < 1 || !(values[0].Value is string))
            {
                w.Error("Could not find stored procedure '" + proc + "'.");
                w.Done(0xFE, 0x02, 0);
                return;
            }
            var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // The second value, the parameter definition list, is skipped, so declared parameter
            // types are not applied, and no OUTPUT parameter values are sent back, while SQL
            // Server returns them after the batch.
            foreach (var kv in values.Skip(2)) parameters[kv.Key] = kv.Value;
            Execute(w, (string)values[0].Value, parameters, true);
        }

        void Execute(TokenWriter w, string sql, Dictionary<string, object> parameters, bool rpc)
        {
            var results = new List<StatementResult>();
            string error = null;
            // One lock and one SQLite connection serve all clients, so batches run one at a time
            // and share any state of that connection, where SQL Server gives each connection its
            // own session.
            lock (runner)
            {
                try { runner.Run(sql, parameters, results); }
                catch (TSqlException ex) { error = ex.Message; }
                catch (Exception ex) { error = ex.GetType().Name + ": " + ex.Message; }
            }
            byte done = rpc ? (byte)0xFF : (byte)0xFD;
            foreach (var res in results)
            {
                if (res.Names != null)
                {
                    try { w.Bytes(ResultSet(res)); }
                    catch (Exception ex) { error = "Conversion failed: " + ex.Message; break; }
                }
                w.Done(done, (ushort)(res.Count >= 0 ? 0x11 : 0x01), res.Count >= 0 ? res.Count : 0);
            }
            if (error != null) w.Error(error);
            if (rpc)
            {
                w.U8(0x79); w.I32(error == null ? 0 : -6); // RETURNSTATUS
                w.Done(0xFE, (ushort)(error == null ? 0 : 0x02), 0);
            }
            else w.Done(0xFD, (ushort)(error == null ? 0 : 0x02), 0);
        }

        // ---- result sets ----

        enum Kind { Int, BigInt, Bit, Float, Numeric, DateTime, NVarChar, NVarCharMax }

        static byte[] ResultSet(StatementResult res)
        {
            int n = res.Names.Length;
            var kinds = new Kind[n];
            var scales = new byte[n];
            var w = new TokenWriter();
            w.U8(0x81); w.U16((ushort)n); // COLMETADATA
            for (int i = 0; i < n; i++)
            {
                kinds[i] = KindOf(res.DeclTypes[i], res.Rows.Select(row => row[i]).Where(v => v != null && !(v is DBNull)).ToList(), out scales[i]);
                w.I32(0); w.U16(0x0001); // user type, flags: nullable
                switch (kinds[i])
                {
                    case Kind.Int: w.U8(0x26); w.U8(4); break;
                    case Kind.BigInt: w.U8(0x26); w.U8(8); break;
                    case Kind.Bit: w.U8(0x68); w.U8(1); break;
                    case Kind.Float: w.U8(0x6D); w.U8(8); break;
                    // Numeric columns always go out with precision 38 and the scale taken from the
                    // returned values, while SQL Server sends the column's declared precision and
                    // scale.
                    case Kind.Numeric: w.U8(0x6C); w.U8(17); w.U8(38); w.U8(scales[i]); break;
                    case Kind.DateTime: w.U8(0x6F); w.U8(8); break;
                    case Kind.NVarChar: w.U8(0xE7); w.U16(8000); w.Bytes(Collation); break;
                    case Kind.NVarCharMax: w.U8(0xE7); w.U16(0xFFFF); w.Bytes(Collation); break;
                }
                w.BVarChar(res.Names[i]);
            }
            foreach (var row in res.Rows)
            {
                w.U8(0xD1); // ROW
                for (int i = 0; i < n; i++) WriteValue(w, kinds[i], scales[i], row[i] is DBNull ? null : row[i]);
            }
            return w.ToArray();
        }

        static Kind KindOf(string declType, List<object> values, out byte scale)
        {
            scale = 0;
            string d = (declType ?? "").ToUpperInvariant();
            object first = values.FirstOrDefault();
            Kind k;
            // Types come from the SQLite declared type and the values: SMALLINT and TINYINT
            // columns go out as int, read by SqlClient as Int32 rather than Int16 or Byte, and
            // REAL as an 8-byte float, read as Double rather than the Single SQL Server sends.
            if (d.Contains("BIGINT")) k = Kind.BigInt;
            else if (d.Contains("INT")) k = Kind.Int;
            else if (d.Contains("BIT") || d.Contains("BOOL")) k = Kind.Bit;
            else if (d.Contains("CHAR") || d.Contains("TEXT") || d.Contains("CLOB")) k = Kind.NVarChar;
            else if (d.Contains("REAL") || d.Contains("FLOA") || d.Contains("DOUB")) k = Kind.Float;
            else if (d.Contains("DATE") || d.Contains("TIME")) k = Kind.DateTime;
            else if (d.Contains("NUM") || d.Contains("DEC") || d.Contains("MONEY")) k = Kind.Numeric;
            else if (first is string) k = Kind.NVarChar;
            else if (first is double || first is decimal) k = Kind.Numeric; // an expression such as IDENT_CURRENT
            else if (first is bool) k = Kind.Bit;
            else if (first is DateTime) k = Kind.DateTime;
            else k = Kind.Int;
            if (k == Kind.Int && values.Any(v => v is long && ((long)v > int.MaxValue || (long)v < int.MinValue))) k = Kind.BigInt;
            if (k == Kind.NVarChar && values.Any(v => Convert.ToString(v, CultureInfo.InvariantCulture).Length > 4000)) k = Kind.NVarCharMax;
            if (k == Kind.Numeric)
                foreach (var v in values)
                    scale = Math.Max(scale, Math.Min((byte)10, (byte)((decimal.GetBits(Convert.ToDecimal(v, CultureInfo.InvariantCulture))[3] >> 16) & 0xFF)));
            return k;
        }

        static void WriteValue(TokenWriter w, Kind kind, byte scale, object v)
        {
            var c = CultureInfo.InvariantCulture;
            switch (kind)
            {
                case Kind.Int:
                    if (v == null) w.U8(0); else { w.U8(4); w.I32(Convert.ToInt32(v, c)); }
                    break;
                case Kind.BigInt:
                    if (v == null) w.U8(0); else { w.U8(8); w.Bytes(BitConverter.GetBytes(Convert.ToInt64(v, c))); }
                    break;
                case Kind.Bit:
                    if (v == null) w.U8(0); else { w.U8(1); w.U8((byte)(Convert.ToBoolean(v, c) ? 1 : 0)); }
                    break;
                case Kind.Float:
                    if (v == null) w.U8(0); else { w.U8(8); w.Bytes(BitConverter.GetBytes(Convert.ToDouble(v, c))); }
                    break;
                case Kind.Numeric:
                    if (v == null) { w.U8(0); break; }
                    var m = decimal.Truncate(decimal.Round(Convert.ToDecimal(v, c), scale) * (decimal)Math.Pow(10, scale));
                    var bits = decimal.GetBits(m);
                    w.U8(17); w.U8((byte)(m < 0 ? 0 : 1));
                    w.I32(bits[0]); w.I32(bits[1]); w.I32(bits[2]); w.I32(0);
                    break;
                case Kind.DateTime:
                    if (v == null) { w.U8(0); break; }
                    var t = Convert.ToDateTime(v, c);
                    w.U8(8);
                    w.I32((t.Date - new DateTime(1900, 1, 1)).Days);
                    w.I32((int)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                case Kind.NVarChar:
                    if (v == null) { w.U16(0xFFFF); break; }
                    var s = Encoding.Unicode.GetBytes(Convert.ToString(v, c));
                    w.U16((ushort)s.Length); w.Bytes(s);
                    break;
                case Kind.NVarCharMax:
                    if (v == null) { w.Bytes(BitConverter.GetBytes(ulong.MaxValue)); break; }
                    var b = Encoding.Unicode.GetBytes(Convert.ToString(v, c));
                    w.Bytes(BitConverter.GetBytes((ulong)b.Length));
                    if (b.Length > 0) { w.I32(b.Length); w.Bytes(b); }
                    w.I32(0);
                    break;
            }
        }

        sealed class TokenWriter
        {
            readonly MemoryStream ms = new MemoryStream();
            public void U8(byte b) { ms.WriteByte(b); }
            public void U16(ushort v) { U8((byte)v); U8((byte)(v >> 8)); }
            public void I32(int v) { Bytes(BitConverter.GetBytes(v)); }
            public void Bytes(byte[] b) { ms.Write(b, 0, b.Length); }
            public void BVarChar(string s) { U8((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
            public void USVarChar(string s) { U16((ushort)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
            public byte[] ToArray() { return ms.ToArray(); }

            public void Done(byte token, ushort status, long count)
            {
                U8(token); U16(status); U16(0); Bytes(BitConverter.GetBytes(count));
            }

            public void EnvChange(byte type, string newValue, string oldValue)
            {
                U8(0xE3); U16((ushort)(3 + 2 * (newValue.Length + oldValue.Length)));
                U8(type); BVarChar(newValue); BVarChar(oldValue);
            }

            public void Error(string message)
            {
                if (message.Length > 2000) message = message.Substring(0, 2000);
                const string server = "stand-in";
                U8(0xAA);
                U16((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
                // Every error carries number 50000 whatever its cause, while SQL Server sends the
                // number of the actual error, such as 2627 for a primary key violation, so
                // SqlException.Number differs here.
                I32(50000); U8(1); U8(16); // number, state, class 16: a user error, so SqlException
                USVarChar(message); BVarChar(server); BVarChar(""); I32(1);
            }
        }
    }
}
