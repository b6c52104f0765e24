namespace BrariDor {
    partial class ElementsPanel {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementsPanel));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.MeltevanElementsGridView = new System.Windows.Forms.DataGridView();
            this.ProcessOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AttrValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Priority = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Category = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SelectWay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaxCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MinDurations = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaxDurations = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.meltevanContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddDectoItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditDectoItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RemoveDectoItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.processOrderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.priorityMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectionMethodMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repeatMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.attrSeparationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.showHistogramMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AddMeltevanItemButton = new System.Windows.Forms.ToolStripButton();
            this.EditMeltevanItemButton = new System.Windows.Forms.ToolStripButton();
            this.RemoveMeltevanItemButton = new System.Windows.Forms.ToolStripButton();
            this.RefreshContentButton = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.MeltevanElementsGridView)).BeginInit();
            this.meltevanContextMenu.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MeltevanElementsGridView
            // 
            resources.ApplyResources(this.MeltevanElementsGridView, "MeltevanElementsGridView");
            this.MeltevanElementsGridView.AllowDrop = true;
            this.MeltevanElementsGridView.AllowUserToAddRows = false;
            this.MeltevanElementsGridView.AllowUserToDeleteRows = false;
            this.MeltevanElementsGridView.AllowUserToResizeRows = false;
            this.MeltevanElementsGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.MeltevanElementsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.MeltevanElementsGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ProcessOrder,
            this.AttrValue,
            this.Priority,
            this.Category,
            this.SelectWay,
            this.MaxCount,
            this.MinDurations,
            this.MaxDurations});
            this.MeltevanElementsGridView.ContextMenuStrip = this.meltevanContextMenu;
            this.MeltevanElementsGridView.MultiSelect = false;
            this.MeltevanElementsGridView.Name = "MeltevanElementsGridView";
            this.MeltevanElementsGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.MeltevanElementsGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.OnMeltevanElementsCellFormatting);
            this.MeltevanElementsGridView.SelectionChanged += new System.EventHandler(this.OnSelectionChanged);
            this.MeltevanElementsGridView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnMeltevanElementsGridViewDragDrop);
            this.MeltevanElementsGridView.DragOver += new System.Windows.Forms.DragEventHandler(this.OnMeltevanElementsGridViewDragOver);
            this.MeltevanElementsGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMeltevanElementsGridViewMouseDown);
            this.MeltevanElementsGridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMeltevanElementsGridViewMouseMove);
            // 
            // ProcessOrder
            // 
            this.ProcessOrder.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ProcessOrder.DataPropertyName = "ProcessOrder";
            resources.ApplyResources(this.ProcessOrder, "ProcessOrder");
            this.ProcessOrder.MaxInputLength = 2;
            this.ProcessOrder.Name = "ProcessOrder";
            this.ProcessOrder.ReadOnly = true;
            // 
            // AttrValue
            // 
            this.AttrValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.AttrValue.DataPropertyName = "Name";
            resources.ApplyResources(this.AttrValue, "AttrValue");
            this.AttrValue.Name = "AttrValue";
            this.AttrValue.ReadOnly = true;
            this.AttrValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Priority
            // 
            this.Priority.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Priority.DataPropertyName = "Priority";
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Priority.DefaultCellStyle = dataGridViewCellStyle1;
            this.Priority.FillWeight = 120F;
            resources.ApplyResources(this.Priority, "Priority");
            this.Priority.Name = "Priority";
            this.Priority.ReadOnly = true;
            this.Priority.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Priority.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Category
            // 
            this.Category.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Category.DataPropertyName = "Category";
            this.Category.FillWeight = 62.44616F;
            resources.ApplyResources(this.Category, "Category");
            this.Category.Name = "Category";
            this.Category.ReadOnly = true;
            this.Category.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Category.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SelectWay
            // 
            this.SelectWay.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.SelectWay.DataPropertyName = "SelectionType";
            this.SelectWay.FillWeight = 120F;
            resources.ApplyResources(this.SelectWay, "SelectWay");
            this.SelectWay.Name = "SelectWay";
            this.SelectWay.ReadOnly = true;
            this.SelectWay.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SelectWay.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // MaxCount
            // 
            this.MaxCount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.MaxCount.DataPropertyName = "MaxCount";
            this.MaxCount.FillWeight = 80F;
            resources.ApplyResources(this.MaxCount, "MaxCount");
            this.MaxCount.Name = "MaxCount";
            this.MaxCount.ReadOnly = true;
            this.MaxCount.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.MaxCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // MinDurations
            // 
            this.MinDurations.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.MinDurations.DataPropertyName = "MinFormatDuration";
            this.MinDurations.FillWeight = 80F;
            resources.ApplyResources(this.MinDurations, "MinDurations");
            this.MinDurations.Name = "MinDurations";
            this.MinDurations.ReadOnly = true;
            this.MinDurations.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.MinDurations.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // MaxDurations
            // 
            this.MaxDurations.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.MaxDurations.DataPropertyName = "MaxFormatDuration";
            this.MaxDurations.FillWeight = 80F;
            resources.ApplyResources(this.MaxDurations, "MaxDurations");
            this.MaxDurations.Name = "MaxDurations";
            this.MaxDurations.ReadOnly = true;
            this.MaxDurations.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.MaxDurations.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // meltevanContextMenu
            // 
            resources.ApplyResources(this.meltevanContextMenu, "meltevanContextMenu");
            this.meltevanContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddDectoItemToolStripMenuItem,
            this.EditDectoItemToolStripMenuItem,
            this.RemoveDectoItemToolStripMenuItem,
            this.toolStripMenuItem1,
            this.toolStripSeparator2,
            this.processOrderMenuItem,
            this.priorityMenuItem,
            this.selectionMethodMenuItem,
            this.repeatMenuItem,
            this.attrSeparationMenuItem,
            this.toolStripSeparator1,
            this.showHistogramMenuItem});
            this.meltevanContextMenu.Name = "meltevanContextMenu";
            this.meltevanContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextMenuOpening);
            // 
            // AddDectoItemToolStripMenuItem
            // 
            resources.ApplyResources(this.AddDectoItemToolStripMenuItem, "AddDectoItemToolStripMenuItem");
            this.AddDectoItemToolStripMenuItem.Image = global::MidaZa.Properties.Resources.add_mp;
            this.AddDectoItemToolStripMenuItem.Name = "AddDectoItemToolStripMenuItem";
            this.AddDectoItemToolStripMenuItem.Click += new System.EventHandler(this.AddMeltevanItemButton_Click);
            // 
            // EditDectoItemToolStripMenuItem
            // 
            resources.ApplyResources(this.EditDectoItemToolStripMenuItem, "EditDectoItemToolStripMenuItem");
            this.EditDectoItemToolStripMenuItem.Image = global::MidaZa.Properties.Resources.edit_mp;
            this.EditDectoItemToolStripMenuItem.Name = "EditDectoItemToolStripMenuItem";
            this.EditDectoItemToolStripMenuItem.Click += new System.EventHandler(this.EditMeltevanItemButton_Click);
            // 
            // RemoveDectoItemToolStripMenuItem
            // 
            resources.ApplyResources(this.RemoveDectoItemToolStripMenuItem, "RemoveDectoItemToolStripMenuItem");
            this.RemoveDectoItemToolStripMenuItem.Image = global::MidaZa.Properties.Resources.delete_mp;
            this.RemoveDectoItemToolStripMenuItem.Name = "RemoveDectoItemToolStripMenuItem";
            this.RemoveDectoItemToolStripMenuItem.Click += new System.EventHandler(this.RemoveMeltevanItemButton_Click);
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Image = global::MidaZa.Properties.Resources.bill_filter;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.RefreshContentButton_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // processOrderMenuItem
            // 
            resources.ApplyResources(this.processOrderMenuItem, "processOrderMenuItem");
            this.processOrderMenuItem.Name = "processOrderMenuItem";
            this.processOrderMenuItem.Click += new System.EventHandler(this.OnChangeProcessOrder);
            // 
            // priorityMenuItem
            // 
            resources.ApplyResources(this.priorityMenuItem, "priorityMenuItem");
            this.priorityMenuItem.Name = "priorityMenuItem";
            // 
            // selectionMethodMenuItem
            // 
            resources.ApplyResources(this.selectionMethodMenuItem, "selectionMethodMenuItem");
            this.selectionMethodMenuItem.Name = "selectionMethodMenuItem";
            // 
            // repeatMenuItem
            // 
            resources.ApplyResources(this.repeatMenuItem, "repeatMenuItem");
            this.repeatMenuItem.Name = "repeatMenuItem";
            // 
            // attrSeparationMenuItem
            // 
            resources.ApplyResources(this.attrSeparationMenuItem, "attrSeparationMenuItem");
            this.attrSeparationMenuItem.Name = "attrSeparationMenuItem";
            this.attrSeparationMenuItem.Click += new System.EventHandler(this.OnAttributesSeparationChanged);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // showHistogramMenuItem
            // 
            resources.ApplyResources(this.showHistogramMenuItem, "showHistogramMenuItem");
            this.showHistogramMenuItem.Name = "showHistogramMenuItem";
            this.showHistogramMenuItem.Click += new System.EventHandler(this.showHistogramMenuItem_Click);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddMeltevanItemButton,
            this.EditMeltevanItemButton,
            this.RemoveMeltevanItemButton,
            this.RefreshContentButton});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // AddMeltevanItemButton
            // 
            resources.ApplyResources(this.AddMeltevanItemButton, "AddMeltevanItemButton");
            this.AddMeltevanItemButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddMeltevanItemButton.Image = global::MidaZa.Properties.Resources.add_mp;
            this.AddMeltevanItemButton.Name = "AddMeltevanItemButton";
            this.AddMeltevanItemButton.Click += new System.EventHandler(this.AddMeltevanItemButton_Click);
            // 
            // EditMeltevanItemButton
            // 
            resources.ApplyResources(this.EditMeltevanItemButton, "EditMeltevanItemButton");
            this.EditMeltevanItemButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.EditMeltevanItemButton.Image = global::MidaZa.Properties.Resources.edit_mp;
            this.EditMeltevanItemButton.Name = "EditMeltevanItemButton";
            this.EditMeltevanItemButton.Click += new System.EventHandler(this.EditMeltevanItemButton_Click);
            // 
            // RemoveMeltevanItemButton
            // 
            resources.ApplyResources(this.RemoveMeltevanItemButton, "RemoveMeltevanItemButton");
            this.RemoveMeltevanItemButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RemoveMeltevanItemButton.Image = global::MidaZa.Properties.Resources.delete_mp;
            this.RemoveMeltevanItemButton.Name = "RemoveMeltevanItemButton";
            this.RemoveMeltevanItemButton.Click += new System.EventHandler(this.RemoveMeltevanItemButton_Click);
            // 
            // RefreshContentButton
            // 
            resources.ApplyResources(this.RefreshContentButton, "RefreshContentButton");
            this.RefreshContentButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.RefreshContentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RefreshContentButton.Image = global::MidaZa.Properties.Resources.bill_filter;
            this.RefreshContentButton.Name = "RefreshContentButton";
            this.RefreshContentButton.Click += new System.EventHandler(this.RefreshContentButton_Click);
            // 
            // ElementsPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.MeltevanElementsGridView);
            this.Name = "ElementsPanel";
            ((System.ComponentModel.ISupportInitialize)(this.MeltevanElementsGridView)).EndInit();
            this.meltevanContextMenu.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView MeltevanElementsGridView;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ContextMenuStrip meltevanContextMenu;
        private System.Windows.Forms.ToolStripMenuItem priorityMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectionMethodMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repeatMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem showHistogramMenuItem;
        private System.Windows.Forms.ToolStripButton AddMeltevanItemButton;
        private System.Windows.Forms.ToolStripButton EditMeltevanItemButton;
        private System.Windows.Forms.ToolStripButton RemoveMeltevanItemButton;
        private System.Windows.Forms.ToolStripMenuItem AddDectoItemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EditDectoItemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RemoveDectoItemToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton RefreshContentButton;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem processOrderMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProcessOrder;
        private System.Windows.Forms.DataGridViewTextBoxColumn AttrValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn Priority;
        private System.Windows.Forms.DataGridViewTextBoxColumn Category;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelectWay;
        private System.Windows.Forms.DataGridViewTextBoxColumn MaxCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn MinDurations;
        private System.Windows.Forms.DataGridViewTextBoxColumn MaxDurations;
        private System.Windows.Forms.ToolStripMenuItem attrSeparationMenuItem;
    }
}
