// Stand-in for the broadcast host's schedule store: schedule folders, day schedules kept as XML
// files, blocks and their elements. Only the members the plug-in calls. Not the host's code.
using System;
using System.Collections.Generic;

namespace Solrovan.AirSchedule
{
    public enum EBlockBehaviour
    {
        Normal,
        FixedStart
    }

    public class FileEditInfo
    {
        public string Operation { get; set; }
        public string Reason { get; set; }
    }

    public interface IMediaElemAttribute
    {
        string Name { get; }
        string Value { get; }
    }

    public interface IMediaElem
    {
        string Comment { get; }
        uint IdInScheduleBlock { get; }
        int Type { get; }
        List<IMediaElemAttribute> GetAttibutes();
    }

    public interface IScheduleBlock
    {
        int Type { get; }
        int Time { get; }
        int Size { get; }
        int RealSize { get; }
        EBlockBehaviour BlockBehaviour { get; }
        object GetValue(string name);
        IEnumerable<IMediaElem> Elements { get; }
    }

    public interface IScheduleBlockEditable : IScheduleBlock
    {
        BlockEditSession BeginEditSession(FileEditInfo info);
        void RemoveElement(uint id_in_block);
    }

    public interface ISchedule : IDisposable
    {
        IEnumerable<IScheduleBlock> Blocks { get; }
        string GetAsXML();
        void SetByXML(string xml);
        void UpdateTimeValues(bool notify);
    }

    public interface IScheduleFolder
    {
        uint DbId { get; }
        string Name { get; }
        string Path { get; }
        uint MainScheduleId { get; }
        ISchedule OpenSchedule(DateTime date);
        ISchedule OpenScheduleExclusive(DateTime date);
    }
}

namespace Solrovan.AirSchedule
{
    /// <summary>An edit of one block; ends with EndEdit or, unsaved, with Dispose.</summary>
    public class BlockEditSession : IDisposable
    {
        public bool IsEditInProgress { get; protected set; }
        public virtual void EndEdit() { IsEditInProgress = false; }
        public virtual void Dispose() { IsEditInProgress = false; }
    }
}

