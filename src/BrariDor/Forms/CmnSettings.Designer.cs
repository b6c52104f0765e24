namespace BrariDor.Forms
{
	partial class CmnSettings
	{
		private System.ComponentModel.IContainer components = null;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CmnSettings));
			this.ApplyButton = new System.Windows.Forms.Button();
			this.CancelButton = new System.Windows.Forms.Button();
			this.CmnTabControl = new System.Windows.Forms.TabControl();
			this.AlgSettingsTabPage = new System.Windows.Forms.TabPage();
			this.UseSupportScheduleForElemsCheckbox = new System.Windows.Forms.CheckBox();
			this.UseSupportScheduleCheckbox = new System.Windows.Forms.CheckBox();
			this.CheckAttrSeparationWarning = new System.Windows.Forms.CheckBox();
			this.СheckProcessOrderType = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.PartialRadioButton = new System.Windows.Forms.RadioButton();
			this.TotalRadioButton = new System.Windows.Forms.RadioButton();
			this.CheckFilledBlocksCheckBox = new System.Windows.Forms.CheckBox();
			this.PrecisionTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.TimeStretchTabPage = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.StretchModeComboBox = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.MaxStretchValueTextBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.EnableTimeStretchCheckbox = new System.Windows.Forms.CheckBox();
			this.ElemMinRealtimeForStretchTextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.RotationRulesTabPage = new System.Windows.Forms.TabPage();
			this.MagDateLimitRuleCheckBox = new System.Windows.Forms.CheckBox();
			this.CmnTabControl.SuspendLayout();
			this.AlgSettingsTabPage.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.TimeStretchTabPage.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.RotationRulesTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// ApplyButton
			// 
			resources.ApplyResources(this.ApplyButton, "ApplyButton");
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.UseVisualStyleBackColor = true;
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// CancelButton
			// 
			resources.ApplyResources(this.CancelButton, "CancelButton");
			this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.UseVisualStyleBackColor = true;
			// 
			// CmnTabControl
			// 
			this.CmnTabControl.Controls.Add(this.AlgSettingsTabPage);
			this.CmnTabControl.Controls.Add(this.TimeStretchTabPage);
			this.CmnTabControl.Controls.Add(this.RotationRulesTabPage);
			resources.ApplyResources(this.CmnTabControl, "CmnTabControl");
			this.CmnTabControl.Name = "CmnTabControl";
			this.CmnTabControl.SelectedIndex = 0;
			// 
			// AlgSettingsTabPage
			// 
			this.AlgSettingsTabPage.Controls.Add(this.UseSupportScheduleForElemsCheckbox);
			this.AlgSettingsTabPage.Controls.Add(this.UseSupportScheduleCheckbox);
			this.AlgSettingsTabPage.Controls.Add(this.CheckAttrSeparationWarning);
			this.AlgSettingsTabPage.Controls.Add(this.СheckProcessOrderType);
			this.AlgSettingsTabPage.Controls.Add(this.groupBox1);
			this.AlgSettingsTabPage.Controls.Add(this.CheckFilledBlocksCheckBox);
			this.AlgSettingsTabPage.Controls.Add(this.PrecisionTextBox);
			this.AlgSettingsTabPage.Controls.Add(this.label1);
			resources.ApplyResources(this.AlgSettingsTabPage, "AlgSettingsTabPage");
			this.AlgSettingsTabPage.Name = "AlgSettingsTabPage";
			this.AlgSettingsTabPage.UseVisualStyleBackColor = true;
			// 
			// UseSupportScheduleForElemsCheckbox
			// 
			resources.ApplyResources(this.UseSupportScheduleForElemsCheckbox, "UseSupportScheduleForElemsCheckbox");
			this.UseSupportScheduleForElemsCheckbox.Name = "UseSupportScheduleForElemsCheckbox";
			this.UseSupportScheduleForElemsCheckbox.UseVisualStyleBackColor = true;
			this.UseSupportScheduleForElemsCheckbox.CheckedChanged += new System.EventHandler(this.OnSupportScheduleForElemsChanged);
			// 
			// UseSupportScheduleCheckbox
			// 
			resources.ApplyResources(this.UseSupportScheduleCheckbox, "UseSupportScheduleCheckbox");
			this.UseSupportScheduleCheckbox.Name = "UseSupportScheduleCheckbox";
			this.UseSupportScheduleCheckbox.UseVisualStyleBackColor = true;
			this.UseSupportScheduleCheckbox.CheckedChanged += new System.EventHandler(this.OnSupportScheduleChanged);
			// 
			// CheckAttrSeparationWarning
			// 
			resources.ApplyResources(this.CheckAttrSeparationWarning, "CheckAttrSeparationWarning");
			this.CheckAttrSeparationWarning.Name = "CheckAttrSeparationWarning";
			this.CheckAttrSeparationWarning.UseVisualStyleBackColor = true;
			// 
			// СheckProcessOrderType
			// 
			resources.ApplyResources(this.СheckProcessOrderType, "СheckProcessOrderType");
			this.СheckProcessOrderType.Name = "СheckProcessOrderType";
			this.СheckProcessOrderType.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.PartialRadioButton);
			this.groupBox1.Controls.Add(this.TotalRadioButton);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// PartialRadioButton
			// 
			resources.ApplyResources(this.PartialRadioButton, "PartialRadioButton");
			this.PartialRadioButton.Name = "PartialRadioButton";
			this.PartialRadioButton.TabStop = true;
			this.PartialRadioButton.UseVisualStyleBackColor = true;
			// 
			// TotalRadioButton
			// 
			resources.ApplyResources(this.TotalRadioButton, "TotalRadioButton");
			this.TotalRadioButton.Name = "TotalRadioButton";
			this.TotalRadioButton.TabStop = true;
			this.TotalRadioButton.UseVisualStyleBackColor = true;
			// 
			// CheckFilledBlocksCheckBox
			// 
			resources.ApplyResources(this.CheckFilledBlocksCheckBox, "CheckFilledBlocksCheckBox");
			this.CheckFilledBlocksCheckBox.Name = "CheckFilledBlocksCheckBox";
			this.CheckFilledBlocksCheckBox.UseVisualStyleBackColor = true;
			// 
			// PrecisionTextBox
			// 
			resources.ApplyResources(this.PrecisionTextBox, "PrecisionTextBox");
			this.PrecisionTextBox.Name = "PrecisionTextBox";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// TimeStretchTabPage
			// 
			this.TimeStretchTabPage.Controls.Add(this.groupBox2);
			resources.ApplyResources(this.TimeStretchTabPage, "TimeStretchTabPage");
			this.TimeStretchTabPage.Name = "TimeStretchTabPage";
			this.TimeStretchTabPage.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.StretchModeComboBox);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.MaxStretchValueTextBox);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.EnableTimeStretchCheckbox);
			this.groupBox2.Controls.Add(this.ElemMinRealtimeForStretchTextBox);
			this.groupBox2.Controls.Add(this.label4);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// StretchModeComboBox
			// 
			this.StretchModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.StretchModeComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.StretchModeComboBox, "StretchModeComboBox");
			this.StretchModeComboBox.Name = "StretchModeComboBox";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// MaxStretchValueTextBox
			// 
			resources.ApplyResources(this.MaxStretchValueTextBox, "MaxStretchValueTextBox");
			this.MaxStretchValueTextBox.Name = "MaxStretchValueTextBox";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// EnableTimeStretchCheckbox
			// 
			resources.ApplyResources(this.EnableTimeStretchCheckbox, "EnableTimeStretchCheckbox");
			this.EnableTimeStretchCheckbox.Name = "EnableTimeStretchCheckbox";
			this.EnableTimeStretchCheckbox.UseVisualStyleBackColor = true;
			// 
			// ElemMinRealtimeForStretchTextBox
			// 
			resources.ApplyResources(this.ElemMinRealtimeForStretchTextBox, "ElemMinRealtimeForStretchTextBox");
			this.ElemMinRealtimeForStretchTextBox.Name = "ElemMinRealtimeForStretchTextBox";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// RotationRulesTabPage
			// 
			this.RotationRulesTabPage.Controls.Add(this.MagDateLimitRuleCheckBox);
			resources.ApplyResources(this.RotationRulesTabPage, "RotationRulesTabPage");
			this.RotationRulesTabPage.Name = "RotationRulesTabPage";
			this.RotationRulesTabPage.UseVisualStyleBackColor = true;
			// 
			// MagDateLimitRuleCheckBox
			// 
			resources.ApplyResources(this.MagDateLimitRuleCheckBox, "MagDateLimitRuleCheckBox");
			this.MagDateLimitRuleCheckBox.Name = "MagDateLimitRuleCheckBox";
			this.MagDateLimitRuleCheckBox.UseVisualStyleBackColor = true;
			// 
			// CmnSettings
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.CmnTabControl);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.ApplyButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CmnSettings";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.CmnTabControl.ResumeLayout(false);
			this.AlgSettingsTabPage.ResumeLayout(false);
			this.AlgSettingsTabPage.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.TimeStretchTabPage.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.RotationRulesTabPage.ResumeLayout(false);
			this.RotationRulesTabPage.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Button ApplyButton;
		private new System.Windows.Forms.Button CancelButton;
		private System.Windows.Forms.TabControl CmnTabControl;
		private System.Windows.Forms.TabPage AlgSettingsTabPage;
		private System.Windows.Forms.CheckBox CheckFilledBlocksCheckBox;
		private System.Windows.Forms.TextBox PrecisionTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton PartialRadioButton;
		private System.Windows.Forms.RadioButton TotalRadioButton;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox СheckProcessOrderType;
		private System.Windows.Forms.CheckBox CheckAttrSeparationWarning;
		private System.Windows.Forms.TabPage TimeStretchTabPage;
		private System.Windows.Forms.CheckBox EnableTimeStretchCheckbox;
		private System.Windows.Forms.TextBox ElemMinRealtimeForStretchTextBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox MaxStretchValueTextBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox StretchModeComboBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox UseSupportScheduleCheckbox;
		private System.Windows.Forms.TabPage RotationRulesTabPage;
		private System.Windows.Forms.CheckBox MagDateLimitRuleCheckBox;
		private System.Windows.Forms.CheckBox UseSupportScheduleForElemsCheckbox;
	}
}
