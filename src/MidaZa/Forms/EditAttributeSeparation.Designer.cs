namespace MidaZa.Forms
{
    partial class EditAttributeSeparation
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditAttributeSeparation));
            this.AttributesGroupBox = new System.Windows.Forms.GroupBox();
            this.AttributesListBox = new System.Windows.Forms.ListBox();
            this.AddAttributeBtn = new System.Windows.Forms.Button();
            this.AddTitleBtn = new System.Windows.Forms.Button();
            this.RemoveAttributeBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.PeriodUpDown = new System.Windows.Forms.NumericUpDown();
            this.BlocksGroupBox = new System.Windows.Forms.GroupBox();
            this.CommercialsCheckBox = new System.Windows.Forms.CheckBox();
            this.NewsCheckBox = new System.Windows.Forms.CheckBox();
            this.ProgramCheckBox = new System.Windows.Forms.CheckBox();
            this.MusicCheckBox = new System.Windows.Forms.CheckBox();
            this.BlockCheckBox = new System.Windows.Forms.CheckBox();
            this.ActiveCheckBox = new System.Windows.Forms.CheckBox();
            this.OkBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.AttributesGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PeriodUpDown)).BeginInit();
            this.BlocksGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // AttributesGroupBox
            // 
            resources.ApplyResources(this.AttributesGroupBox, "AttributesGroupBox");
            this.AttributesGroupBox.Controls.Add(this.AttributesListBox);
            this.AttributesGroupBox.Controls.Add(this.AddAttributeBtn);
            this.AttributesGroupBox.Controls.Add(this.AddTitleBtn);
            this.AttributesGroupBox.Controls.Add(this.RemoveAttributeBtn);
            this.AttributesGroupBox.Name = "AttributesGroupBox";
            this.AttributesGroupBox.TabStop = false;
            // 
            // AttributesListBox
            // 
            this.AttributesListBox.FormattingEnabled = true;
            resources.ApplyResources(this.AttributesListBox, "AttributesListBox");
            this.AttributesListBox.Name = "AttributesListBox";
            this.AttributesListBox.SelectedIndexChanged += new System.EventHandler(this.OnAttributeSelectionChanged);
            // 
            // AddAttributeBtn
            // 
            resources.ApplyResources(this.AddAttributeBtn, "AddAttributeBtn");
            this.AddAttributeBtn.Name = "AddAttributeBtn";
            this.AddAttributeBtn.UseVisualStyleBackColor = true;
            this.AddAttributeBtn.Click += new System.EventHandler(this.AddAttributeBtn_Click);
            // 
            // AddTitleBtn
            // 
            resources.ApplyResources(this.AddTitleBtn, "AddTitleBtn");
            this.AddTitleBtn.Name = "AddTitleBtn";
            this.AddTitleBtn.UseVisualStyleBackColor = true;
            this.AddTitleBtn.Click += new System.EventHandler(this.AddTitleBtn_Click);
            // 
            // RemoveAttributeBtn
            // 
            resources.ApplyResources(this.RemoveAttributeBtn, "RemoveAttributeBtn");
            this.RemoveAttributeBtn.Name = "RemoveAttributeBtn";
            this.RemoveAttributeBtn.UseVisualStyleBackColor = true;
            this.RemoveAttributeBtn.Click += new System.EventHandler(this.RemoveAttributeBtn_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // PeriodUpDown
            // 
            resources.ApplyResources(this.PeriodUpDown, "PeriodUpDown");
            this.PeriodUpDown.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
            this.PeriodUpDown.Name = "PeriodUpDown";
            // 
            // BlocksGroupBox
            // 
            resources.ApplyResources(this.BlocksGroupBox, "BlocksGroupBox");
            this.BlocksGroupBox.Controls.Add(this.CommercialsCheckBox);
            this.BlocksGroupBox.Controls.Add(this.NewsCheckBox);
            this.BlocksGroupBox.Controls.Add(this.ProgramCheckBox);
            this.BlocksGroupBox.Controls.Add(this.MusicCheckBox);
            this.BlocksGroupBox.Controls.Add(this.BlockCheckBox);
            this.BlocksGroupBox.Name = "BlocksGroupBox";
            this.BlocksGroupBox.TabStop = false;
            // 
            // CommercialsCheckBox
            // 
            resources.ApplyResources(this.CommercialsCheckBox, "CommercialsCheckBox");
            this.CommercialsCheckBox.Name = "CommercialsCheckBox";
            this.CommercialsCheckBox.UseVisualStyleBackColor = true;
            // 
            // NewsCheckBox
            // 
            resources.ApplyResources(this.NewsCheckBox, "NewsCheckBox");
            this.NewsCheckBox.Name = "NewsCheckBox";
            this.NewsCheckBox.UseVisualStyleBackColor = true;
            // 
            // ProgramCheckBox
            // 
            resources.ApplyResources(this.ProgramCheckBox, "ProgramCheckBox");
            this.ProgramCheckBox.Name = "ProgramCheckBox";
            this.ProgramCheckBox.UseVisualStyleBackColor = true;
            // 
            // MusicCheckBox
            // 
            resources.ApplyResources(this.MusicCheckBox, "MusicCheckBox");
            this.MusicCheckBox.Name = "MusicCheckBox";
            this.MusicCheckBox.UseVisualStyleBackColor = true;
            // 
            // BlockCheckBox
            // 
            resources.ApplyResources(this.BlockCheckBox, "BlockCheckBox");
            this.BlockCheckBox.Name = "BlockCheckBox";
            this.BlockCheckBox.UseVisualStyleBackColor = true;
            // 
            // ActiveCheckBox
            // 
            resources.ApplyResources(this.ActiveCheckBox, "ActiveCheckBox");
            this.ActiveCheckBox.Name = "ActiveCheckBox";
            this.ActiveCheckBox.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            resources.ApplyResources(this.OkBtn, "OkBtn");
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // EditAttributeSeparation
            // 
            this.AcceptButton = this.OkBtn;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.ActiveCheckBox);
            this.Controls.Add(this.BlocksGroupBox);
            this.Controls.Add(this.PeriodUpDown);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.AttributesGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditAttributeSeparation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.AttributesGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PeriodUpDown)).EndInit();
            this.BlocksGroupBox.ResumeLayout(false);
            this.BlocksGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox AttributesGroupBox;
        private System.Windows.Forms.ListBox AttributesListBox;
        private System.Windows.Forms.Button AddAttributeBtn;
        private System.Windows.Forms.Button AddTitleBtn;
        private System.Windows.Forms.Button RemoveAttributeBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown PeriodUpDown;
        private System.Windows.Forms.GroupBox BlocksGroupBox;
        private System.Windows.Forms.CheckBox CommercialsCheckBox;
        private System.Windows.Forms.CheckBox NewsCheckBox;
        private System.Windows.Forms.CheckBox ProgramCheckBox;
        private System.Windows.Forms.CheckBox MusicCheckBox;
        private System.Windows.Forms.CheckBox BlockCheckBox;
        private System.Windows.Forms.CheckBox ActiveCheckBox;
        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.Button CancelBtn;
    }
}
