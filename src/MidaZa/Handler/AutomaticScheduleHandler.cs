/*
 * Provides a scheduled-task action that rebuilds chosen schedules for one target day. The extender
 * returns a single BatchHandlerAction. Its argument object holds the schedule names and a day
 * offset, and it is saved to and loaded from a value container. DoProgressive first checks the
 * package manager, then opens the database and reads every schedule folder. For each folder named
 * in the arguments, it loads that folder's settings and runs an XmlEditor over the whole day. The
 * editor's block counts drive the shared progress proxy. Any failure in a folder stops the run
 * with an ActionResultException that names the folder and the date.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;

using D3API.Common.GridEditors;
using D3API.Common.ValueContainer;
using D3API.PropertyGrid;
using BrariDor.DataAccess;
using BrariDor.Objects;
using Solrovan.Actions;
using Solrovan.AirSchedule;
using Solrovan.Helpers;
using Solrovan.Plugins;
using Solrovan.Sys;
using NetHelpers.Localized;


using BrariDor;
namespace MidaZa.Handler
{
    [Extender("ScheduledTasks")]
    [LocalizedDisplayName("ExtenderName_Str", typeof(Properties.Resources))]
    [Solrovan.Helpers.LocalizedDescription("ExtenderDescription_Str", typeof(Properties.Resources))]
    [LocalizedCategory("txt_Task_automation", typeof(Properties.Resources))]
    [LocalizedHelpURI("url_AutomaticScheduleHandler_help", typeof(Properties.Resources))]
    public class AutomaticScheduleHandler : BasePlugin, IActionExtender
    {
        public AutomaticScheduleHandler()
        {
        }
        /// <summary>
        /// The target object is ignored; every call returns a new list holding one new action.
        /// </summary>
        public virtual IEnumerable<IAction> GetActionsFor(object any_object)
        {
            return new List<Solrovan.Actions.IAction>() { new MidaZa.Handler.BatchHandlerAction() };
        }
    }

    public class BatchHandlerAction : IAction, IActionDescription, IActionWithArgs, IProgressiveAction
    {

        /// <summary>
        /// Stored in container nodes as DayOffset, SchedulesCount and
        /// ScheduleElements/Item_i/Schedule. LoadFrom and SaveTo must keep this layout in step.
        /// </summary>
        public class BatchHandlerActionArgs : IVCSerializable, IVCDeserializable, ICloneable
        {
            private int dayOffset;
            private List<String> schedules = new List<String>();
            
            public BatchHandlerActionArgs()
            {
                // The default offset of 1 means the run targets tomorrow; 0 targets today and
                // negative values target past days.
                dayOffset = 1;
            }

            [LocalizedDisplayName("Schedules_Str", "Resources")]
            [D3API.PropertyGrid.LocalizedDescription("SchedulesList_Str", "Resources")]
            [System.ComponentModel.Editor(typeof(ScheduleSelector), typeof(UITypeEditor))]
            [System.ComponentModel.TypeConverter(typeof(D3API.Common.GridEditors.CsvConverter))]
            [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
            public List<String> Schedules { get { return schedules; } set { this.schedules = value; } }

            [LocalizedDisplayName("DayOffset_Str", "Resources")]
            [D3API.PropertyGrid.LocalizedDescription("DayOffsetDescription_Str", "Resources")]
            public int DayOffset
            {
                get { return dayOffset; }
                set { dayOffset = value; }
            }


            #region IVCSerializable Members

            public virtual void LoadFrom(IValueContainer src)
            {
                // A missing DayOffset value falls back to "1", which matches the constructor's
                // default.
                DayOffset = Convert.ToInt32(VCLoader.Load(src, "DayOffset", "1"));
                // Names are read back from Item_0 up to Item_{count-1}, and each one is appended
                // to the current list.
                int count = Convert.ToInt32(src.GetValue("SchedulesCount"));
                IValueContainer cont = src.CreateNode("ScheduleElements","");
                for (int i = 0; i < count; i++)
                {
                    IValueContainer sch_cont = cont.CreateNode(String.Format("Item_{0}", i), "");
                    Schedules.Add((String)sch_cont.GetValue("Schedule"));
                }
            }

            public virtual void SaveTo(IValueContainer dst, ISerializeOptions opt)
            {
                dst.SetValue("DayOffset", DayOffset.ToString());
                // Example: names X and Y are written as SchedulesCount 2, with Item_0/Schedule set
                // to X and Item_1/Schedule set to Y.
                dst.SetValue("SchedulesCount", Schedules.Count);
                IValueContainer sch = dst.CreateNode("ScheduleElements","");
                for (int i = 0; i < Schedules.Count; i++)
                   sch.CreateNode(String.Format("Item_{0}", i),"").SetValue("Schedule", Schedules[i]);

            }

            #endregion

            #region ICloneable
            public object Clone()
            {
                BatchHandlerActionArgs args = new BatchHandlerActionArgs();
                // The list is copied, so editing the clone's Schedules leaves this instance's list
                // unchanged.
                args.Schedules = new List<string>(Schedules);
                args.DayOffset = DayOffset;
                return args;
            }
            #endregion
        }

        #region Private fields
        /// <summary>
        /// Set at the start of each DoProgressive call and written by the XmlEditor event handlers
        /// during that call, so it reflects only the latest run.
        /// </summary>
        ProgressCallbackProxy progress;
        #endregion

        #region C-tor
        public BatchHandlerAction()
        {
            // Registers debug logging under the fixed UID and binds the "Resources" key used by
            // the localized attributes on the argument properties to this assembly's resources.
            DebugLog.Register(this.UID, Properties.Resources.ExtenderDescription_Str, false);
            LocalizedDisplayNameAttribute.SetResourceManager("Resources", MidaZa.Properties.Resources.ResourceManager);
            D3API.PropertyGrid.LocalizedDescriptionAttribute.SetResourceManager("Resources", MidaZa.Properties.Resources.ResourceManager);
        }
        #endregion

        #region IAction Members
        public virtual string UID { get { return "MeltevanBatchProc"; } set { }  }
        public virtual string Title { get { return Properties.Resources.ExtenderName_Str; } }
        public virtual string Description { get { return Properties.Resources.ExtenderDescription_Str; } }

        public bool CanDo(object target, object arguments) { return true; }

        [Solrovan.Requirement("Thread", "Main")]
        public void Do(object target, object arguments) {
            // Runs the same path with a null callback, which is passed to the progress proxy as
            // is.
            DoProgressive(target, arguments, null);
        }
        [Solrovan.Requirement("Thread", "Main")]
        public void DoProgressive(object target, object arguments, IProgressCallback callback) {
            progress = new ProgressCallbackProxy(callback);
            // The cast throws if the arguments are not a BatchHandlerActionArgs, such as the
            // object returned by CreateArgObject.
            BatchHandlerActionArgs args = (BatchHandlerActionArgs)arguments;

            if (MeltevanPackages.PackManager == null)
            {
                // Calling ExecuteEvent with throw_ex set to true logs the message as an error and
                // throws from inside that call.
                ExecuteEvent(Properties.Resources.SchedulePackManagerEmpty_Str, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR, true);
                throw new ActionResultException(Properties.Resources.SchedulePackManagerEmpty_Str);
            }

            MeltevanDbAccessor dbAccessor = new MeltevanDbAccessor(MdbEngine.GetDbConnectionString(DB_STR_TYPE.DB_STR_MOON));
            dbAccessor.CheckConnection();
            // The run stops before any date work if there are no folders at all. The names in
            // args.Schedules are matched against this list later.
            IScheduleFolder[] schedules = ScheduleManager.GetScheduleFolders(true);

            if (schedules.Length == 0)
            {
                ExecuteEvent(Properties.Resources.CurrentSchedulesList_Str, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR, true);
                throw new ActionResultException(Properties.Resources.CurrentSchedulesList_Str);
            }

            // DateTime.Now keeps the time of day. Example: an offset of 2 at 10:00 targets the day
            // after tomorrow at 10:00.
            DateTime date = DateTime.Now.AddDays(args.DayOffset);
            DateTime total_date = date;

            // Because total_date starts equal to date, the loop body runs for exactly one day, the
            // offset date.
            for (; date <= total_date; date = date.AddDays(1))
            {
                ExecuteEvent(string.Format(Properties.Resources.ScheduleProcess_Str, date.ToShortDateString()));
                foreach (IScheduleFolder folder in schedules)
                {
                    try
                    {
                        // Folders not named in the arguments are skipped inside the try block, so
                        // they never produce an error.
                        if (!args.Schedules.Contains(folder.Name))
                            continue;

                        progress.Text = String.Format(Properties.Resources.Schedule_Proc_Str, folder.Name);

                        ExecuteEvent("...");
                        ExecuteEvent(string.Format(Properties.Resources.Schedule_Str, folder.Name));

                        MeltevanSettings settings = new MeltevanSettings();
                        settings.CurrentSchedule = new Schedule((int)folder.DbId, folder.Name, folder.Path);

                        // Settings are loaded from the folder's path; if they cannot be loaded,
                        // the catch below reports the folder and date and stops the run.
                        if (!settings.Load())
                            throw new Exception("Can`t load meltevan settings from path " + folder.Path);

                        // Database data is applied to the settings' attributes before they are
                        // cloned into the Algorithm, so the algorithm works on those updated
                        // values.
                        Helper.ApplyDataToAttributes(settings.Attributes, dbAccessor);

                        XmlEditorContent content = new XmlEditorContent();
                        content.DbAccessor = dbAccessor;
                        content.ScheduleFolder = folder;
                        // The processing window spans the whole day, from 00:00:00 to 23:59:59.
                        content.BegProcSpan = new TimeSpan(0, 0, 0);
                        content.EndProcSpan = new TimeSpan(23, 59, 59);
                        content.Algorithm = new Algorithm(CmnExternalSettings.ExtSettings, date, Helper.CloneAttributeValues(settings.Attributes), true);
                        content.AlgorithmSettings = CmnExternalSettings.ExtSettings;
                        content.Algorithm.OnEvent += ExecuteEvent;
                        content.Date = date;

                        // UseSupportSchedule is checked first, so when both flags are set, only
                        // the folder that names this one as its main schedule is looked up. In
                        // both branches, a zero id yields no support folder.
                        if (content.AlgorithmSettings.UseSupportSchedule)   //является ссылочным расписанием для Main
                        {
                            content.SupportScheduleFolder = schedules.FirstOrDefault(x => x.MainScheduleId == folder.DbId && folder.DbId != 0); //добавляем SupportSchedule
                        }
                        else if (content.AlgorithmSettings.UseSupportScheduleForElements) // если currenSchedule является основным, а supportSchedule его вспомогательным, назначаем SupportSchedule из которого будем брать элементы.
                        {
                            content.SupportScheduleFolder = schedules.FirstOrDefault(x => x.DbId == folder.MainScheduleId && folder.MainScheduleId != 0); //добавляем SupportSchedule
                        }

                        XmlEditor xml_editor = new XmlEditor(content, null);
                        xml_editor.OnReceiveBlocksCount += new ReceiveBlocksCount(OnReceiveBlocksCount);
                        xml_editor.OnReceiveCurrentBlockIndex += new ReceiveCurrentBlockIndex(OnReceiveCurrentBlockIndex);
                        // Each editor event is routed to the shared progress proxy. Blocks count
                        // sets the range, and the current block index sets the position.
                        if (!xml_editor.ChangeXml())
                            throw new Exception("Can`t schedule handle");
                        // Handlers are removed only after ChangeXml succeeds; when an exception is
                        // thrown, the code goes straight to the catch.
                        content.Algorithm.OnEvent -= ExecuteEvent;
                        xml_editor.OnReceiveCurrentBlockIndex -= new ReceiveCurrentBlockIndex(OnReceiveCurrentBlockIndex);
                        xml_editor.OnReceiveBlocksCount -= new ReceiveBlocksCount(OnReceiveBlocksCount);
                    }
                    catch (Exception e)
                    {
                        // Every exception in a folder is wrapped with the folder name and date, so
                        // folders later in the list are not processed.
                        throw new ActionResultException(string.Format(Properties.Resources.LoadingScheduleError_Str, e.Message, folder.Name, date.ToShortDateString()), e);
                    }
                }
            }
        }

        private void OnReceiveCurrentBlockIndex(int blockIndex)
        {
            progress.Position = blockIndex;
        }

        /// <summary>
        /// Resets the progress range to 0 through blockCount, so OnReceiveCurrentBlockIndex
        /// positions fall inside it.
        /// </summary>
        private void OnReceiveBlocksCount(int blockCount)
        {
            progress.From = 0;
            progress.To = blockCount;
        }

        public IActionDescription Info { get { return this; } }
        #endregion

        #region IActionWithArgs Members

        public ICloneable CreateArgObject()
        {
            return new BatchHandlerActionArgs();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Logs under the fixed BatchHandlerAction and PackageHandler tags. The one-argument
        /// overload below logs with no type and never throws.
        /// </summary>
        private void ExecuteEvent(string msg, EVT_LOG_TYPE msgType, bool throw_ex = false)
        {
            DebugLog.DoDbgLog("BatchHandlerAction", "PackageHandler", msg, msgType);
            if (throw_ex)
                throw new ActionResultException(msg);
        }

        private void ExecuteEvent(string msg)
        {
            ExecuteEvent(msg, EVT_LOG_TYPE.EVT_LOG_TYPE_NONE, false);
        }
        #endregion

    }

}
