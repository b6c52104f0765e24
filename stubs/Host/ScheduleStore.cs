// Stand-in for the broadcast host's schedule store: one folder per SCHEDULES row, one XML file per
// day ("yyyy-MM-dd.xml", else the folder's "template.xml"), blocks as <root> nodes. Not the host's code.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Solrovan.Sys;
using Stubs;

namespace Solrovan.AirSchedule
{
    public static class ScheduleManager
    {
        public static IScheduleFolder[] GetScheduleFolders(bool only_enabled)
        {
            var folders = new List<IScheduleFolder>();
            using (var connection = new SqlConnection(MdbEngine.GetDbConnectionString(DB_STR_TYPE.DB_STR_MOON)))
            using (var command = new SqlCommand("select id, name, path, MainScheduleId from SCHEDULES order by id", connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        folders.Add(new ScheduleFolder((uint)reader.GetInt32(0), reader.GetString(1),
                            Path.Combine(Configuration.GetCurrentRootPath(), reader.GetString(2)), reader.IsDBNull(3) ? 0 : (uint)reader.GetInt32(3)));
            }
            return folders.ToArray();
        }

        /// <summary>The folder that the host setting names, or null.</summary>
        public static IScheduleFolder GetDefaultSchedule()
        {
            return GetScheduleFolders(true).FirstOrDefault(x => x.Name == HostSettings.DefaultSchedule);
        }
    }

    public class ScheduleFolder : IScheduleFolder
    {
        private static readonly HashSet<string> exclusiveFiles = new HashSet<string>();

        public ScheduleFolder(uint db_id, string name, string path, uint main_schedule_id)
        {
            DbId = db_id;
            Name = name;
            Path = path;
            MainScheduleId = main_schedule_id;
        }

        public uint DbId { get; }
        public string Name { get; }
        public string Path { get; }
        public uint MainScheduleId { get; }

        public ISchedule OpenSchedule(DateTime date)
        {
            return Open(date, false);
        }

        /// <summary>Null while another exclusive opener holds the day.</summary>
        public ISchedule OpenScheduleExclusive(DateTime date)
        {
            return Open(date, true);
        }

        private ISchedule Open(DateTime date, bool exclusive)
        {
            var file = System.IO.Path.Combine(Path, date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + ".xml");
            var source = File.Exists(file) ? file : System.IO.Path.Combine(Path, "template.xml");
            if (!File.Exists(source))
                return null;
            lock (exclusiveFiles)
            {
                if (exclusive && !exclusiveFiles.Add(file))
                    return null;
            }
            return new DaySchedule(file, XDocument.Load(source), exclusive ? () => { lock (exclusiveFiles) exclusiveFiles.Remove(file); } : (Action)null);
        }
    }

    public class DaySchedule : ISchedule
    {
        private readonly string file;
        private readonly Action release;
        private XDocument document;

        public DaySchedule(string file, XDocument document, Action release)
        {
            this.file = file;
            this.document = document;
            this.release = release;
        }

        public IEnumerable<IScheduleBlock> Blocks
        {
            get { return document.Descendants("root").Select(x => new ScheduleBlock(x, this)).ToList(); }
        }

        public string GetAsXML()
        {
            return document.ToString();
        }

        /// <summary>Takes the whole day as XML and saves it; a block marked WasNotModified keeps its stored content.</summary>
        public void SetByXML(string xml)
        {
            var incoming = XDocument.Parse(xml);
            var stored = document.Descendants("root").ToList();
            var blocks = incoming.Descendants("root").ToList();
            for (int i = 0; i < blocks.Count && i < stored.Count; i++)
                if ((int?)blocks[i].Element("WasNotModified") == 1)
                    blocks[i].ReplaceWith(new XElement(stored[i]));
            document = incoming;
            Save();
        }

        /// <summary>Moves a block without a fixed start that would begin before the previous one ends to that end, then saves.</summary>
        public void UpdateTimeValues(bool notify)
        {
            ScheduleBlock previous = null;
            foreach (ScheduleBlock block in Blocks)
            {
                if (previous != null && block.BlockBehaviour != EBlockBehaviour.FixedStart && block.Time < previous.Time + previous.RealSize)
                    block.Node.SetElementValue("Time", previous.Time + previous.RealSize);
                previous = block;
            }
            Save();
        }

        internal void Save()
        {
            document.Save(file);
        }

        public void Dispose()
        {
            release?.Invoke();
        }
    }

    public class ScheduleBlock : IScheduleBlockEditable
    {
        private readonly DaySchedule schedule;

        public ScheduleBlock(XElement node, DaySchedule schedule)
        {
            Node = node;
            this.schedule = schedule;
        }

        internal XElement Node { get; }

        public int Type { get { return (int?)Node.Element("Type") ?? 0; } }
        public int Time { get { return (int?)Node.Element("Time") ?? 0; } }
        public int Size { get { return (int?)Node.Element("Size") ?? 0; } }

        /// <summary>The elements' runtimes, in ms.</summary>
        public int RealSize
        {
            get { return (int)Math.Round(Elements.Cast<MediaElem>().Sum(x => x.Runtime) * 1000); }
        }

        public EBlockBehaviour BlockBehaviour
        {
            get { return (int?)Node.Element("FixedStart") == 1 ? EBlockBehaviour.FixedStart : EBlockBehaviour.Normal; }
        }

        /// <summary>The block's stored user value with that text, or null.</summary>
        public object GetValue(string name)
        {
            return Node.Elements("ValStorage").Elements().FirstOrDefault(x => x.Value == name)?.Value;
        }

        public IEnumerable<IMediaElem> Elements
        {
            get { return Node.Elements("ELEM").Select(x => new MediaElem(x)).ToList(); }
        }

        public BlockEditSession BeginEditSession(FileEditInfo info)
        {
            return new Session(schedule);
        }

        public void RemoveElement(uint id_in_block)
        {
            Node.Elements("ELEM").Where(x => (uint?)x.Element("ID") == id_in_block).Remove();
        }

        private class Session : BlockEditSession
        {
            private readonly DaySchedule schedule;

            public Session(DaySchedule schedule)
            {
                this.schedule = schedule;
                IsEditInProgress = true;
            }

            public override void EndEdit()
            {
                schedule.Save();
                base.EndEdit();
            }
        }
    }

    public class MediaElem : IMediaElem
    {
        private readonly XElement node;

        public MediaElem(XElement node)
        {
            this.node = node;
        }

        public string Comment { get { return (string)node.Element("FONO_INFO")?.Element("FONO_STRING_INFO")?.Element("Comment"); } }
        public uint IdInScheduleBlock { get { return (uint?)node.Element("ID") ?? 0; } }
        public int Type { get { return (int?)node.Element("FONO_INFO")?.Element("Type") ?? 0; } }

        /// <summary>Seconds, as the element's samples, offsets and rate give it, else its size.</summary>
        public double Runtime
        {
            get
            {
                var fono = node.Element("FONO_INFO");
                double freq = (double?)node.Element("Freq") ?? 0;
                if (freq == 0)
                    return ((double?)node.Element("Size") ?? 0) / 1000;
                return (((double?)node.Element("SmplRealSize") ?? 0) - new[] { "RollIn", "RollOut", "StartThis", "StartNext" }.Sum(x => (double?)fono?.Element(x) ?? 0)) / freq;
            }
        }

        public List<IMediaElemAttribute> GetAttibutes()
        {
            return node.Elements("UserAttribs").Elements("ELEM")
                .Select(x => (IMediaElemAttribute)new MediaElemAttribute((string)x.Element("Name"), (string)x.Element("Value"))).ToList();
        }
    }

    public class MediaElemAttribute : IMediaElemAttribute
    {
        public MediaElemAttribute(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public string Value { get; }
    }
}
