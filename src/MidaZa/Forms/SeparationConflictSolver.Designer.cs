namespace MidaZa.Forms
{
    partial class SeparationConflictSolver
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SeparationConflictSolver));
            this.label1 = new System.Windows.Forms.Label();
            this.BlockTimeLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.MeltevanTypeLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ConflictsDataGridView = new System.Windows.Forms.DataGridView();
            this.SpotColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AttributesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ConflictBlockColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ConflictSpotColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WarningTextBox = new System.Windows.Forms.TextBox();
            this.AddSelectedBtn = new System.Windows.Forms.Button();
            this.SkipElementBtn = new System.Windows.Forms.Button();
            this.SkipBlockBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ConflictsDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // BlockTimeLabel
            // 
            resources.ApplyResources(this.BlockTimeLabel, "BlockTimeLabel");
            this.BlockTimeLabel.Name = "BlockTimeLabel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // MeltevanTypeLabel
            // 
            resources.ApplyResources(this.MeltevanTypeLabel, "MeltevanTypeLabel");
            this.MeltevanTypeLabel.Name = "MeltevanTypeLabel";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // ConflictsDataGridView
            // 
            this.ConflictsDataGridView.AllowUserToAddRows = false;
            this.ConflictsDataGridView.AllowUserToDeleteRows = false;
            this.ConflictsDataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.ConflictsDataGridView, "ConflictsDataGridView");
            this.ConflictsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ConflictsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.ConflictsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SpotColumn,
            this.AttributesColumn,
            this.ConflictBlockColumn,
            this.ConflictSpotColumn});
            this.ConflictsDataGridView.MultiSelect = false;
            this.ConflictsDataGridView.Name = "ConflictsDataGridView";
            this.ConflictsDataGridView.ReadOnly = true;
            this.ConflictsDataGridView.RowHeadersVisible = false;
            this.ConflictsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ConflictsDataGridView.SelectionChanged += new System.EventHandler(this.OnSelectionChanged);
            // 
            // SpotColumn
            // 
            this.SpotColumn.DataPropertyName = "SpotName";
            resources.ApplyResources(this.SpotColumn, "SpotColumn");
            this.SpotColumn.Name = "SpotColumn";
            this.SpotColumn.ReadOnly = true;
            // 
            // AttributesColumn
            // 
            this.AttributesColumn.DataPropertyName = "Attributes";
            resources.ApplyResources(this.AttributesColumn, "AttributesColumn");
            this.AttributesColumn.Name = "AttributesColumn";
            this.AttributesColumn.ReadOnly = true;
            // 
            // ConflictBlockColumn
            // 
            this.ConflictBlockColumn.DataPropertyName = "ConflictBlockTime";
            resources.ApplyResources(this.ConflictBlockColumn, "ConflictBlockColumn");
            this.ConflictBlockColumn.Name = "ConflictBlockColumn";
            this.ConflictBlockColumn.ReadOnly = true;
            // 
            // ConflictSpotColumn
            // 
            this.ConflictSpotColumn.DataPropertyName = "ConflictSpotName";
            resources.ApplyResources(this.ConflictSpotColumn, "ConflictSpotColumn");
            this.ConflictSpotColumn.Name = "ConflictSpotColumn";
            this.ConflictSpotColumn.ReadOnly = true;
            // 
            // WarningTextBox
            // 
            resources.ApplyResources(this.WarningTextBox, "WarningTextBox");
            this.WarningTextBox.Name = "WarningTextBox";
            this.WarningTextBox.ReadOnly = true;
            // 
            // AddSelectedBtn
            // 
            resources.ApplyResources(this.AddSelectedBtn, "AddSelectedBtn");
            this.AddSelectedBtn.Name = "AddSelectedBtn";
            this.AddSelectedBtn.UseVisualStyleBackColor = true;
            this.AddSelectedBtn.Click += new System.EventHandler(this.AddSelectedBtn_Click);
            // 
            // SkipElementBtn
            // 
            resources.ApplyResources(this.SkipElementBtn, "SkipElementBtn");
            this.SkipElementBtn.Name = "SkipElementBtn";
            this.SkipElementBtn.UseVisualStyleBackColor = true;
            this.SkipElementBtn.Click += new System.EventHandler(this.SkipElementBtn_Click);
            // 
            // SkipBlockBtn
            // 
            resources.ApplyResources(this.SkipBlockBtn, "SkipBlockBtn");
            this.SkipBlockBtn.Name = "SkipBlockBtn";
            this.SkipBlockBtn.UseVisualStyleBackColor = true;
            this.SkipBlockBtn.Click += new System.EventHandler(this.SkipBlockBtn_Click);
            // 
            // SeparationConflictSolver
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SkipBlockBtn);
            this.Controls.Add(this.SkipElementBtn);
            this.Controls.Add(this.AddSelectedBtn);
            this.Controls.Add(this.WarningTextBox);
            this.Controls.Add(this.ConflictsDataGridView);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.MeltevanTypeLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.BlockTimeLabel);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SeparationConflictSolver";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.ConflictsDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label BlockTimeLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label MeltevanTypeLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridView ConflictsDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn SpotColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn AttributesColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ConflictBlockColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ConflictSpotColumn;
        private System.Windows.Forms.TextBox WarningTextBox;
        private System.Windows.Forms.Button AddSelectedBtn;
        private System.Windows.Forms.Button SkipElementBtn;
        private System.Windows.Forms.Button SkipBlockBtn;
    }
}
