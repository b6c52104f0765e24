namespace MidaZa.Forms
{
    partial class AttributeSelector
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttributeSelector));
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.UserAttributesComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.AttributeValuesListBox = new System.Windows.Forms.CheckedListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.AttributeTypesComboBox = new System.Windows.Forms.ComboBox();
            this.AttrValueFilterTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // UserAttributesComboBox
            // 
            this.UserAttributesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UserAttributesComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.UserAttributesComboBox, "UserAttributesComboBox");
            this.UserAttributesComboBox.Name = "UserAttributesComboBox";
            this.UserAttributesComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSelectionChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // AttributeValuesListBox
            // 
            this.AttributeValuesListBox.FormattingEnabled = true;
            resources.ApplyResources(this.AttributeValuesListBox, "AttributeValuesListBox");
            this.AttributeValuesListBox.Name = "AttributeValuesListBox";
            this.AttributeValuesListBox.Sorted = true;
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
            // AttributeTypesComboBox
            // 
            this.AttributeTypesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AttributeTypesComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.AttributeTypesComboBox, "AttributeTypesComboBox");
            this.AttributeTypesComboBox.Name = "AttributeTypesComboBox";
            this.AttributeTypesComboBox.SelectedIndexChanged += new System.EventHandler(this.OnChangeAttributeType);
            // 
            // AttrValueFilterTextBox
            // 
            resources.ApplyResources(this.AttrValueFilterTextBox, "AttrValueFilterTextBox");
            this.AttrValueFilterTextBox.Name = "AttrValueFilterTextBox";
            this.AttrValueFilterTextBox.TextChanged += new System.EventHandler(this.OnAttributeFilterValueChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // AttributeSelector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.AttrValueFilterTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.AttributeTypesComboBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.AttributeValuesListBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.UserAttributesComboBox);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AttributeSelector";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ComboBox UserAttributesComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox AttributeValuesListBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox AttributeTypesComboBox;
        private System.Windows.Forms.TextBox AttrValueFilterTextBox;
        private System.Windows.Forms.Label label4;
    }
}
