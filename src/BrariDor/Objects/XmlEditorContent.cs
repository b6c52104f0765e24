/*
 * Bundles the inputs of one processing run (data access, block dictionary, time window, schedule
 * folders, algorithm, date and settings) as public fields with no logic.
 */
using System;

using Solrovan.AirSchedule;
using BrariDor.DataAccess;

namespace BrariDor.Objects
{
    public class XmlEditorContent
    {
        public MeltevanDbAccessor DbAccessor;
        public BlockDictionary BlockDictionary;
        public TimeSpan BegProcSpan;
        public TimeSpan EndProcSpan;
        public IScheduleFolder ScheduleFolder;
        public IScheduleFolder SupportScheduleFolder;
        public Algorithm Algorithm; 
        public DateTime Date;
        public Settings AlgorithmSettings;
    }
}
