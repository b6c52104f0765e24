namespace BrariDor.Forms
{
    partial class MeltevanElementEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeltevanElementEditor));
            this.elementsList = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.categoriesList = new System.Windows.Forms.ListBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AddCategoryButton = new System.Windows.Forms.ToolStripButton();
            this.RemoveCategoryButton = new System.Windows.Forms.ToolStripButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ApplyBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.NewsRbtn = new System.Windows.Forms.RadioButton();
            this.IssueRbtn = new System.Windows.Forms.RadioButton();
            this.MusicRbtn = new System.Windows.Forms.RadioButton();
            this.JingleRbtn = new System.Windows.Forms.RadioButton();
            this.AdvertismentRbtn = new System.Windows.Forms.RadioButton();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // elementsList
            // 
            resources.ApplyResources(this.elementsList, "elementsList");
            this.elementsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.elementsList.FormattingEnabled = true;
            this.elementsList.Name = "elementsList";
            this.elementsList.Sorted = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // categoriesList
            // 
            resources.ApplyResources(this.categoriesList, "categoriesList");
            this.categoriesList.FormattingEnabled = true;
            this.categoriesList.Name = "categoriesList";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddCategoryButton,
            this.RemoveCategoryButton});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // AddCategoryButton
            // 
            resources.ApplyResources(this.AddCategoryButton, "AddCategoryButton");
            this.AddCategoryButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddCategoryButton.Image = global::MidaZa.Properties.Resources.add_mp;
            this.AddCategoryButton.Name = "AddCategoryButton";
            this.AddCategoryButton.Click += new System.EventHandler(this.AddCategoryButton_Click);
            // 
            // RemoveCategoryButton
            // 
            resources.ApplyResources(this.RemoveCategoryButton, "RemoveCategoryButton");
            this.RemoveCategoryButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RemoveCategoryButton.Image = global::MidaZa.Properties.Resources.delete_mp;
            this.RemoveCategoryButton.Name = "RemoveCategoryButton";
            this.RemoveCategoryButton.Click += new System.EventHandler(this.RemoveCategoryButton_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.toolStrip1);
            this.groupBox1.Controls.Add(this.categoriesList);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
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
            // NewsRbtn
            // 
            resources.ApplyResources(this.NewsRbtn, "NewsRbtn");
            this.NewsRbtn.Name = "NewsRbtn";
            this.NewsRbtn.Tag = "5";
            this.NewsRbtn.UseVisualStyleBackColor = true;
            this.NewsRbtn.CheckedChanged += new System.EventHandler(this.OnChangedState);
            // 
            // IssueRbtn
            // 
            resources.ApplyResources(this.IssueRbtn, "IssueRbtn");
            this.IssueRbtn.Name = "IssueRbtn";
            this.IssueRbtn.Tag = "4";
            this.IssueRbtn.UseVisualStyleBackColor = true;
            this.IssueRbtn.CheckedChanged += new System.EventHandler(this.OnChangedState);
            // 
            // MusicRbtn
            // 
            resources.ApplyResources(this.MusicRbtn, "MusicRbtn");
            this.MusicRbtn.Checked = true;
            this.MusicRbtn.Name = "MusicRbtn";
            this.MusicRbtn.TabStop = true;
            this.MusicRbtn.Tag = "3";
            this.MusicRbtn.UseVisualStyleBackColor = true;
            this.MusicRbtn.CheckedChanged += new System.EventHandler(this.OnChangedState);
            // 
            // JingleRbtn
            // 
            resources.ApplyResources(this.JingleRbtn, "JingleRbtn");
            this.JingleRbtn.Name = "JingleRbtn";
            this.JingleRbtn.Tag = "2";
            this.JingleRbtn.UseVisualStyleBackColor = true;
            this.JingleRbtn.CheckedChanged += new System.EventHandler(this.OnChangedState);
            // 
            // AdvertismentRbtn
            // 
            resources.ApplyResources(this.AdvertismentRbtn, "AdvertismentRbtn");
            this.AdvertismentRbtn.Name = "AdvertismentRbtn";
            this.AdvertismentRbtn.Tag = "1";
            this.AdvertismentRbtn.UseVisualStyleBackColor = true;
            this.AdvertismentRbtn.CheckedChanged += new System.EventHandler(this.OnChangedState);
            // 
            // MeltevanElementEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.NewsRbtn);
            this.Controls.Add(this.IssueRbtn);
            this.Controls.Add(this.MusicRbtn);
            this.Controls.Add(this.JingleRbtn);
            this.Controls.Add(this.AdvertismentRbtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.ApplyBtn);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.elementsList);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MeltevanElementEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListBox categoriesList;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton AddCategoryButton;
        private System.Windows.Forms.ToolStripButton RemoveCategoryButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button ApplyBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.RadioButton NewsRbtn;
        private System.Windows.Forms.RadioButton IssueRbtn;
        private System.Windows.Forms.RadioButton MusicRbtn;
        private System.Windows.Forms.RadioButton JingleRbtn;
        private System.Windows.Forms.RadioButton AdvertismentRbtn;
        private System.Windows.Forms.ComboBox elementsList;
    }
}
