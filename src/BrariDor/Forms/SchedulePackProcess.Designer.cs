namespace BrariDor.Forms
{
    partial class SchedulePackProcess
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchedulePackProcess));
            this.label1 = new System.Windows.Forms.Label();
            this.PacketsDropDown = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ProcessStartPicker = new System.Windows.Forms.DateTimePicker();
            this.ProcessStopPicker = new System.Windows.Forms.DateTimePicker();
            this.StartProcessButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // PacketsDropDown
            // 
            this.PacketsDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PacketsDropDown.FormattingEnabled = true;
            resources.ApplyResources(this.PacketsDropDown, "PacketsDropDown");
            this.PacketsDropDown.Name = "PacketsDropDown";
            this.PacketsDropDown.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // ProcessStartPicker
            // 
            resources.ApplyResources(this.ProcessStartPicker, "ProcessStartPicker");
            this.ProcessStartPicker.Name = "ProcessStartPicker";
            this.ProcessStartPicker.ValueChanged += new System.EventHandler(this.OnDateValueChanged);
            // 
            // ProcessStopPicker
            // 
            resources.ApplyResources(this.ProcessStopPicker, "ProcessStopPicker");
            this.ProcessStopPicker.Name = "ProcessStopPicker";
            this.ProcessStopPicker.ValueChanged += new System.EventHandler(this.OnDateValueChanged);
            // 
            // StartProcessButton
            // 
            resources.ApplyResources(this.StartProcessButton, "StartProcessButton");
            this.StartProcessButton.Name = "StartProcessButton";
            this.StartProcessButton.UseVisualStyleBackColor = true;
            this.StartProcessButton.Click += new System.EventHandler(this.StartProcessButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CancelButton, "CancelButton");
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // SchedulePackProcess
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.StartProcessButton);
            this.Controls.Add(this.ProcessStopPicker);
            this.Controls.Add(this.ProcessStartPicker);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.PacketsDropDown);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SchedulePackProcess";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox PacketsDropDown;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker ProcessStartPicker;
        private System.Windows.Forms.DateTimePicker ProcessStopPicker;
        private System.Windows.Forms.Button StartProcessButton;
        private System.Windows.Forms.Button CancelButton;
    }
}
