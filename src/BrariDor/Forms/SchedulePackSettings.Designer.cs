namespace BrariDor.Forms
{
    partial class SchedulePackSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchedulePackSettings));
            this.ApplyBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.PacksDataGridView = new System.Windows.Forms.DataGridView();
            this.PackName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PackNetwork = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PackSchedules = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PackDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BatchContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addBatchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editBatchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeBatchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AddBatchButton = new System.Windows.Forms.ToolStripButton();
            this.EditBatchButton = new System.Windows.Forms.ToolStripButton();
            this.RemoveBatchButton = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.PacksDataGridView)).BeginInit();
            this.BatchContextMenuStrip.SuspendLayout();
            this.toolStrip1.SuspendLayout();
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
            // PacksDataGridView
            // 
            this.PacksDataGridView.AllowUserToAddRows = false;
            this.PacksDataGridView.AllowUserToDeleteRows = false;
            this.PacksDataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.PacksDataGridView, "PacksDataGridView");
            this.PacksDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.PacksDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.PacksDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PackName,
            this.PackNetwork,
            this.PackSchedules,
            this.PackDescription});
            this.PacksDataGridView.ContextMenuStrip = this.BatchContextMenuStrip;
            this.PacksDataGridView.MultiSelect = false;
            this.PacksDataGridView.Name = "PacksDataGridView";
            this.PacksDataGridView.ReadOnly = true;
            this.PacksDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.PacksDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.PacksDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // PackName
            // 
            this.PackName.DataPropertyName = "Name";
            resources.ApplyResources(this.PackName, "PackName");
            this.PackName.Name = "PackName";
            this.PackName.ReadOnly = true;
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
            // PackDescription
            // 
            this.PackDescription.DataPropertyName = "Description";
            resources.ApplyResources(this.PackDescription, "PackDescription");
            this.PackDescription.Name = "PackDescription";
            this.PackDescription.ReadOnly = true;
            // 
            // BatchContextMenuStrip
            // 
            this.BatchContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addBatchToolStripMenuItem,
            this.editBatchToolStripMenuItem,
            this.removeBatchToolStripMenuItem});
            this.BatchContextMenuStrip.Name = "BatchContextMenuStrip";
            resources.ApplyResources(this.BatchContextMenuStrip, "BatchContextMenuStrip");
            // 
            // addBatchToolStripMenuItem
            // 
            this.addBatchToolStripMenuItem.Image = global::MidaZa.Properties.Resources.add_mp;
            this.addBatchToolStripMenuItem.Name = "addBatchToolStripMenuItem";
            resources.ApplyResources(this.addBatchToolStripMenuItem, "addBatchToolStripMenuItem");
            this.addBatchToolStripMenuItem.Click += new System.EventHandler(this.AddBatchButton_Click);
            // 
            // editBatchToolStripMenuItem
            // 
            this.editBatchToolStripMenuItem.Image = global::MidaZa.Properties.Resources.edit_mp;
            this.editBatchToolStripMenuItem.Name = "editBatchToolStripMenuItem";
            resources.ApplyResources(this.editBatchToolStripMenuItem, "editBatchToolStripMenuItem");
            this.editBatchToolStripMenuItem.Click += new System.EventHandler(this.EditBatchButton_Click);
            // 
            // removeBatchToolStripMenuItem
            // 
            this.removeBatchToolStripMenuItem.Image = global::MidaZa.Properties.Resources.delete_mp;
            this.removeBatchToolStripMenuItem.Name = "removeBatchToolStripMenuItem";
            resources.ApplyResources(this.removeBatchToolStripMenuItem, "removeBatchToolStripMenuItem");
            this.removeBatchToolStripMenuItem.Click += new System.EventHandler(this.RemoveBatchButton_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddBatchButton,
            this.EditBatchButton,
            this.RemoveBatchButton});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // AddBatchButton
            // 
            this.AddBatchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddBatchButton.Image = global::MidaZa.Properties.Resources.add_mp;
            resources.ApplyResources(this.AddBatchButton, "AddBatchButton");
            this.AddBatchButton.Name = "AddBatchButton";
            this.AddBatchButton.Click += new System.EventHandler(this.AddBatchButton_Click);
            // 
            // EditBatchButton
            // 
            this.EditBatchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.EditBatchButton.Image = global::MidaZa.Properties.Resources.edit_mp;
            resources.ApplyResources(this.EditBatchButton, "EditBatchButton");
            this.EditBatchButton.Name = "EditBatchButton";
            this.EditBatchButton.Click += new System.EventHandler(this.EditBatchButton_Click);
            // 
            // RemoveBatchButton
            // 
            this.RemoveBatchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RemoveBatchButton.Image = global::MidaZa.Properties.Resources.delete_mp;
            resources.ApplyResources(this.RemoveBatchButton, "RemoveBatchButton");
            this.RemoveBatchButton.Name = "RemoveBatchButton";
            this.RemoveBatchButton.Click += new System.EventHandler(this.RemoveBatchButton_Click);
            // 
            // SchedulePackSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.PacksDataGridView);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.ApplyBtn);
            this.Name = "SchedulePackSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.PacksDataGridView)).EndInit();
            this.BatchContextMenuStrip.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button ApplyBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.DataGridView PacksDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn PackName;
        private System.Windows.Forms.DataGridViewTextBoxColumn PackNetwork;
        private System.Windows.Forms.DataGridViewTextBoxColumn PackSchedules;
        private System.Windows.Forms.DataGridViewTextBoxColumn PackDescription;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton AddBatchButton;
        private System.Windows.Forms.ToolStripButton EditBatchButton;
        private System.Windows.Forms.ToolStripButton RemoveBatchButton;
        private System.Windows.Forms.ContextMenuStrip BatchContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addBatchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editBatchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeBatchToolStripMenuItem;
    }
}
