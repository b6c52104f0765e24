using BrariDor.Objects;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BrariDor.Forms
{
    public partial class NetworkShedulesEditor : Form
    {
        private MeltevanManager meltevanManager;
        private NetworkSchedules networkShedules;

        List<Network> networks = new List<Network>();
        List<Schedule> networkSchedules = new List<Schedule>();

        public NetworkShedulesEditor(MeltevanManager manager, NetworkSchedules ns, List<Network> availableNetworks)
        {
            InitializeComponent();

            meltevanManager = manager;
            networkShedules = ns;
            networks = availableNetworks;
            
            // InitializeComponent has already attached OnNetworkChanged, so selection changes
            // caused by binding refill the schedule list.
            this.NetworksComboBox.DataSource = networks;
            this.NetworksComboBox.ValueMember = "Id";
            this.NetworksComboBox.DisplayMember = "Name";

            UpdateSettings();
        }

        private void UpdateSettings()
        {
            if (networkShedules.Network != null)
            {
                // Networks are matched by Id because the stored Network may be a different
                // instance from the ones in the list.
                NetworksComboBox.SelectedItem = this.networks.Find(x => x.Id == networkShedules.Network.Id);
                NetworksComboBox.Enabled = false; 
            }
            FillSchedules(networkShedules.Network);
        }

        private void FillSchedules(Network network)
        {
            // A null network leaves the current schedule list as it is.
            if (network == null)
                return;

            SchedulesListBox.Items.Clear();
            // Kept so that Apply can map checked names back to Schedule objects.
            networkSchedules = network.GetSchedulesList(this.meltevanManager.DataAccessor);
            foreach (Schedule schedule in networkSchedules)
            {
                // An item is pre-checked when its Id is already among the stored schedules.
                SchedulesListBox.Items.Add(schedule.Name, networkShedules.Schedules.Exists(x => x.Id == schedule.Id));
            }
        }

        private void OnNetworkChanged(object sender, EventArgs e)
        {
            Network sn = NetworksComboBox.SelectedItem as Network;
            FillSchedules(sn);
        }

        private void ApplyBtn_Click(object sender, EventArgs e)
        {
            Network selectedNetwork = NetworksComboBox.SelectedItem as Network;

            // With no network selected, the dialog stays open and nothing is changed.
            if (selectedNetwork == null)
            {
                MessageBox.Show(global::MidaZa.Properties.Resources.NetworkIsEmpty, global::MidaZa.Properties.Resources.Warning_Str, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            networkShedules.Network = selectedNetwork;
            networkShedules.Schedules.Clear();
            foreach (var item in this.SchedulesListBox.CheckedItems)
            {
                // Items are plain names, so when two schedules share a name the first match wins.
                Schedule checkedSchedule = networkSchedules.Find(x => x.Name == item.ToString());
                if (checkedSchedule != null) networkShedules.Schedules.Add(checkedSchedule);
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

    }
}
