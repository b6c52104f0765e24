/*
 * Dialog for maintaining the list of schedule packs through a working copy. The constructor loads
 * the given manager's packs into a private temporary manager. Adding and removing packs act only
 * on that copy's list. Apply clears the real manager and refills it from the copy, while Cancel
 * leaves the real manager's list as it was. After every change the grid is rebound from the copy,
 * with each pack wrapped in a read-only view whose properties feed the columns by name. The edit
 * and remove buttons and menu items are enabled only while a row is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using MidaZa.Objects;
using BrariDor.Objects;

namespace BrariDor.Forms
{
    public partial class SchedulePackSettings : Form
    {
        /// <summary>
        /// Adapter whose property names match the grid columns' DataPropertyName values (Name,
        /// Network, Schedules, Description). It flattens network and schedule names into
        /// comma-joined strings.
        /// </summary>
        private class SchedulePackView
        {
            private SchedulePack schedulePack;

            public SchedulePackView(SchedulePack schedPack)
            {
                schedulePack = schedPack;
            }
            public SchedulePack SchedulePack
            {
                get
                {
                    return schedulePack;
                }
            }
            public string Name
            {
                get
                {
                    return schedulePack.PackName;
                }
            }
            public string Network
            {
                get
                {
                    // Networks A and B show as "A,B"; an empty list shows as an empty cell.
                    return string.Join(",", schedulePack.GetAllNetwoksName().ToArray());
                }
            }
            public string Schedules
            {
                get
                {
                    return string.Join(",", schedulePack.GetAllSchedulesName().ToArray());
                }
            }
            public string Description
            {
                get
                {
                    return schedulePack.Description;
                }
            }
        }
        private MeltevanManager meltevanManager = null;
        private SchedulePackManager packManager = null;
        /// <summary>
        /// Working copy that the dialog edits; the real manager changes only in ApplyBtn_Click.
        /// </summary>
        private SchedulePackManager tmpPackManager = new SchedulePackManager();

        public SchedulePackSettings(MeltevanManager manager, SchedulePackManager packMan)
        {
            InitializeComponent();

            meltevanManager = manager;
            packManager = packMan;
            tmpPackManager.AddRange(packManager.SchedulePacks);
            UpdatePackList();
        }

        private void UpdatePackList()
        {
            // The selected row index is captured before the data source is replaced and then
            // passed to SelectRow, so the same position is selected again. The index is -1 when no
            // row was selected.
            int prevIndex = -1;
            if (PacksDataGridView.SelectedRows.Count > 0)
            {
                prevIndex = PacksDataGridView.SelectedRows[0].Index;
            }
            List<SchedulePackView> source = new List<SchedulePackView>();
            foreach (SchedulePack pack in tmpPackManager.SchedulePacks)
            {
                source.Add(new SchedulePackView(pack));
            }
            // Columns come from the designer through DataPropertyName, so automatic generation is
            // turned off; otherwise extra columns, such as one for the SchedulePack property,
            // would appear.
            PacksDataGridView.AutoGenerateColumns = false;
            PacksDataGridView.DataSource = source;
            DataGridViewHelper.SelectRow(PacksDataGridView, prevIndex, true);
            // Rebinding can change the selection, so button and menu state are refreshed
            // afterwards.
            UpdateSelection();
        }
        private void UpdateSelection()
        {
            bool isRowSelected = PacksDataGridView.SelectedRows.Count > 0;
            EditBatchButton.Enabled = isRowSelected;
            RemoveBatchButton.Enabled = isRowSelected;
            editBatchToolStripMenuItem.Enabled = EditBatchButton.Enabled;
            removeBatchToolStripMenuItem.Enabled = RemoveBatchButton.Enabled;
        }
        private void ApplyBtn_Click(object sender, EventArgs e)
        {
            // Clearing first and then adding makes the real manager match the copy exactly,
            // including any removals.
            packManager.ClearAll();
            packManager.AddRange(tmpPackManager.SchedulePacks);
            DialogResult = DialogResult.OK;
        }

        private void AddBatchButton_Click(object sender, EventArgs e)
        {
            // The new pack goes into the copy only if the editor is not cancelled; on cancel it is
            // discarded.
            SchedulePack pack = new SchedulePack();
            using (SchedulePackEditor editor = new SchedulePackEditor(meltevanManager, pack))
            {
                // The editor calls back here to ask whether the pack's name clashes with another
                // pack.
                editor.OnCheckPackName += new CheckPackName(this.OnCheckPackName);

                if (DialogResult.Cancel == editor.ShowDialog())
                {
                    return;
                }
            }
            tmpPackManager.Add(pack);

            UpdatePackList();
        }

        private void EditBatchButton_Click(object sender, EventArgs e)
        {
            if (PacksDataGridView.SelectedRows.Count == 0)
            {
                return;
            }
            SchedulePackView view = PacksDataGridView.SelectedRows[0].DataBoundItem as SchedulePackView;
            if (view == null)
            {
                return;
            }
            // The editor works on this pack object directly, so the pack is not re-added; only the
            // grid is refreshed.
            SchedulePack pack = view.SchedulePack;
            using (SchedulePackEditor editor = new SchedulePackEditor(meltevanManager, pack))
            {
                editor.OnCheckPackName += new CheckPackName(this.OnCheckPackName);
                if (DialogResult.Cancel == editor.ShowDialog())
                {
                    return;
                }
            }
            UpdatePackList();
        }

        private void RemoveBatchButton_Click(object sender, EventArgs e)
        {
            if (PacksDataGridView.SelectedRows.Count == 0)
            {
                return;
            }
            SchedulePackView view = PacksDataGridView.SelectedRows[0].DataBoundItem as SchedulePackView;
            if (view == null)
            {
                return;
            }
            SchedulePack pack = view.SchedulePack;

            // The confirmation text is formatted with the pack name, and Cancel stops the removal.
            if (DialogResult.Cancel == MessageBox.Show(string.Format(global::MidaZa.Properties.Resources.Str_RemovePacket, pack.PackName), global::MidaZa.Properties.Resources.Str_RemoveTitle,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                return;
            }
            tmpPackManager.Remove(pack);

            UpdatePackList();
        }
        private bool OnCheckPackName(SchedulePack pack)
        {
            // Returns true when a different pack (compared by Id) in the working copy already has
            // this name, so a pack never clashes with itself while being edited. For example,
            // renaming pack 3 to a name held by pack 5 gives true.
            return tmpPackManager.SchedulePacks.Exists(x => (x.Id != pack.Id) && (x.PackName == pack.PackName));
        }
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo info = PacksDataGridView.HitTest(e.X, e.Y);
            // Clicking the empty area outside the rows clears the selection, which disables edit
            // and remove.
            if (info.RowIndex < 0)
            {
                PacksDataGridView.ClearSelection();
            }
            // A right click first selects the row under the cursor, so the context menu acts on
            // that row. The row-count check guards against an index past the last row.
            if ((e.Button == MouseButtons.Right) && (info.RowIndex >= 0) && (PacksDataGridView.Rows.Count > info.RowIndex))
            {
                DataGridViewHelper.SelectRow(PacksDataGridView, info.RowIndex, true);
            }
            // This runs for every click, so button and menu state always follow the selection.
            UpdateSelection();
        }
    }
}
