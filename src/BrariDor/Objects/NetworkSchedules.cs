/*
 * Serializable pairing of one Network with the Schedule objects that belong to it. It can list
 * schedule names and be deep-copied, and SchedulePack uses both when it is copied or queried.
 */
using System;
using System.Collections.Generic;
namespace BrariDor.Objects
{
    [Serializable]
    public class NetworkSchedules : ICloneable
    {
        private Network network;

        public Network Network
        {
            get { return network; }
            set { network = value; }
        }
        private List<Schedule> schedules = new List<Schedule>();

        public List<Schedule> Schedules
        {
            get { return schedules; }
            set { schedules = value; }
        }

        public NetworkSchedules()
        {
        }

        /// <summary>
        /// Names come back in list order and duplicates are kept.
        /// </summary>
        public List<string> GetAllSchedulesName()
        {
            List<string> res = new List<string>();
            foreach (Schedule item in Schedules)
            {
                res.Add(item.Name);
            }
            return res;
        }

        #region ICloneable Members

        public object Clone()
        {
            NetworkSchedules newNetworkSchedules = new NetworkSchedules();
            // A null network stays null in the copy. Otherwise the network and every schedule are
            // cloned, so the copy shares no objects with the source.
            if (network != null)
            {
                newNetworkSchedules.Network = network.Clone() as Network;
            }
            foreach (Schedule item in schedules)
            {
                newNetworkSchedules.Schedules.Add(item.Clone() as Schedule);
            }
            return newNetworkSchedules;
        }
        
        #endregion
    }
}
