namespace MidaZa.Forms
{
  partial class AttributesSeparation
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttributesSeparation));
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.AddRuleButton = new System.Windows.Forms.ToolStripButton();
      this.EditRuleButton = new System.Windows.Forms.ToolStripButton();
      this.RemoveRuleButton = new System.Windows.Forms.ToolStripButton();
      this.RulesDataGridView = new System.Windows.Forms.DataGridView();
      this.AttribName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.SeparationPeriod = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.BlockType = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.EnableSeparation = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.OkButton = new System.Windows.Forms.Button();
      this.CancelButton = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.toolStrip1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.RulesDataGridView)).BeginInit();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.toolStrip1);
      this.groupBox1.Controls.Add(this.RulesDataGridView);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // toolStrip1
      // 
      resources.ApplyResources(this.toolStrip1, "toolStrip1");
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddRuleButton,
            this.EditRuleButton,
            this.RemoveRuleButton});
      this.toolStrip1.Name = "toolStrip1";
      // 
      // AddRuleButton
      // 
      this.AddRuleButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.AddRuleButton.Image = global::MidaZa.Properties.Resources.add_mp;
      resources.ApplyResources(this.AddRuleButton, "AddRuleButton");
      this.AddRuleButton.Name = "AddRuleButton";
      this.AddRuleButton.Click += new System.EventHandler(this.AddRuleButton_Click);
      // 
      // EditRuleButton
      // 
      this.EditRuleButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.EditRuleButton.Image = global::MidaZa.Properties.Resources.edit_mp;
      resources.ApplyResources(this.EditRuleButton, "EditRuleButton");
      this.EditRuleButton.Name = "EditRuleButton";
      this.EditRuleButton.Click += new System.EventHandler(this.EditRuleButton_Click);
      // 
      // RemoveRuleButton
      // 
      this.RemoveRuleButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.RemoveRuleButton.Image = global::MidaZa.Properties.Resources.delete_mp;
      resources.ApplyResources(this.RemoveRuleButton, "RemoveRuleButton");
      this.RemoveRuleButton.Name = "RemoveRuleButton";
      this.RemoveRuleButton.Click += new System.EventHandler(this.RemoveRuleButton_Click);
      // 
      // RulesDataGridView
      // 
      this.RulesDataGridView.AllowUserToAddRows = false;
      this.RulesDataGridView.AllowUserToDeleteRows = false;
      this.RulesDataGridView.AllowUserToResizeRows = false;
      resources.ApplyResources(this.RulesDataGridView, "RulesDataGridView");
      this.RulesDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.RulesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      this.RulesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.AttribName,
            this.SeparationPeriod,
            this.BlockType,
            this.EnableSeparation});
      this.RulesDataGridView.MultiSelect = false;
      this.RulesDataGridView.Name = "RulesDataGridView";
      this.RulesDataGridView.ReadOnly = true;
      this.RulesDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      this.RulesDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.RulesDataGridView.SelectionChanged += new System.EventHandler(this.OnSelectionChanged);
      // 
      // AttribName
      // 
      this.AttribName.DataPropertyName = "AttribName";
      resources.ApplyResources(this.AttribName, "AttribName");
      this.AttribName.Name = "AttribName";
      this.AttribName.ReadOnly = true;
      // 
      // SeparationPeriod
      // 
      this.SeparationPeriod.DataPropertyName = "AttribSeparationPeriod";
      resources.ApplyResources(this.SeparationPeriod, "SeparationPeriod");
      this.SeparationPeriod.Name = "SeparationPeriod";
      this.SeparationPeriod.ReadOnly = true;
      // 
      // BlockType
      // 
      this.BlockType.DataPropertyName = "SeparationBlockType";
      resources.ApplyResources(this.BlockType, "BlockType");
      this.BlockType.Name = "BlockType";
      this.BlockType.ReadOnly = true;
      // 
      // EnableSeparation
      // 
      this.EnableSeparation.DataPropertyName = "SeparationEnabled";
      resources.ApplyResources(this.EnableSeparation, "EnableSeparation");
      this.EnableSeparation.Name = "EnableSeparation";
      this.EnableSeparation.ReadOnly = true;
      // 
      // OkButton
      // 
      resources.ApplyResources(this.OkButton, "OkButton");
      this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OkButton.Name = "OkButton";
      this.OkButton.UseVisualStyleBackColor = true;
      // 
      // CancelButton
      // 
      resources.ApplyResources(this.CancelButton, "CancelButton");
      this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelButton.Name = "CancelButton";
      this.CancelButton.UseVisualStyleBackColor = true;
      // 
      // AttributesSeparation
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.CancelButton);
      this.Controls.Add(this.OkButton);
      this.Controls.Add(this.groupBox1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AttributesSeparation";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.groupBox1.ResumeLayout(false);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.RulesDataGridView)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton AddRuleButton;
    private System.Windows.Forms.ToolStripButton EditRuleButton;
    private System.Windows.Forms.ToolStripButton RemoveRuleButton;
    private System.Windows.Forms.DataGridView RulesDataGridView;
    private System.Windows.Forms.Button OkButton;
    private new System.Windows.Forms.Button CancelButton;
    private System.Windows.Forms.DataGridViewTextBoxColumn AttribName;
    private System.Windows.Forms.DataGridViewTextBoxColumn SeparationPeriod;
    private System.Windows.Forms.DataGridViewTextBoxColumn BlockType;
    private System.Windows.Forms.DataGridViewTextBoxColumn EnableSeparation;
  }
}
