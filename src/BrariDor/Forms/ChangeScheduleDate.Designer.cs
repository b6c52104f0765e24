namespace BrariDor.Forms
{
	partial class ChangeScheduleDate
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeScheduleDate));
			this.SchedulesList = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.DatePicker = new System.Windows.Forms.DateTimePicker();
			this.ApplyBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.begHourComboBox = new System.Windows.Forms.ComboBox();
			this.begMinComboBox = new System.Windows.Forms.ComboBox();
			this.endMinComboBox = new System.Windows.Forms.ComboBox();
			this.endHourComboBox = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// SchedulesList
			// 
			this.SchedulesList.AccessibleDescription = null;
			this.SchedulesList.AccessibleName = null;
			resources.ApplyResources(this.SchedulesList, "SchedulesList");
			this.SchedulesList.BackgroundImage = null;
			this.SchedulesList.Font = null;
			this.SchedulesList.FormattingEnabled = true;
			this.SchedulesList.Name = "SchedulesList";
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// DatePicker
			// 
			this.DatePicker.AccessibleDescription = null;
			this.DatePicker.AccessibleName = null;
			resources.ApplyResources(this.DatePicker, "DatePicker");
			this.DatePicker.BackgroundImage = null;
			this.DatePicker.CalendarFont = null;
			this.DatePicker.CustomFormat = null;
			this.DatePicker.Font = null;
			this.DatePicker.Name = "DatePicker";
			// 
			// ApplyBtn
			// 
			this.ApplyBtn.AccessibleDescription = null;
			this.ApplyBtn.AccessibleName = null;
			resources.ApplyResources(this.ApplyBtn, "ApplyBtn");
			this.ApplyBtn.BackgroundImage = null;
			this.ApplyBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ApplyBtn.Font = null;
			this.ApplyBtn.Name = "ApplyBtn";
			this.ApplyBtn.UseVisualStyleBackColor = true;
			// 
			// CancelBtn
			// 
			this.CancelBtn.AccessibleDescription = null;
			this.CancelBtn.AccessibleName = null;
			resources.ApplyResources(this.CancelBtn, "CancelBtn");
			this.CancelBtn.BackgroundImage = null;
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Font = null;
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// begHourComboBox
			// 
			this.begHourComboBox.AccessibleDescription = null;
			this.begHourComboBox.AccessibleName = null;
			resources.ApplyResources(this.begHourComboBox, "begHourComboBox");
			this.begHourComboBox.BackgroundImage = null;
			this.begHourComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.begHourComboBox.Font = null;
			this.begHourComboBox.FormattingEnabled = true;
			this.begHourComboBox.Name = "begHourComboBox";
			// 
			// begMinComboBox
			// 
			this.begMinComboBox.AccessibleDescription = null;
			this.begMinComboBox.AccessibleName = null;
			resources.ApplyResources(this.begMinComboBox, "begMinComboBox");
			this.begMinComboBox.BackgroundImage = null;
			this.begMinComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.begMinComboBox.Font = null;
			this.begMinComboBox.FormattingEnabled = true;
			this.begMinComboBox.Name = "begMinComboBox";
			// 
			// endMinComboBox
			// 
			this.endMinComboBox.AccessibleDescription = null;
			this.endMinComboBox.AccessibleName = null;
			resources.ApplyResources(this.endMinComboBox, "endMinComboBox");
			this.endMinComboBox.BackgroundImage = null;
			this.endMinComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.endMinComboBox.Font = null;
			this.endMinComboBox.FormattingEnabled = true;
			this.endMinComboBox.Name = "endMinComboBox";
			// 
			// endHourComboBox
			// 
			this.endHourComboBox.AccessibleDescription = null;
			this.endHourComboBox.AccessibleName = null;
			resources.ApplyResources(this.endHourComboBox, "endHourComboBox");
			this.endHourComboBox.BackgroundImage = null;
			this.endHourComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.endHourComboBox.Font = null;
			this.endHourComboBox.FormattingEnabled = true;
			this.endHourComboBox.Name = "endHourComboBox";
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Font = null;
			this.label4.Name = "label4";
			// 
			// label5
			// 
			this.label5.AccessibleDescription = null;
			this.label5.AccessibleName = null;
			resources.ApplyResources(this.label5, "label5");
			this.label5.Font = null;
			this.label5.Name = "label5";
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Controls.Add(this.begMinComboBox);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.begHourComboBox);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.endHourComboBox);
			this.groupBox1.Controls.Add(this.endMinComboBox);
			this.groupBox1.Font = null;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// ChangeScheduleDate
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.ApplyBtn);
			this.Controls.Add(this.DatePicker);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.SchedulesList);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangeScheduleDate";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ComboBox SchedulesList;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker DatePicker;
		private System.Windows.Forms.Button ApplyBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox begHourComboBox;
		private System.Windows.Forms.ComboBox begMinComboBox;
		private System.Windows.Forms.ComboBox endMinComboBox;
		private System.Windows.Forms.ComboBox endHourComboBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.GroupBox groupBox1;
	}
}
