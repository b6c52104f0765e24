/*
 * Serializable group of network schedules plus the processing options used with them: service time
 * and how zero-runtime and zero-plan-duration blocks are handled. BlockDictionary reads these
 * options. The default constructor gives each pack a new GUID id. The copy constructor, which
 * Clone uses, keeps that id and deep-copies every NetworkSchedules entry. Networks and the name
 * lists are worked out again on each call from the current Schedules list.
 */
using System;
using System.Collections.Generic;

namespace BrariDor.Objects
{
    [Serializable]
    public class SchedulePack : ICloneable
    {
        private string packId = String.Empty;
        /// <summary>
        /// Read-only. Only the constructors set it, so a pack and its clones share one id.
        /// </summary>
        public string Id
        {
            get { return packId; }
        }
        
        private string packName = String.Empty;

        public string PackName
        {
            get { return packName; }
            set { packName = value; }
        }

        /// <summary>
        /// Yields the network of each entry in order and skips entries without one. The sequence is
        /// lazy, so it reflects Schedules at the time it is enumerated.
        /// </summary>
        public IEnumerable<Network> Networks
        {
            get
            {
                foreach (var schednetw in schedules)
                {
                    if (schednetw.Network != null)
                        yield return schednetw.Network;
                }
            }
        }

        private int serviceTime;

        public int ServiceTime
        {
            get { return serviceTime; }
            set { serviceTime = value; }
        }

        private bool associatedProc;

        public bool AssociatedProcessing
        {
            get { return associatedProc; }
            set { associatedProc = value; }
        }

        private bool notUseServiceTimeWithZeroRuntime;

        public bool NotUseServiceTimeWithZeroRuntime
        {
            get { return notUseServiceTimeWithZeroRuntime; }
            set { notUseServiceTimeWithZeroRuntime = value; }
        }

        public bool HandleBlockWithZeroPlanDuration { get; set; }
        
        private List<NetworkSchedules> schedules = new List<NetworkSchedules>();

        public List<NetworkSchedules> Schedules
        {
            get { return schedules; }
            set { schedules = value; }
        }
        private string description = String.Empty;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public SchedulePack()
        {
            packId = Guid.NewGuid().ToString();
            HandleBlockWithZeroPlanDuration = false;
        }

        /// <summary>
        /// Scalar fields are copied and each NetworkSchedules is cloned, so edits to the new pack's
        /// schedules leave the source pack unchanged.
        /// </summary>
        public SchedulePack(SchedulePack pack)
        {
            packName = pack.PackName;
            packId = pack.Id;
            associatedProc = pack.AssociatedProcessing;
            description = pack.Description;
            serviceTime = pack.ServiceTime;
            notUseServiceTimeWithZeroRuntime = pack.NotUseServiceTimeWithZeroRuntime;
            HandleBlockWithZeroPlanDuration = pack.HandleBlockWithZeroPlanDuration;
            foreach (var item in pack.Schedules)
            {
                schedules.Add(item.Clone() as NetworkSchedules);
            }
        }
        #region ICloneable Members
        public object Clone()
        {
            return new SchedulePack( this );
        }
        #endregion

        /// <summary>
        /// One name for each non-null network. A network that appears in several entries is listed
        /// once per entry.
        /// </summary>
        public List<string> GetAllNetwoksName()
        {
            List<string> res = new List<string>();
            foreach (Network network in Networks)
            {
                res.Add(network.Name);
            }
            return res;
        }

        /// <summary>
        /// Joins the schedule names of every network entry in order, with no removal of duplicates.
        /// </summary>
        public List<string> GetAllSchedulesName()
        {
            List<string> res = new List<string>();
            foreach (NetworkSchedules item in schedules)
            {
                res.AddRange(item.GetAllSchedulesName());
            }
            return res;
        }
    }
}
