namespace BrariDor.Forms
{
	partial class MeltevanValues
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeltevanValues));
			this.label1 = new System.Windows.Forms.Label();
			this.TypesComboBox = new System.Windows.Forms.ComboBox();
			this.ValuesListBox = new System.Windows.Forms.ListBox();
			this.AddBtn = new System.Windows.Forms.Button();
			this.RenameBtn = new System.Windows.Forms.Button();
			this.RemoveBtn = new System.Windows.Forms.Button();
			this.CloseBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// TypesComboBox
			// 
			this.TypesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TypesComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.TypesComboBox, "TypesComboBox");
			this.TypesComboBox.Name = "TypesComboBox";
			this.TypesComboBox.SelectedIndexChanged += new System.EventHandler(this.OnTypeChanged);
			// 
			// ValuesListBox
			// 
			this.ValuesListBox.FormattingEnabled = true;
			resources.ApplyResources(this.ValuesListBox, "ValuesListBox");
			this.ValuesListBox.Name = "ValuesListBox";
			this.ValuesListBox.SelectedIndexChanged += new System.EventHandler(this.OnValueChanged);
			// 
			// AddBtn
			// 
			resources.ApplyResources(this.AddBtn, "AddBtn");
			this.AddBtn.Name = "AddBtn";
			this.AddBtn.UseVisualStyleBackColor = true;
			this.AddBtn.Click += new System.EventHandler(this.AddBtn_Click);
			// 
			// RenameBtn
			// 
			resources.ApplyResources(this.RenameBtn, "RenameBtn");
			this.RenameBtn.Name = "RenameBtn";
			this.RenameBtn.UseVisualStyleBackColor = true;
			this.RenameBtn.Click += new System.EventHandler(this.RenameBtn_Click);
			// 
			// RemoveBtn
			// 
			resources.ApplyResources(this.RemoveBtn, "RemoveBtn");
			this.RemoveBtn.Name = "RemoveBtn";
			this.RemoveBtn.UseVisualStyleBackColor = true;
			this.RemoveBtn.Click += new System.EventHandler(this.RemoveBtn_Click);
			// 
			// CloseBtn
			// 
			this.CloseBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.CloseBtn, "CloseBtn");
			this.CloseBtn.Name = "CloseBtn";
			this.CloseBtn.UseVisualStyleBackColor = true;
			// 
			// MeltevanValues
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.CloseBtn;
			this.Controls.Add(this.CloseBtn);
			this.Controls.Add(this.RemoveBtn);
			this.Controls.Add(this.RenameBtn);
			this.Controls.Add(this.AddBtn);
			this.Controls.Add(this.ValuesListBox);
			this.Controls.Add(this.TypesComboBox);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MeltevanValues";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox TypesComboBox;
		private System.Windows.Forms.ListBox ValuesListBox;
		private System.Windows.Forms.Button AddBtn;
		private System.Windows.Forms.Button RenameBtn;
		private System.Windows.Forms.Button RemoveBtn;
		private System.Windows.Forms.Button CloseBtn;
	}
}
