using Digispot.AirSchedule;
using System;

namespace BrariDor.Objects
{
    /// <summary>
    /// Bundles the inputs of one schedule-editing run. It is a plain field container with no checks
    /// or defaults.
    /// </summary>
    public class XmlEditorContent
    {
        public DataAccess.MeltevanDbAccessor DbAccessor;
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
