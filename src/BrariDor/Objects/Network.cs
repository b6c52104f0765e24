/*
 * Holds a network's id and name, and gets its schedules by handing the network itself to a
 * database accessor; a clone copies both fields.
 */
using System;
using System.Collections.Generic;
using BrariDor.DataAccess;

namespace BrariDor.Objects
{
    /// <summary>
    /// A network of schedules. Stored in the packs file.
    /// </summary>
    [Serializable]
    public class Network : ICloneable
    {
        public Network(int id)
        {
            Id = id;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public List<Schedule> GetSchedulesList(MeltevanDbAccessor dbAccessor)
        {
            // The accessor is given the whole network object, not only its id.
            return dbAccessor.GetSchedulesByNetwork(this);
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
