using System;

namespace BrariDor.Objects
{
    /// <summary>
    /// Plain data for one schedule block: begin, end, real-time size, time to fill, media type,
    /// traffic flag and schedule name.
    /// </summary>
    public class ScheduleBlock
    {
        public TimeSpan BlockBegin;
        public TimeSpan BlockRealtimeSize;
        public TimeSpan BlockEnd;
        public BlockMediaType BlockType;
        public bool HasTraffic;
        public string ScheduleName = String.Empty;
        public TimeSpan BlockTimeToFill;
    }
}
