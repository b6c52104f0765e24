/*
 * A modal dialog that edits one schedule pack. The constructor keeps Clone results of the pack's
 * per-network entries in a working list. A read-only grid shows that list through a wrapper class,
 * and add, edit and remove open a nested editor. On Load the settings controls are filled from the
 * pack. Apply validates the name, its uniqueness through OnCheckPackName and the service time,
 * then writes all fields and the working list back into the pack and sets DialogResult to OK.
 * Cancel leaves the pack's own fields unassigned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrariDor.Objects;
using MidaZa.Properties;
using MidaZa.Objects;

namespace BrariDor.Forms
{
    /// <summary>
    /// Callers subscribe to OnCheckPackName before showing the dialog. Without a subscriber,
    /// duplicate names are not checked.
    /// </summary>
    public class SchedulePackEditor : Form
    {
        /// <summary>
        /// Класс используется для отображения элементов из DataBindingCollcetion
        /// Используется класс вместо NetworkSchedules тольков следствие
        /// того, что сетка не поддреживает отображение типов, отличных от
        /// строк, чисел и т.д.
        /// По этой пичине отображаемые объекты обернуты в этот класс
        /// поля класса отображают атрибуты целевого объекта
        /// </summary>
        class NetworkShedulesView
        {
            /// <summary>
            /// The wrapped entry. Edits made through the nested editor change this object directly,
            /// so the wrapper's properties always read current values.
            /// </summary>
            BrariDor.Objects.NetworkSchedules networkShedules;

            public NetworkShedulesView(NetworkSchedules ns)
            {
                networkShedules = ns;
            }

            public NetworkSchedules NetworkSchedules
            {
                get { return networkShedules; }
            }

            /// <summary>
            /// Bound to the PackNetwork column by its DataPropertyName. An entry without a network
            /// shows an empty cell instead of throwing.
            /// </summary>
            public String Network
            {
                get
                {
                    if (networkShedules.Network == null)
                        return "";
                    return networkShedules.Network.Name; 
                }
            }

            public String Schedules
            {
                get {
                    // Joins schedule names with a bare comma: names "A" and "B" give "A,B", and an
                    // entry with no schedules gives an empty cell.
                    return String.Join(",", networkShedules.GetAllSchedulesName().ToArray()); 
                }
            }
        }

        /// <summary>
        /// Invoked in Apply with a renamed clone of the pack. A true result means the name is
        /// taken, and the dialog stays open.
        /// </summary>
        public event CheckPackName OnCheckPackName;

        private MeltevanManager meltevanManager;
        private SchedulePack schedulePack;
        /// <summary>
        /// Working copy that the grid, GetAvailableNetworks and the remove handler all read. It
        /// becomes the pack's Schedules only in Apply.
        /// </summary>
        private List<NetworkSchedules> networkSchedules = new List<NetworkSchedules>();
        /// <summary>
        /// Loaded once in the constructor. Add filters it by networks already used, while edit
        /// passes it whole.
        /// </summary>
        private List<Network> availableNetworks = new List<Network>();

        public SchedulePackEditor(MeltevanManager manager, SchedulePack schedPack)
        {
            InitializeComponent();

            meltevanManager = manager;
            schedulePack = schedPack;

            availableNetworks = manager.DataAccessor.GetNetworks();

            // Entries are stored as Clone results, and the pack's list is replaced only on Apply.
            foreach (NetworkSchedules ns in schedulePack.Schedules)
                networkSchedules.Add(ns.Clone() as NetworkSchedules);
        }

        private void OnLoad(object sender, EventArgs e)
        {
            UpdateSettings();
        }

        /// <summary>
        /// Отображение настроек схемы и ее расписаний
        /// </summary>
        private void UpdateSettings()
        {
            BatchNameTextBox.Text = schedulePack.PackName;
            AssociatedProcCheckBox.Checked = schedulePack.AssociatedProcessing;
            BlockServiceTimeTextBox.Text = schedulePack.ServiceTime.ToString();
            HandleBlockWithZeroPlanDurationCheckBox.Checked = schedulePack.HandleBlockWithZeroPlanDuration;
            NotUseServiceTimeWithZeroRuntimeCheckBox.Checked = schedulePack.NotUseServiceTimeWithZeroRuntime;
            DescriptionTextBox.Text = schedulePack.Description;

            UpdateSchedulesList();
        }

        /// <summary>
        /// Включение\отключение поля ServiceTime при нажатии кнопки
        /// включения\отключения сопряженной очереди
        /// </summary>
        private void OnCheckAssociated(object sender, EventArgs e)
        {
            BlockServiceTimeTextBox.Enabled = AssociatedProcCheckBox.Checked;
        }

        /// <summary>
        /// Нажатие кнопки добавления расписаний
        /// </summary>
        private void AddNetworkButton_Click(object sender, EventArgs e)
        {
            NetworkSchedules ns = new NetworkSchedules();

            // Only networks without an entry are offered, so the add path never creates a second
            // entry for the same network Id.
            NetworkShedulesEditor editor = new NetworkShedulesEditor(meltevanManager, ns, GetAvailableNetworks());

            if (DialogResult.Cancel == editor.ShowDialog())
                return;

            // Reached only when the editor did not return Cancel. Otherwise the new entry is
            // discarded.
            networkSchedules.Add(ns);
            UpdateSchedulesList();
        }

        /// <summary>
        /// Нажатие кнопки редактирования расписаний
        /// </summary>
        private void EditNetworkButton_Click(object sender, EventArgs e)
        {
            // The grid allows single full-row selection, so SelectedRows[0] is the only selected
            // row.
            if (NetworksDataGridView.SelectedRows.Count == 0) return;

            NetworkShedulesView view = NetworksDataGridView.SelectedRows[0].DataBoundItem as NetworkShedulesView;
            if (view == null)
                return;

            NetworkSchedules ns = view.NetworkSchedules;

            // The entry is edited in place, and the full network list is passed so its current
            // network remains among the choices.
            NetworkShedulesEditor editor = new NetworkShedulesEditor(meltevanManager, ns, availableNetworks);

            if (DialogResult.Cancel == editor.ShowDialog())
                return;

            // No rebinding is needed, because the wrapper properties read the edited entry when
            // the rows are redrawn.
            NetworksDataGridView.Refresh();
        }

        /// <summary>
        /// Нажатие кнопки удаления расписаний
        /// </summary>
        private void RemoveNetworkButton_Click(object sender, EventArgs e)
        {
            if (NetworksDataGridView.SelectedRows.Count == 0) return;

            NetworkShedulesView view = NetworksDataGridView.SelectedRows[0].DataBoundItem as NetworkShedulesView;
            if (view == null)
                return;

            // Removes by reference, since the wrapper holds the same object that is stored in the
            // working list.
            networkSchedules.Remove(view.NetworkSchedules);
            UpdateSchedulesList();
        }

        /// <summary>
        /// Определяет доступные для добавления в схему расписания
        /// Это только расписания относящиеся к тем МР, настройки расписаний
        /// для которых ранее еще не было введено
        /// </summary>
        private List<Network> GetAvailableNetworks()
        {
            // Matches by Id. With networks 1, 2 and 3 and one entry for network 2, networks 1 and
            // 3 are returned.
            return availableNetworks.FindAll(network =>
                !networkSchedules.Exists(x => x.Network.Id == network.Id));
        }

        private void UpdateSchedulesList()
        {
            // Replacing DataSource rebuilds the rows, so the old row index is kept (-1 when
            // nothing is selected) and reapplied afterwards.
            int selIndex = -1;
            if (NetworksDataGridView.SelectedRows.Count > 0)
                selIndex = NetworksDataGridView.SelectedRows[0].Index;

            List<NetworkShedulesView> views = new List<NetworkShedulesView>();
            foreach (NetworkSchedules ns in networkSchedules)
                views.Add(new NetworkShedulesView(ns));

            // Only the designer's two columns are shown, bound by the property names "Network" and
            // "Schedules".
            NetworksDataGridView.AutoGenerateColumns = false;
            NetworksDataGridView.DataSource = views;

            DataGridViewHelper.SelectRow(NetworksDataGridView, selIndex, true);

            UpdateSelection();
        }

        private void UpdateSelection()
        {
            bool isRowSelected = NetworksDataGridView.SelectedRows.Count > 0;

            EditNetworkButton.Enabled = isRowSelected;
            RemoveNetworkButton.Enabled = isRowSelected;

            EditNetworkMenuItem.Enabled = EditNetworkButton.Enabled;
            RemoveNetworkMenuItem.Enabled = RemoveNetworkButton.Enabled;

            // Add is disabled once every network already has an entry.
            AddNetworkButton.Enabled = AddNetworkMenuItem.Enabled =
                GetAvailableNetworks().Count > 0;
        }

        /// <summary>
        /// Нажатие кнопкой мыши на сетке, в том числе и правой клавиши
        /// В случае нажатия правой клавиши проверятся, не нажали ли левую в области,
        /// не содержащих элементов, если так, то выделение снимается
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo ht = NetworksDataGridView.HitTest(e.X, e.Y);

            // A press on a header or on blank grid space clears the selection, for either mouse
            // button.
            if (ht.RowIndex < 0)
                NetworksDataGridView.ClearSelection();

            // A right press selects the row under the cursor before the context menu opens, so
            // Edit and Remove act on that row.
            if (e.Button == MouseButtons.Right)
            {
                if (ht.RowIndex >= 0 && NetworksDataGridView.Rows.Count > ht.RowIndex)
                    DataGridViewHelper.SelectRow(NetworksDataGridView, ht.RowIndex, true);
            }

            // Refreshes the enabled state of the buttons and menu items after the selection
            // changes.
            UpdateSelection();
        }

        private void ApplyBtn_Click(object sender, EventArgs e)
        {
            string newName = BatchNameTextBox.Text.Trim();

            if (String.IsNullOrEmpty(newName))
            {
                MessageBox.Show(Resources.FieldNameIsEmpty, Resources.Warning_Str,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The uniqueness check uses a clone, so a rejected name never reaches the original
            // pack.
            SchedulePack sp = schedulePack.Clone() as SchedulePack;
            sp.PackName = newName;

            if (OnCheckPackName != null)
            {
                if (OnCheckPackName(sp))
                {
                    MessageBox.Show(String.Format(Resources.PackWithNameExists_Str, newName), Resources.Warning_Str,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            int serviceTime;
            try
            {
                // The value is parsed even when the text box is disabled. An empty, non-numeric or
                // out-of-Int32-range value throws, the message is shown, and the dialog stays
                // open with the pack unchanged.
                serviceTime = Convert.ToInt32(BlockServiceTimeTextBox.Text.Trim());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.Error_Str, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            // Reached only after every check has passed, so a failed Apply leaves the pack's
            // fields as they were.
            schedulePack.PackName = newName;
            schedulePack.Description = DescriptionTextBox.Text.Trim();
            // Assigns the working list itself, including entries added, edited or removed in this
            // dialog.
            schedulePack.Schedules = networkSchedules;
            schedulePack.AssociatedProcessing = AssociatedProcCheckBox.Checked;
            schedulePack.NotUseServiceTimeWithZeroRuntime = NotUseServiceTimeWithZeroRuntimeCheckBox.Checked;
            schedulePack.HandleBlockWithZeroPlanDuration = HandleBlockWithZeroPlanDurationCheckBox.Checked;
            schedulePack.ServiceTime = serviceTime;

            // Negative input is clamped, so "-5" is stored as 0.
            if (schedulePack.ServiceTime < 0)
                schedulePack.ServiceTime = 0;

            // Setting DialogResult on a modal form closes it, and the caller sees OK.
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button ApplyBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox BatchNameTextBox;
        private System.Windows.Forms.CheckBox AssociatedProcCheckBox;
        private System.Windows.Forms.TextBox BlockServiceTimeTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox DescriptionTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton AddNetworkButton;
        private System.Windows.Forms.ToolStripButton EditNetworkButton;
        private System.Windows.Forms.ToolStripButton RemoveNetworkButton;
        private System.Windows.Forms.DataGridView NetworksDataGridView;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ContextMenuStrip schedulesContextMenu;
        private System.Windows.Forms.ToolStripMenuItem AddNetworkMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EditNetworkMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RemoveNetworkMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn PackNetwork;
        private System.Windows.Forms.DataGridViewTextBoxColumn PackSchedules;
        private System.Windows.Forms.CheckBox NotUseServiceTimeWithZeroRuntimeCheckBox;
        private System.Windows.Forms.CheckBox HandleBlockWithZeroPlanDurationCheckBox;

        /// <summary>
        /// Disposes the components container, which owns the context menu created with it.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// CancelBtn closes the dialog through its DialogResult without calling Apply. Toolbar
        /// buttons and context-menu items share the same click handlers.
        /// </summary>
        private void InitializeComponent()
        {
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchedulePackEditor));
		this.ApplyBtn = new System.Windows.Forms.Button();
		this.CancelBtn = new System.Windows.Forms.Button();
		this.label1 = new System.Windows.Forms.Label();
		this.BatchNameTextBox = new System.Windows.Forms.TextBox();
		this.AssociatedProcCheckBox = new System.Windows.Forms.CheckBox();
		this.BlockServiceTimeTextBox = new System.Windows.Forms.TextBox();
		this.label4 = new System.Windows.Forms.Label();
		this.DescriptionTextBox = new System.Windows.Forms.TextBox();
		this.label5 = new System.Windows.Forms.Label();
		this.toolStrip1 = new System.Windows.Forms.ToolStrip();
		this.AddNetworkButton = new System.Windows.Forms.ToolStripButton();
		this.EditNetworkButton = new System.Windows.Forms.ToolStripButton();
		this.RemoveNetworkButton = new System.Windows.Forms.ToolStripButton();
		this.NetworksDataGridView = new System.Windows.Forms.DataGridView();
		this.PackNetwork = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.PackSchedules = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.schedulesContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.AddNetworkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.EditNetworkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.RemoveNetworkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.NotUseServiceTimeWithZeroRuntimeCheckBox = new System.Windows.Forms.CheckBox();
		this.HandleBlockWithZeroPlanDurationCheckBox = new System.Windows.Forms.CheckBox();
		this.toolStrip1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.NetworksDataGridView)).BeginInit();
		this.schedulesContextMenu.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// ApplyBtn
		// 
		resources.ApplyResources(this.ApplyBtn, "ApplyBtn");
		this.ApplyBtn.Name = "ApplyBtn";
		this.ApplyBtn.UseVisualStyleBackColor = true;
		this.ApplyBtn.Click += new System.EventHandler(this.ApplyBtn_Click);
		// 
		// CancelBtn
		// 
		resources.ApplyResources(this.CancelBtn, "CancelBtn");
		this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.CancelBtn.Name = "CancelBtn";
		this.CancelBtn.UseVisualStyleBackColor = true;
		// 
		// label1
		// 
		resources.ApplyResources(this.label1, "label1");
		this.label1.Name = "label1";
		// 
		// BatchNameTextBox
		// 
		resources.ApplyResources(this.BatchNameTextBox, "BatchNameTextBox");
		this.BatchNameTextBox.Name = "BatchNameTextBox";
		// 
		// AssociatedProcCheckBox
		// 
		resources.ApplyResources(this.AssociatedProcCheckBox, "AssociatedProcCheckBox");
		this.AssociatedProcCheckBox.Name = "AssociatedProcCheckBox";
		this.AssociatedProcCheckBox.UseVisualStyleBackColor = true;
		this.AssociatedProcCheckBox.CheckedChanged += new System.EventHandler(this.OnCheckAssociated);
		// 
		// BlockServiceTimeTextBox
		// 
		resources.ApplyResources(this.BlockServiceTimeTextBox, "BlockServiceTimeTextBox");
		this.BlockServiceTimeTextBox.Name = "BlockServiceTimeTextBox";
		// 
		// label4
		// 
		resources.ApplyResources(this.label4, "label4");
		this.label4.Name = "label4";
		// 
		// DescriptionTextBox
		// 
		resources.ApplyResources(this.DescriptionTextBox, "DescriptionTextBox");
		this.DescriptionTextBox.Name = "DescriptionTextBox";
		// 
		// label5
		// 
		resources.ApplyResources(this.label5, "label5");
		this.label5.Name = "label5";
		// 
		// toolStrip1
		// 
		resources.ApplyResources(this.toolStrip1, "toolStrip1");
		this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddNetworkButton,
            this.EditNetworkButton,
            this.RemoveNetworkButton});
		this.toolStrip1.Name = "toolStrip1";
		// 
		// AddNetworkButton
		// 
		resources.ApplyResources(this.AddNetworkButton, "AddNetworkButton");
		this.AddNetworkButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.AddNetworkButton.Image = global::MidaZa.Properties.Resources.add_mp;
		this.AddNetworkButton.Name = "AddNetworkButton";
		this.AddNetworkButton.Click += new System.EventHandler(this.AddNetworkButton_Click);
		// 
		// EditNetworkButton
		// 
		resources.ApplyResources(this.EditNetworkButton, "EditNetworkButton");
		this.EditNetworkButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.EditNetworkButton.Image = global::MidaZa.Properties.Resources.edit_mp;
		this.EditNetworkButton.Name = "EditNetworkButton";
		this.EditNetworkButton.Click += new System.EventHandler(this.EditNetworkButton_Click);
		// 
		// RemoveNetworkButton
		// 
		resources.ApplyResources(this.RemoveNetworkButton, "RemoveNetworkButton");
		this.RemoveNetworkButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.RemoveNetworkButton.Image = global::MidaZa.Properties.Resources.delete_mp;
		this.RemoveNetworkButton.Name = "RemoveNetworkButton";
		this.RemoveNetworkButton.Click += new System.EventHandler(this.RemoveNetworkButton_Click);
		// 
		// NetworksDataGridView
		// 
		resources.ApplyResources(this.NetworksDataGridView, "NetworksDataGridView");
		this.NetworksDataGridView.AllowUserToAddRows = false;
		this.NetworksDataGridView.AllowUserToDeleteRows = false;
		this.NetworksDataGridView.AllowUserToResizeRows = false;
		this.NetworksDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
		this.NetworksDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
		this.NetworksDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PackNetwork,
            this.PackSchedules});
		this.NetworksDataGridView.ContextMenuStrip = this.schedulesContextMenu;
		this.NetworksDataGridView.MultiSelect = false;
		this.NetworksDataGridView.Name = "NetworksDataGridView";
		this.NetworksDataGridView.ReadOnly = true;
		this.NetworksDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
		this.NetworksDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
		this.NetworksDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
		// 
		// PackNetwork
		// 
		this.PackNetwork.DataPropertyName = "Network";
		resources.ApplyResources(this.PackNetwork, "PackNetwork");
		this.PackNetwork.Name = "PackNetwork";
		this.PackNetwork.ReadOnly = true;
		// 
		// PackSchedules
		// 
		this.PackSchedules.DataPropertyName = "Schedules";
		resources.ApplyResources(this.PackSchedules, "PackSchedules");
		this.PackSchedules.Name = "PackSchedules";
		this.PackSchedules.ReadOnly = true;
		// 
		// schedulesContextMenu
		// 
		resources.ApplyResources(this.schedulesContextMenu, "schedulesContextMenu");
		this.schedulesContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddNetworkMenuItem,
            this.EditNetworkMenuItem,
            this.RemoveNetworkMenuItem});
		this.schedulesContextMenu.Name = "schedulesContextMenu";
		// 
		// AddNetworkMenuItem
		// 
		resources.ApplyResources(this.AddNetworkMenuItem, "AddNetworkMenuItem");
		this.AddNetworkMenuItem.Image = global::MidaZa.Properties.Resources.add_mp;
		this.AddNetworkMenuItem.Name = "AddNetworkMenuItem";
		this.AddNetworkMenuItem.Click += new System.EventHandler(this.AddNetworkButton_Click);
		// 
		// EditNetworkMenuItem
		// 
		resources.ApplyResources(this.EditNetworkMenuItem, "EditNetworkMenuItem");
		this.EditNetworkMenuItem.Image = global::MidaZa.Properties.Resources.edit_mp;
		this.EditNetworkMenuItem.Name = "EditNetworkMenuItem";
		this.EditNetworkMenuItem.Click += new System.EventHandler(this.EditNetworkButton_Click);
		// 
		// RemoveNetworkMenuItem
		// 
		resources.ApplyResources(this.RemoveNetworkMenuItem, "RemoveNetworkMenuItem");
		this.RemoveNetworkMenuItem.Image = global::MidaZa.Properties.Resources.delete_mp;
		this.RemoveNetworkMenuItem.Name = "RemoveNetworkMenuItem";
		this.RemoveNetworkMenuItem.Click += new System.EventHandler(this.RemoveNetworkButton_Click);
		// 
		// groupBox1
		// 
		resources.ApplyResources(this.groupBox1, "groupBox1");
		this.groupBox1.Controls.Add(this.toolStrip1);
		this.groupBox1.Controls.Add(this.NetworksDataGridView);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.TabStop = false;
		// 
		// NotUseServiceTimeWithZeroRuntimeCheckBox
		// 
		resources.ApplyResources(this.NotUseServiceTimeWithZeroRuntimeCheckBox, "NotUseServiceTimeWithZeroRuntimeCheckBox");
		this.NotUseServiceTimeWithZeroRuntimeCheckBox.Name = "NotUseServiceTimeWithZeroRuntimeCheckBox";
		this.NotUseServiceTimeWithZeroRuntimeCheckBox.UseVisualStyleBackColor = true;
		// 
		// HandleBlockWithZeroPlanDurationCheckBox
		// 
		resources.ApplyResources(this.HandleBlockWithZeroPlanDurationCheckBox, "HandleBlockWithZeroPlanDurationCheckBox");
		this.HandleBlockWithZeroPlanDurationCheckBox.Name = "HandleBlockWithZeroPlanDurationCheckBox";
		this.HandleBlockWithZeroPlanDurationCheckBox.UseVisualStyleBackColor = true;
		// 
		// SchedulePackEditor
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.HandleBlockWithZeroPlanDurationCheckBox);
		this.Controls.Add(this.NotUseServiceTimeWithZeroRuntimeCheckBox);
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.DescriptionTextBox);
		this.Controls.Add(this.label5);
		this.Controls.Add(this.label4);
		this.Controls.Add(this.BlockServiceTimeTextBox);
		this.Controls.Add(this.AssociatedProcCheckBox);
		this.Controls.Add(this.BatchNameTextBox);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.CancelBtn);
		this.Controls.Add(this.ApplyBtn);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "SchedulePackEditor";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.Load += new System.EventHandler(this.OnLoad);
		this.toolStrip1.ResumeLayout(false);
		this.toolStrip1.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.NetworksDataGridView)).EndInit();
		this.schedulesContextMenu.ResumeLayout(false);
		this.groupBox1.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();

        }

        #endregion
    }
}
