// Stand-in for the broadcast host's media database (items of the PH table) and its time stretcher.
// Only the members the plug-in calls. Not the host's code.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Solrovan.Sys
{
    public class RotationLimit
    {
        public bool IsDateLimitActive { get; set; }
        /// <summary>The last day the item may play.</summary>
        public DateTime LastDate { get; set; }
    }

    /// <summary>One attribute value linked to a media item, with the link's schedule order.</summary>
    public class MediaUserAttribute
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public int AttrValId { get; set; }
        public int SchOrder { get; set; }
    }

    /// <summary>One media item of the host's database.</summary>
    public class MediaItem : ICloneable
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string FileName { get; set; }
        public int Type { get; set; }
        public int Freq { get; set; }
        public long Samples { get; set; }
        public int Size { get; set; }
        public long RollIn { get; set; }
        public long RollOut { get; set; }
        public long StartThis { get; set; }
        public long StartNext { get; set; }
        public string MeltevanId { get; set; }
        public List<MediaUserAttribute> UserAttributes { get; set; } = new List<MediaUserAttribute>();
        public RotationLimit RotationLimit { get; set; } = new RotationLimit();
        /// <summary>[weekday, Monday first][hour]: true where the item must not play.</summary>
        public bool[][] DayTimeRestriction { get; set; }

        public object Clone()
        {
            var clone = (MediaItem)MemberwiseClone();
            clone.UserAttributes = new List<MediaUserAttribute>(UserAttributes);
            return clone;
        }

        public bool InRotation { get; set; } = true;

        public bool IsInRotation(long file_time)
        {
            return InRotation && DateTime.FromFileTimeUtc(file_time).Date <= RotationLimit.LastDate.Date;
        }
    }

    /// <summary>Reads media items from the PH table of the database that MdbEngine names.</summary>
    public class MdbEngineImpl
    {
        /// <summary>Runs the query and returns the ids of its first column.</summary>
        public List<int> GetIdsByRequest(string sql)
        {
            var ids = new List<int>();
            Query(sql, null, reader => ids.Add(reader.GetInt32(0)));
            return ids;
        }

        /// <summary>The item of one PH row with its attribute links; null when there is no such row.</summary>
        public MediaItem MdbGetById(int id)
        {
            MediaItem item = null;
            Query("select id, name, FileName, Type, SampleRate, DataSize, RollIn, RollOut, StartThis, StartNext, MeltevanId, " +
                "RotationLimit, IsInRotation, DayTimeRestriction from PH where id = @ID", id, reader => item = new MediaItem
            {
                Id = reader.GetInt32(0),
                Name = reader.GetString(1),
                FileName = Path.Combine(Configuration.GetCurrentRootPath(), reader.GetString(2)),
                Type = reader.GetInt32(3),
                Freq = reader.GetInt32(4),
                Samples = reader.GetInt32(5),
                Size = (int)(reader.GetInt32(5) * 1000L / Math.Max(1, reader.GetInt32(4))),
                RollIn = reader.GetInt32(6),
                RollOut = reader.GetInt32(7),
                StartThis = reader.GetInt32(8),
                StartNext = reader.GetInt32(9),
                MeltevanId = reader.IsDBNull(10) ? null : reader.GetString(10),
                RotationLimit = new RotationLimit { IsDateLimitActive = !reader.IsDBNull(11), LastDate = reader.IsDBNull(11) ? DateTime.MaxValue : reader.GetDateTime(11) },
                InRotation = reader.GetBoolean(12),
                DayTimeRestriction = ParseRestriction(reader.IsDBNull(13) ? "" : reader.GetString(13))
            });
            if (item != null)
                Query("select a.id, a.name, v.name, v.id, l.SCH_ORDER from PH_TO_ATTRVALS l join ATTRIB_VALS v on v.id = l.attrval_id " +
                    "join ATTRIBS a on a.id = v.attr_id where l.ph_id = @ID and v.Deleted = 0", id, reader => item.UserAttributes.Add(new MediaUserAttribute
                {
                    Id = reader.GetInt32(0),
                    Name = reader.GetString(1),
                    Value = reader.GetString(2),
                    AttrValId = reader.GetInt32(3),
                    SchOrder = reader.IsDBNull(4) ? 0 : reader.GetInt32(4)
                }));
            return item;
        }

        /// <summary>Seven ';'-separated days from Monday, each 24 '0'/'1' for the hours; '1': must not play.</summary>
        private static bool[][] ParseRestriction(string text)
        {
            var days = text.Split(';');
            return Enumerable.Range(0, 7).Select(day => Enumerable.Range(0, 24)
                .Select(hour => day < days.Length && hour < days[day].Length && days[day][hour] == '1').ToArray()).ToArray();
        }

        private static void Query(string sql, int? id, Action<SqlDataReader> read)
        {
            using (var connection = new SqlConnection(MdbEngine.GetDbConnectionString(DB_STR_TYPE.DB_STR_MOON)))
            using (var command = new SqlCommand(sql, connection))
            {
                if (id != null)
                    command.Parameters.AddWithValue("@ID", id.Value);
                connection.Open();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        read(reader);
            }
        }
    }

    public class D2MediaStretchParams
    {
        public MediaItem SrcElem { get; set; }
        public string DstFile { get; set; }
        public int PlanDuration { get; set; }
        public double MaxStretch { get; set; }
    }

    /// <summary>
    /// Plain stand-in for the time stretcher (there is no audio here): scales the item's sample
    /// values to the planned duration and copies its file, if any, to the destination.
    /// </summary>
    public static class MediaProcessor
    {
        public static MediaItem DoStretch(D2MediaStretchParams stretch_params)
        {
            var src = stretch_params.SrcElem;
            double playable = src == null ? 0 : src.Samples - src.RollIn - src.RollOut;
            if (src == null || src.Freq == 0 || playable <= 0)
                return null;
            double factor = stretch_params.PlanDuration * (double)src.Freq / 1000 / playable;
            if (Math.Abs(factor - 1) * 100 > stretch_params.MaxStretch + 1e-9)
                return null;
            Directory.CreateDirectory(Path.GetDirectoryName(stretch_params.DstFile));
            if (File.Exists(src.FileName))
                File.Copy(src.FileName, stretch_params.DstFile, true);
            else
                File.WriteAllBytes(stretch_params.DstFile, new byte[0]);
            var stretched = (MediaItem)src.Clone();
            stretched.FileName = stretch_params.DstFile;
            stretched.Samples = (long)Math.Round(src.Samples * factor);
            stretched.Size = (int)Math.Round(src.Size * factor);
            stretched.RollIn = (long)Math.Round(src.RollIn * factor);
            stretched.RollOut = (long)Math.Round(src.RollOut * factor);
            stretched.StartThis = (long)Math.Round(src.StartThis * factor);
            stretched.StartNext = (long)Math.Round(src.StartNext * factor);
            return stretched;
        }
    }
}
