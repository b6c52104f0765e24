/*
 * Keeps the list of schedule packs and stores it with BinaryFormatter in one file under the
 * configuration root. A last-write timestamp stops a save from overwriting a file changed on disk
 * by someone else. LoadPack must run before SavePack for that guard to apply. The Settings class
 * reads and writes the processing options as keys under "BrariDorProcessSettings" in an
 * ExternalSettings node. Its constructor publishes the instance through the static
 * CmnExternalSettings.ExtSettings.
 */
using System;
using System.Collections.Generic;
using Solrovan.Sys;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.IO;

namespace BrariDor.Objects
{
    public class SchedulePackManager
    {
        List<SchedulePack> schedulePacks = new List<SchedulePack>();

        public List<SchedulePack> SchedulePacks
        {
            get { return schedulePacks; }
        }
        
        /// <summary>
        /// Last-write time of the pack file as of this instance's last successful load or save. It
        /// stays null until then.
        /// </summary>
        private DateTime? LastModifySettingsDate;

        private const string SchedulePackFileName = "MeltevanSchedulePacks.ds";

        /// <summary>
        /// Stores the given object itself; AddRange stores clones instead.
        /// </summary>
        public void Add(SchedulePack pack)
        {
            schedulePacks.Add(pack);
        }

        public void AddRange(List<SchedulePack> packs)
        {
            foreach (SchedulePack item in packs)
            {
                Add((SchedulePack)item.Clone());
            }
        }

        public bool Remove(SchedulePack pack)
        {
            return schedulePacks.Remove(pack);
        }

        /// <summary>
        /// Removes only the first pack with this name and returns false when there is none.
        /// </summary>
        public bool Remove(string packName)
        {
            SchedulePack pack = GetPack(packName);
            if (pack == null)
                return false;
            return schedulePacks.Remove(pack);
        }

        public void ClearAll()
        {
            schedulePacks.Clear();
        }

        /// <summary>
        /// Exact, case-sensitive name match; returns the first pack with that name, or null.
        /// </summary>
        public SchedulePack GetPack(string packName)
        {
            return schedulePacks.Find(pack => pack.PackName == packName);
        }
        
        public bool Contains(string packName)
        {
            return schedulePacks.Exists(pack => pack.PackName == packName);
        }

        public void LoadPack()
        {
            // The list is cleared before the file check, so a missing or unreadable file leaves
            // the manager with no packs.
            schedulePacks.Clear();
            // Registered as the shared manager on every load attempt, even if there is no file or
            // reading fails.
            MeltevanPackages.PackManager = this;
            String filepath = String.Format("{0}\\{1}", Configuration.GetCurrentRootPath(), SchedulePackFileName);
            if (!File.Exists(filepath))
                return;
            FileStream fileStream = File.Open(filepath, FileMode.Open, FileAccess.Read);
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new DeserializeBinder();
                // The list is replaced only when deserialization succeeds. On failure the
                // timestamp also keeps its previous value.
                schedulePacks = (List<SchedulePack>)bf.Deserialize(fileStream);
                LastModifySettingsDate = File.GetLastWriteTime(filepath);
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("BRARIDOR", "WARN", ex.Message, EVT_LOG_TYPE.LOG_PROCESS_ABORTED);
            }
            finally
            {
                fileStream.Close();
            }
        }

        public Boolean SavePack()
        {
			String filepath = String.Format("{0}\\{1}", Configuration.GetCurrentRootPath(), SchedulePackFileName);

            // Refuses to overwrite a file that changed on disk since this instance last loaded or
            // saved it. Before the first load or save of an instance no check is made.
            if( File.Exists(filepath) && LastModifySettingsDate != null && LastModifySettingsDate != File.GetLastWriteTime(filepath) )
            {
                MessageBox.Show(String.Format(global::MidaZa.Properties.Resources.RollbackChanges_Str, ""), global::MidaZa.Properties.Resources.Warning_Str, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // FileMode.Create truncates any existing file, so the whole list is rewritten each
            // time.
            using (FileStream fileStream = File.Open(filepath, FileMode.Create, FileAccess.Write))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fileStream, schedulePacks);
            }

            // Recording the new write time lets the next save from this instance pass the change
            // check.
            LastModifySettingsDate = File.GetLastWriteTime(filepath);
            return true;
        }
    }
    /// <summary>
    /// Holds the most recently constructed Settings in a static field. The private constructor
    /// means the class only serves as that holder.
    /// </summary>
    public class CmnExternalSettings
    {
        public static Settings ExtSettings;

        private CmnExternalSettings()
        {
        }
    }

    /// <summary>
    /// Processing options with built-in defaults. Load overwrites only the keys that exist in the
    /// node, so missing keys keep these defaults.
    /// </summary>
    public class Settings
    {
        public double Precision = 0.5;
        public bool ProcessFilledBlocks = false;
        public HandleType HandleType;
        public OrderType Order = OrderType.PositionOrder;
        public bool ShowAttributeSeparationWarning = false;
        public bool UseSupportSchedule = false;
        public bool UseSupportScheduleForElements = false;
        public bool EnableTimeStretch = false;
        public int ElemMinRealtimeForStretch = 30;
        public int MaxStretchValue = 3;
        public StretchMode SelectedStretchMode;
        public TimeStretchAttrs TimeStretchAttrs = new TimeStretchAttrs();
        public SupportScheduleAttrs SupportScheduleAttrs = new SupportScheduleAttrs();
        public bool EnableMagDateLimitRule = false;
        
        ExternalSettings SettingsNode;
        String SettingsPath = "BrariDorProcessSettings";

        /// <summary>
        /// Each new instance replaces the shared CmnExternalSettings.ExtSettings, so the last one
        /// built wins.
        /// </summary>
        public Settings(ExternalSettings settingsNode)
        {
            SettingsNode = settingsNode;
            CmnExternalSettings.ExtSettings = this;
        }

        /// <summary>
        /// Each key is read as "BrariDorProcessSettings\Name". Flags are stored as integers,
        /// converted with ToInt32 and then ToBoolean, so any nonzero value means true. If a value
        /// fails to convert, Load throws, and the fields read before it keep their new values.
        /// </summary>
        public void Load()
        {
            if (SettingsNode == null)
                return;
            object val = null;

            val = SettingsNode.GetValue("" + SettingsPath + "\\" + "Precision" + "");
            if (val != null)
                Precision = Convert.ToDouble(val);

            val = SettingsNode.GetValue("" + SettingsPath + "\\" + "ProcessFilledBlocks" + "");
            if (val != null)
                ProcessFilledBlocks = Convert.ToBoolean(Convert.ToInt32(val));
            val = SettingsNode.GetValue("" + SettingsPath + "\\" + "HandleType" + "");
            if (val != null)
                HandleType = (HandleType)Convert.ToInt32(val);
            val = SettingsNode.GetValue("" + SettingsPath + "\\" + "OrderType" + "");
            if (val != null)
                Order = (OrderType)Convert.ToInt32(val);

            val = SettingsNode.GetValue("" + SettingsPath + "\\" + "ShowAttributeSeparationWarning" + "");
            if (val != null)
                ShowAttributeSeparationWarning = Convert.ToBoolean(Convert.ToInt32(val));

            val = SettingsNode.GetValue("" + SettingsPath + "\\" + "UseSupportSchedule" + "");
            if (val != null)
                UseSupportSchedule = Convert.ToBoolean(Convert.ToInt32(val));
            val = SettingsNode.GetValue("" + SettingsPath + "\\" + "UseSupportScheduleForElements" + "");
            if (val != null)
                UseSupportScheduleForElements = Convert.ToBoolean(Convert.ToInt32(val));

            val = SettingsNode.GetValue("" + SettingsPath + "\\" + "EnableTimeStretch" + "");
            if (val != null)
                EnableTimeStretch = Convert.ToBoolean(Convert.ToInt32(val));

            val = SettingsNode.GetValue("" + SettingsPath + "\\" + "ElemMinRealtimeForStretch" + "");
            if (val != null)
                ElemMinRealtimeForStretch = Convert.ToInt32(val);

            val = SettingsNode.GetValue("" + SettingsPath + "\\" + "MaxStretchValue" + "");
            if (val != null)
                MaxStretchValue = Convert.ToInt32(val);

            val = SettingsNode.GetValue("" + SettingsPath + "\\" + "SelectedStretchMode" + "");
            if (val != null)
                SelectedStretchMode = (StretchMode)Convert.ToInt32(val);

            // The nested attribute groups read their own keys under the same settings path.
            TimeStretchAttrs.Load(SettingsPath, SettingsNode);
            SupportScheduleAttrs.Load(SettingsPath, SettingsNode);

            val = SettingsNode.GetValue("" + SettingsPath + "\\" + "EnableMagDateLimitRule" + "");
            if (val != null)
                EnableMagDateLimitRule = Convert.ToBoolean(Convert.ToInt32(val));
        }

        /// <summary>
        /// Writes every field under the same keys that Load reads. It does nothing when no settings
        /// node was given.
        /// </summary>
        public void Save()
        {
            if (SettingsNode == null)
                return;

            SettingsNode.SetValue("" + SettingsPath + "\\" + "Precision" + "", Precision);
            SettingsNode.SetValue("" + SettingsPath + "\\" + "ProcessFilledBlocks" + "", Convert.ToInt32(ProcessFilledBlocks));
            SettingsNode.SetValue("" + SettingsPath + "\\" + "HandleType" + "", Convert.ToInt32(HandleType));
            SettingsNode.SetValue("" + SettingsPath + "\\" + "OrderType" + "", Convert.ToInt32(Order));

            SettingsNode.SetValue("" + SettingsPath + "\\" + "ShowAttributeSeparationWarning" + "", Convert.ToInt32(ShowAttributeSeparationWarning));

            SettingsNode.SetValue("" + SettingsPath + "\\" + "UseSupportSchedule" + "", Convert.ToInt32(UseSupportSchedule));
            SettingsNode.SetValue("" + SettingsPath + "\\" + "UseSupportScheduleForElements" + "", Convert.ToInt32(UseSupportScheduleForElements));

            SettingsNode.SetValue("" + SettingsPath + "\\" + "EnableTimeStretch" + "", EnableTimeStretch);
            SettingsNode.SetValue("" + SettingsPath + "\\" + "ElemMinRealtimeForStretch" + "", ElemMinRealtimeForStretch);
            SettingsNode.SetValue("" + SettingsPath + "\\" + "MaxStretchValue" + "", MaxStretchValue);
            SettingsNode.SetValue("" + SettingsPath + "\\" + "SelectedStretchMode" + "", Convert.ToInt32(SelectedStretchMode));

            SettingsNode.SetValue("" + SettingsPath + "\\" + "EnableMagDateLimitRule" + "", EnableMagDateLimitRule);

            // The nested groups save under the same path that Load uses for them.
            TimeStretchAttrs.Save(SettingsPath, SettingsNode);
            SupportScheduleAttrs.Save(SettingsPath, SettingsNode);
        }
    }
}
