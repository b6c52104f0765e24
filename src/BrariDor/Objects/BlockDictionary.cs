/*
 * Builds a lookup of schedule blocks for one date, keyed by block start time, from every folder
 * whose name is in the pack's schedule list. CreateDictionary opens each schedule, removes
 * Meltevan items from blocks that match the schedule's Meltevan rules, and records each non-fixed
 * block. It then gives every block at a shared start time the same total length, which is the
 * largest real size plus the pack's service time. GetBlock and HasTraffic only read the result, so
 * they find nothing until CreateDictionary has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solrovan;
using Solrovan.AirSchedule;
using Solrovan.Sys;
namespace BrariDor.Objects
{
    public class BlockDictionary
    {
        private DateTime scheduleDate;
        private List<string> packSchedules = new List<string>();
        private ArrayList scheduleFolders = new ArrayList();
        private int serviceTime;
        private bool notUseServiceTimeWithEmptyBlock;
        /// <summary>
        /// Blocks grouped by start time rounded down to whole seconds. Blocks from different
        /// schedules that start in the same second share one list.
        /// </summary>
        private Dictionary< TimeSpan, List< ScheduleBlock > > blockDictionary = new Dictionary< TimeSpan, List< ScheduleBlock > >();
        private bool handleBlockWithZeroPlanDuration;
        /// <summary>
        /// The pack's service time and two flags are copied here as values, so later changes to the
        /// pack are not seen. The two lists are kept by reference.
        /// </summary>
        public BlockDictionary( DateTime schedDate, List<string> scheds, ArrayList schedFolders, SchedulePack pack )
        {
            scheduleDate = schedDate;
            packSchedules = scheds;
            scheduleFolders = schedFolders;
            serviceTime = pack.ServiceTime;
            notUseServiceTimeWithEmptyBlock = pack.NotUseServiceTimeWithZeroRuntime;
            handleBlockWithZeroPlanDuration = pack.HandleBlockWithZeroPlanDuration;
        }

        /// <summary>
        /// Removes Meltevan elements from every block that is not fixed-start and matches a rule
        /// for its media type. A rule matches when its UserBlockAttrib is empty or the block has a
        /// value for that attribute.
        /// </summary>
        private void RemoveAllMeltevanItems(ISchedule schedule, List<BlockMeltevanType> block_rules)
        {
            foreach (IScheduleBlock block in schedule.Blocks)
            {
                if (block.BlockBehaviour == EBlockBehaviour.FixedStart )
                    continue;

                var hasMatchingRule = block_rules.Exists(x => (x.BlockMediaType == (BlockMediaType)block.Type && String.IsNullOrEmpty(x.UserBlockAttrib))
                    || (x.BlockMediaType == (BlockMediaType)block.Type && block.GetValue( x.UserBlockAttrib ) != null ));
                if (!hasMatchingRule)
                    continue;
                
                // Ids are collected first and removed afterwards, so Elements is never changed
                // while it is being enumerated.
                List<UInt32> indexesOfMeltevanItem = new List<uint>();
                foreach (IMediaElem element in block.Elements)
                {
                    if (element.Comment == XmlHelper.MeltevanElemIdentifier)
                    {
                        indexesOfMeltevanItem.Add(element.IdInScheduleBlock);
                        continue;
                    }
                    if (element.GetAttibutes().Exists(x => x.Name == XmlHelper.MeltevanElemNodeName))
                    {
                        indexesOfMeltevanItem.Add(element.IdInScheduleBlock);
                    }
                }
                if (indexesOfMeltevanItem.Count == 0)
                    continue;
                IScheduleBlockEditable editBlock = block as IScheduleBlockEditable;
                FileEditInfo info = new FileEditInfo();
                info.Operation = "Remove MELTEVAN items";
                info.Reason = "Manual";
                using (Solrovan.AirSchedule.BlockEditSession session = editBlock.BeginEditSession(info))
                {
                    // Removals are applied and committed only if the edit session actually
                    // started; otherwise the block is left as it was.
                    if (session.IsEditInProgress)
                    {
                        foreach (UInt32 item in indexesOfMeltevanItem)
                        {
                            editBlock.RemoveElement(item);
                        }
                        session.EndEdit();
                    }
                }
            }

            // Called once, after all blocks are edited, so time values are refreshed a single time
            // per schedule.
            schedule.UpdateTimeValues(false);
        }

        /// <summary>
        /// Rebuilds the dictionary from scratch on every call. Fixed-start blocks are skipped, and
        /// so are zero-size blocks unless the pack allows them.
        /// </summary>
        public void CreateDictionary()
        {
            blockDictionary.Clear();

            foreach (IScheduleFolder item in scheduleFolders)
            {
                ISchedule schedule = null;
                // Any failure while reading one schedule is logged and the remaining schedules are
                // still processed; the schedule is disposed either way.
                try
                {
                    if (!packSchedules.Contains(item.Name))
                        continue;

                    schedule = item.OpenSchedule(scheduleDate);
                    if (schedule == null)
                        continue;
                    MeltevanSettings settings = new MeltevanSettings();
                    settings.CurrentSchedule = new Schedule(item);
                    settings.Load();
                    RemoveAllMeltevanItems(schedule, settings.Attributes);

                    foreach (IScheduleBlock block in schedule.Blocks)
                    {
                        if (block.BlockBehaviour == EBlockBehaviour.FixedStart )
                            continue;
                        if (!handleBlockWithZeroPlanDuration && block.Size == 0)
                            continue;
                        ScheduleBlock scheduleBlock = new ScheduleBlock();
                        scheduleBlock.ScheduleName = item.Name;
                        // Times are in milliseconds and integer division drops the fraction. For
                        // example, Time 3,601,500 gives 3601 s, which is 01:00:01.
                        scheduleBlock.BlockBegin = new TimeSpan(0, 0, (block.Time / 1000));
                        scheduleBlock.BlockEnd = new TimeSpan(0, 0, ((block.Time + block.Size) / 1000));
                        scheduleBlock.BlockType = (BlockMediaType)block.Type;
                        scheduleBlock.BlockRealtimeSize = new TimeSpan(0, 0, block.RealSize / 1000);

                        // Only the first settings entry for this media type is used. With no
                        // entry, HasTraffic keeps its default value.
                        BlockMeltevanType blockMeltevanType = settings.Attributes.Find(x=>x.BlockMediaType ==scheduleBlock.BlockType);
                        if (blockMeltevanType != null)
                        {
                            foreach (IMediaElem elem in block.Elements)
                            {
                                // The flag is overwritten for each element and the loop stops at
                                // the first commercial element, so it ends up true if any element
                                // has that type.
                                scheduleBlock.HasTraffic = (int)elem.Type == (int)blockMeltevanType.CommercialMediaType;
                                if (scheduleBlock.HasTraffic)
                                    break;
                            }
                        }

                        if (!blockDictionary.ContainsKey(scheduleBlock.BlockBegin))
                            blockDictionary.Add(scheduleBlock.BlockBegin, new List<ScheduleBlock>());
                        blockDictionary[scheduleBlock.BlockBegin].Add(scheduleBlock);
                    }
                    settings.Dispose();
                }
                catch (Exception ex)
                {
                    DebugLog.DoDbgLog("BRARIDOR", "MSG", string.Format("{0}\n{1}", ex.Message, ex.StackTrace), EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
                }
                if (schedule != null)
                {
                    schedule.Dispose();
                }
            }

            foreach (var item in blockDictionary)
            {
                // The list is sorted ascending by real size, so the last entry is the longest
                // block at this start time.
                item.Value.Sort((block1, block2) => block1.BlockRealtimeSize.CompareTo(block2.BlockRealtimeSize));
                if (item.Value.Count == 0)
                    continue;
                ScheduleBlock biggestBlock = item.Value[item.Value.Count - 1];
                TimeSpan itemBlockTimeToFill = new TimeSpan(0, 0, serviceTime);
				// With the flag set, a block that is longest yet has zero real time gets no
				// service time.
				if (notUseServiceTimeWithEmptyBlock && biggestBlock.BlockRealtimeSize.TotalMilliseconds == 0)
                    itemBlockTimeToFill = new TimeSpan(0, 0, 0);
                biggestBlock.BlockTimeToFill = itemBlockTimeToFill;
                TimeSpan totalBlockTime = biggestBlock.BlockRealtimeSize + itemBlockTimeToFill;

                foreach (var subitem in item.Value)
                {
                    if (subitem == biggestBlock)
                        continue;
                    // Each other block is padded up to the shared total. For example, with service
                    // time 5 and sizes 20, 30 and 45 s, the 45 s block gets 5 and the others get
                    // 30 and 20, so each totals 50 s.
                    subitem.BlockTimeToFill = totalBlockTime - subitem.BlockRealtimeSize;
                }
            }
        }

        /// <summary>
        /// The time must equal a stored start second exactly. The first block with that schedule
        /// name and type is returned, or null if there is none.
        /// </summary>
        public ScheduleBlock GetBlock(TimeSpan time, string schedName, BlockMediaType blockType)
        {
            if (!blockDictionary.ContainsKey(time))
                return null;
            return blockDictionary[time].FirstOrDefault(x => x.ScheduleName == schedName && x.BlockType == blockType);
        }

        /// <summary>
        /// True when any schedule has a block of this type at this start time that contains a
        /// commercial element.
        /// </summary>
        public bool HasTraffic(TimeSpan time, BlockMediaType blockType)
        {
            if (!blockDictionary.ContainsKey(time))
                return false;
            return blockDictionary[time].Exists(x => x.HasTraffic && x.BlockType == blockType);
        }
    }
}
