/*
 * Chooses a network and ticks which of its schedules belong to a NetworkSchedules object. Changing
 * the network reloads the checklist from that network's schedules, ticking those already in the
 * object by Id. Apply writes back the chosen network and the schedules whose names are checked.
 */
using BrariDor.Objects;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BrariDor.Forms
{
    public partial class NetworkShedulesEditor : Form
    {
        private MeltevanManager meltevanManager;
        private NetworkSchedules editedNetworkSchedules;

        List<Network> networks = new List<Network>();
        /// <summary>
        /// Holds the schedules of the network currently shown; Apply resolves checked names against
        /// this list.
        /// </summary>
        List<Schedule> listedSchedules = new List<Schedule>();

        public NetworkShedulesEditor(MeltevanManager manager, NetworkSchedules ns, List<Network> availableNetworks)
        {
            InitializeComponent();

            meltevanManager = manager;
            editedNetworkSchedules = ns;
            networks = availableNetworks;
            
            this.NetworksComboBox.DataSource = networks;
            this.NetworksComboBox.ValueMember = "Id";
            this.NetworksComboBox.DisplayMember = "Name";

            UpdateSettings();
        }

        private void UpdateSettings()
        {
            if (editedNetworkSchedules.Network != null)
            {
                // The existing network is matched by Id, because the networks list may hold
                // different instances, and it cannot be changed afterwards.
                NetworksComboBox.SelectedItem = this.networks.Find(x => x.Id == editedNetworkSchedules.Network.Id);
                NetworksComboBox.Enabled = false; 
            }
            FillSchedules(editedNetworkSchedules.Network);
        }

        private void FillSchedules(Network network)
        {
            // With no network the checklist keeps whatever it already shows.
            if (network == null)
                return;

            SchedulesListBox.Items.Clear();
            listedSchedules = network.GetSchedulesList(this.meltevanManager.DataAccessor);
            foreach (Schedule schedule in listedSchedules)
            {
                // An item starts checked when the edited object already holds a schedule with the
                // same Id.
                SchedulesListBox.Items.Add(schedule.Name, editedNetworkSchedules.Schedules.Exists(x => x.Id == schedule.Id));
            }
        }

        private void OnNetworkChanged(object sender, EventArgs e)
        {
            Network selectedNetwork = NetworksComboBox.SelectedItem as Network;
            FillSchedules(selectedNetwork);
        }

        private void ApplyBtn_Click(object sender, EventArgs e)
        {
            Network selectedNetwork = NetworksComboBox.SelectedItem as Network;

            if (selectedNetwork == null)
            {
                MessageBox.Show(global::MidaZa.Properties.Resources.NetworkIsEmpty, global::MidaZa.Properties.Resources.Warning_Str, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            editedNetworkSchedules.Network = selectedNetwork;
            // The schedule list is rebuilt from the checkboxes, so anything unchecked is dropped.
            editedNetworkSchedules.Schedules.Clear();
            foreach (var item in this.SchedulesListBox.CheckedItems)
            {
                // Matching is by displayed name, so when two schedules share a name the first one
                // found is added.
                Schedule checkedSchedule = listedSchedules.Find(x => x.Name == item.ToString());
                if (checkedSchedule != null) editedNetworkSchedules.Schedules.Add(checkedSchedule);
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

    }
}
