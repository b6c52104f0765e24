using System;
using Solrovan.AirSchedule;

namespace BrariDor.Objects
{
    /// <summary>
    /// A day schedule of the host: its database id, name and folder. Stored in the packs file.
    /// </summary>
    [Serializable]
    public class Schedule : ICloneable
    {
        public Schedule()
        {
        }

        public Schedule(IScheduleFolder folder)
            : this((int)folder.DbId, folder.Name, folder.Path)
        {
        }

        public Schedule(int id, string name, string path)
        {
            Id = id;
            Name = name;
            Path = path;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
