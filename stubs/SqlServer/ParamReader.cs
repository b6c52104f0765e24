// Stand-in for SQL Server's reading of RPC parameters: the TYPE_INFO and value of one parameter as
// SqlClient sends it (nvarchar/varchar, int/bigint/smallint/tinyint, bit, float, decimal, datetime,
// uniqueidentifier, varbinary), as a .NET value (null for NULL).
using System;
using System.IO;
using System.Text;

namespace Stubs.SqlServer
{
    internal static class ParamReader
    {
        public static object Read(BinaryReader r)
        {
            byte type = r.ReadByte();
            switch (type)
            {
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                case 0x6F: // DATETIMN
                case 0x24: // GUID
                    {
                        r.ReadByte();
                        int len = r.ReadByte();
                        if (len == 0) return null;
                        var b = r.ReadBytes(len);
                        if (type == 0x68) return b[0] != 0;
                        if (type == 0x24) return new Guid(b);
                        if (type == 0x6D) return len == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                        if (type == 0x6F)
                            return len == 4
                                ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2))
                                : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3));
                        return len == 1 ? b[0] : len == 2 ? BitConverter.ToInt16(b, 0) : len == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
                    }
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                    {
                        r.ReadByte(); r.ReadByte();
                        byte scale = r.ReadByte();
                        int len = r.ReadByte();
                        if (len == 0) return null;
                        bool positive = r.ReadByte() == 1;
                        var m = new byte[16];
                        Array.Copy(r.ReadBytes(len - 1), m, len - 1);
                        return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), !positive, scale);
                    }
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                case 0xA7: // VARCHAR
                case 0xAF: // CHAR
                case 0xA5: // VARBINARY
                case 0xAD: // BINARY
                    {
                        int max = r.ReadUInt16();
                        bool binary = type == 0xA5 || type == 0xAD;
                        if (!binary) r.ReadBytes(5); // collation
                        byte[] data = max == 0xFFFF ? ReadPlp(r) : ReadShort(r);
                        if (data == null || binary) return data;
                        // VARCHAR and CHAR bytes are decoded as ISO-8859-1 here whatever collation
                        // the parameter carries, while SQL Server uses the code page of that
                        // collation.
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(data) : Encoding.GetEncoding(28591).GetString(data);
                    }
                default:
                    // Other types SqlClient can send, such as date, time, datetime2 or money, end
                    // here in an exception, while SQL Server accepts them.
                    throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported by the stand-in.");
            }
        }

        static byte[] ReadShort(BinaryReader r)
        {
            int len = r.ReadUInt16();
            return len == 0xFFFF ? null : r.ReadBytes(len);
        }

        static byte[] ReadPlp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (int chunk; (chunk = r.ReadInt32()) != 0;) ms.Write(r.ReadBytes(chunk), 0, chunk);
            return ms.ToArray();
        }
    }
}
