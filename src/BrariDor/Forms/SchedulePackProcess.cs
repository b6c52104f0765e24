/*
 * Dialog that lets the user pick one schedule pack by name plus a start date and a stop date. The
 * constructor fills the drop-down from the pack manager, then restores the last chosen pack name
 * from the manager's settings node. Closing the form writes the current choice back to that node.
 * Callers read PackName, StartDate and StopDate after an OK result. The date handler keeps the
 * start from falling after the stop.
 */
using System;
using System.Windows.Forms;

namespace BrariDor.Forms
{
    public partial class SchedulePackProcess : Form
    {
        private MeltevanManager Manager;
        /// <summary>
        /// Key prefix under the settings node; the pack name is stored at this prefix followed by
        /// \PackName.
        /// </summary>
        private string SettingsPath = "SchedulePackProcessSettings";
        public SchedulePackProcess(MeltevanManager manager, Objects.SchedulePackManager packManager)
        {
            InitializeComponent();
            Manager = manager;
            foreach (Objects.SchedulePack pack in packManager.SchedulePacks)
            {
                PacketsDropDown.Items.Add(pack.PackName);
            }
            LoadSettings();
        }
        public string PackName
        {
            get
            {
                // Null when nothing is selected in the drop-down.
                return (string) PacketsDropDown.SelectedItem;
            }
        }
        public DateTime StartDate
        {
            get
            {
                // The time of day is dropped, so comparisons and callers see whole days only.
                return ProcessStartPicker.Value.Date;
            }
        }
        public DateTime StopDate
        {
            get
            {
                return ProcessStopPicker.Value.Date;
            }
        }
        private void StartProcessButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            StartProcessButton.Enabled = (PacketsDropDown.SelectedItem != null);
        }
        private void OnDateValueChanged(object sender, EventArgs e)
        {
            // If moving either picker puts the start after the stop, the stop is pulled up to the
            // start. For example, start on the 5th and stop on the 3rd leaves both on the 5th.
            if (StartDate > StopDate)
            {
                ProcessStopPicker.Value = ProcessStartPicker.Value;
            }
        }
        private void LoadSettings()
        {
            if (Manager.SettingsNode == null)
            {
                return;
            }
            var value = Manager.SettingsNode.GetValue(String.Format("{0}\\PackName", SettingsPath));
            if ((value != null) && (PacketsDropDown.Items.Count > 0))
            {
                PacketsDropDown.SelectedItem = Convert.ToString(value);
            }
            // With no settings node, the early return skips this and the pickers keep their
            // initial values. Otherwise both pickers start on tomorrow's date.
            ProcessStopPicker.Value = DateTime.Now.AddDays(1).Date;
            ProcessStartPicker.Value = ProcessStopPicker.Value;
        }
        private void SaveSettings()
        {
            if (Manager.SettingsNode == null)
            {
                return;
            }
            if (PacketsDropDown.SelectedItem == null)
            {
                return;
            }
            // Only a non-null selection is saved, so closing with nothing chosen keeps the
            // previously stored name.
            Manager.SettingsNode.SetValue(String.Format("{0}\\PackName", SettingsPath), PacketsDropDown.SelectedItem);
        }
        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            // This runs on every close, including Cancel, so the pack choice is stored either way.
            SaveSettings();
        }
    }
}
