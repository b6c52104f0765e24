/*
 * Dialog that edits one BlockMeltevanType entry of a MeltevanSettings list in place. The
 * constructor fills the two combo boxes, using schedule permissions for one and fixed resource
 * labels for the other. It then loads the entry's values through the form's properties, which read
 * and write the controls directly. Apply_Click checks the name and block type, then searches the
 * other entries for a conflicting rule, and only then copies every property back onto the entry
 * and returns OK. Cancel leaves the entry untouched. The user attribute box strips characters that
 * are not letters or digits as they are typed, and the time-period boxes are enabled only while
 * the rule checkbox is on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using BrariDor.Objects;
using Properties = MidaZa.Properties;

namespace BrariDor.Forms
{
	/// <summary>
	/// Summary description for BlockMeltevanTypeSettings.
	/// </summary>
	public class BlockMeltevanTypeSettings : System.Windows.Forms.Form
	{
        /// <summary>
        /// Edits the given BlockMeltevanType in place. The rule changes only when Apply passes
        /// validation, and the other entries in Settings.Attributes are the ones checked for
        /// duplicates.
        /// </summary>
        private readonly MeltevanSettings Settings;
        /// <summary>
        /// The entry being edited. It is written only after Apply_Click passes every check, and its
        /// reference identity is what keeps it out of its own duplicate search.
        /// </summary>
        private BlockMeltevanType BlockType;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button Apply;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox MeltevanTypeName;
		private System.Windows.Forms.TextBox UserBlockAttrib;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox BlockTypeComboBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox CommercialTypeComboBox;
		private System.Windows.Forms.TabControl SettingsTabControl;
		private System.Windows.Forms.TabPage MainTabPage;
		private System.Windows.Forms.TabPage AdditionalTabPage;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox EnableTimeRuleCheckBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox PeriodToTextBox;
		private System.Windows.Forms.TextBox PeriodFromTextBox;
		public BlockMeltevanTypeSettings(BlockMeltevanType blockType, MeltevanSettings settings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		    Settings = settings;
            BlockType = blockType;
            // The combo boxes must be bound before BlockMediaType and CommercialMediaType are set
            // below, since SelectedValue can only pick an item from an existing data source.
            FillBlockTypeCombobox(settings);

            MeltevanName              = blockType.MeltevanTypeName;
            UserBlockAttribName    = blockType.UserBlockAttrib;
            BlockMediaType         = blockType.BlockMediaType;
            CommercialMediaType    = blockType.CommercialMediaType;
            EnableTimePeriodRule = blockType.EnableTimePeriodRule;
            TimePeriodBegin = blockType.TimePeriodBegin;
            TimePeriodEnd = blockType.TimePeriodEnd;
        }

        public string MeltevanName
        {
            get { return MeltevanTypeName.Text.Trim(); }
            set { MeltevanTypeName.Text = value; }
        }

        public string UserBlockAttribName
        {
            get { return UserBlockAttrib.Text; }
            set { UserBlockAttrib.Text = value; }
        }

        public BlockMediaType BlockMediaType
        {
            get { return (BlockMediaType)BlockTypeComboBox.SelectedValue; }
            set { BlockTypeComboBox.SelectedValue = value; }
        }

        public AttributeType CommercialMediaType
        {
            get { return (AttributeType)CommercialTypeComboBox.SelectedValue; }
            set { CommercialTypeComboBox.SelectedValue = value; }
        }

        public bool EnableTimePeriodRule
        {
            get { return EnableTimeRuleCheckBox.Checked; }
            set
            {
                // Setting Checked to its current value raises no CheckedChanged, so EnableTimeRule
                // is also called here to put the period boxes in the right state, for example when
                // the entry's flag is false on first load.
                EnableTimeRuleCheckBox.Checked = value;
                EnableTimeRule();
            }
        }

        public double TimePeriodBegin
        {
            get
            {
                try
                {
                    // Parses with the current culture. Text that is empty or not a number, such as
                    // "" or "abc", reads as 0 instead of throwing, so Apply_Click compares and
                    // stores 0.
                    return Convert.ToDouble(PeriodFromTextBox.Text.Trim());
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            set { PeriodFromTextBox.Text = value.ToString(); }
        }

        public double TimePeriodEnd
        {
            get
            {
                try
                {
                    // Same parsing as TimePeriodBegin: text that cannot be parsed yields 0.
                    return Convert.ToDouble(PeriodToTextBox.Text.Trim());
                }
                catch
                {
                    return 0;
                }
            }
            set { PeriodToTextBox.Text = value.ToString(); }
        }

	    private void FillBlockTypeCombobox(MeltevanSettings meltevanSettings)
		{
			var schedule = meltevanSettings.CurrentSchedule;
			// With no current schedule neither combo box gets a data source, so
			// BlockTypeComboBox.SelectedValue stays null and Apply_Click refuses to save.
			if (schedule == null)
				return;

            var list = new List<KeyValuePair<BlockMediaType, string>>();

			// Each block type is offered only if the user holds the matching add right on this
			// schedule's path. If no check passes, the list is empty and no block type can be
			// chosen.
			if (Solrovan.Sys.Administration.CheckPermission(Solrovan.Sys.RIGHTS.RIGHT_CAN_ADD_COMMERCIAL, schedule.Path, "Schedule"))
                list.Add(new KeyValuePair<BlockMediaType, string>(BlockMediaType.COMMERCIALS, NamesUtil.GetBlockName(BlockMediaType.COMMERCIALS)));
			if (Solrovan.Sys.Administration.CheckPermission(Solrovan.Sys.RIGHTS.RIGHT_CAN_ADD_NEWS, schedule.Path, "Schedule"))
                list.Add(new KeyValuePair<BlockMediaType, string>(BlockMediaType.NEWS, NamesUtil.GetBlockName(BlockMediaType.NEWS)));
			if (Solrovan.Sys.Administration.CheckPermission(Solrovan.Sys.RIGHTS.RIGHT_CAN_ADD_PROGRAM, schedule.Path, "Schedule"))
                list.Add(new KeyValuePair<BlockMediaType, string>(BlockMediaType.PROGRAM, NamesUtil.GetBlockName(BlockMediaType.PROGRAM)));
			if (Solrovan.Sys.Administration.CheckPermission(Solrovan.Sys.RIGHTS.RIGHT_CAN_ADD_MUSIC, schedule.Path, "Schedule"))
                list.Add(new KeyValuePair<BlockMediaType, string>(BlockMediaType.MUSIC, NamesUtil.GetBlockName(BlockMediaType.MUSIC)));
			if (Solrovan.Sys.Administration.CheckPermission(Solrovan.Sys.RIGHTS.RIGHT_CAN_ADD_BLOCK, schedule.Path, "Schedule"))
                list.Add(new KeyValuePair<BlockMediaType, string>(BlockMediaType.BLOCK, NamesUtil.GetBlockName(BlockMediaType.BLOCK)));

            // DisplayMember and ValueMember are set before DataSource so the items bind by pair
            // Key and show pair Value from the start, and SelectedValue returns the enum key.
            BlockTypeComboBox.DisplayMember = "Value";
            BlockTypeComboBox.ValueMember = "Key";
            BlockTypeComboBox.DataSource = list;

            // The commercial media type list is fixed at five entries whatever the permissions;
            // only the labels come from resources.
            List<KeyValuePair<AttributeType, string>> commercialTypeList = new List<KeyValuePair<AttributeType, string>>();
            commercialTypeList.Add(new KeyValuePair<AttributeType, string>(AttributeType.Commercial, Properties.Resources.Advertisment_Str));
            commercialTypeList.Add(new KeyValuePair<AttributeType, string>(AttributeType.Jingle, Properties.Resources.Jingle_Str));
            commercialTypeList.Add(new KeyValuePair<AttributeType, string>(AttributeType.Music, Properties.Resources.Music_Str));
            commercialTypeList.Add(new KeyValuePair<AttributeType, string>(AttributeType.News, Properties.Resources.News_Str));
            commercialTypeList.Add(new KeyValuePair<AttributeType, string>(AttributeType.Programm, Properties.Resources.Issue_Str));
            CommercialTypeComboBox.DisplayMember = "Value";
            CommercialTypeComboBox.ValueMember = "Key";
            CommercialTypeComboBox.DataSource = commercialTypeList;
        }

        private void Apply_Click(object sender, EventArgs e)
		{
		    // MeltevanName is already trimmed, so a name made only of spaces is rejected.
		    if (string.IsNullOrEmpty(MeltevanName.Trim()))
		    {
		        MessageBox.Show(Properties.Resources.Str_MeltevanTypeFieldIsEmpty, Properties.Resources.Error_Str, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
		    }
			// An empty permission list leaves nothing selected, which is caught here.
			if (BlockTypeComboBox.SelectedValue == null)
			{
                MessageBox.Show(Properties.Resources.Str_BlockTypeFieldIsEmpty, Properties.Resources.Error_Str, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
			}

            var user_attr = UserBlockAttrib.Text;
            // Finds another entry with the same user attribute, block type and commercial type
            // whose time-rule flag is the opposite of this one. For example, an existing entry
            // with the rule off blocks saving the same keys with the rule on. The attribute
            // comparison is exact and case-sensitive.
            var flagConflict = 
                Settings.Attributes.Find(x => !ReferenceEquals(x, BlockType) &&
                                                x.UserBlockAttrib == user_attr &&
                                                x.BlockMediaType == BlockMediaType &&
                                                x.CommercialMediaType == CommercialMediaType &&
                                                !x.EnableTimePeriodRule == EnableTimePeriodRule);

            // Finds another entry with the same keys, the same flag and exactly equal period
            // doubles. For example, an existing 10..20 blocks a new 10..20 but not 10..30.
            var periodConflict = 
                Settings.Attributes.Find(x => !ReferenceEquals(x, BlockType) &&
                                                x.UserBlockAttrib == user_attr &&
                                                x.BlockMediaType == BlockMediaType &&
                                                x.CommercialMediaType == CommercialMediaType &&
                                                x.EnableTimePeriodRule == EnableTimePeriodRule &&
                                                x.TimePeriodBegin == TimePeriodBegin &&
                                                x.TimePeriodEnd == TimePeriodEnd);

            if (flagConflict != null || periodConflict != null)
            {
                // When both conflicts exist, the message names the flag conflict.
                MessageBox.Show(string.Format(Properties.Resources.Str_MeltevanTypeExists, (flagConflict ?? periodConflict).MeltevanTypeName), Properties.Resources.Error_Str, 
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                return; 
            }

            // Write-back happens only after all checks, so a rejected Apply leaves the entry
            // unchanged.
            BlockType.MeltevanTypeName = MeltevanName;
            BlockType.UserBlockAttrib = UserBlockAttribName;
            BlockType.BlockMediaType = BlockMediaType;
            BlockType.CommercialMediaType = CommercialMediaType;
            BlockType.EnableTimePeriodRule = EnableTimePeriodRule;
            BlockType.TimePeriodBegin = TimePeriodBegin;
            BlockType.TimePeriodEnd = TimePeriodEnd;

            // Apply has no DialogResult of its own, so the modal dialog stays open on every failed
            // check and closes with OK only here.
            DialogResult = DialogResult.OK;
        }

        private void OnUserAttribNameChanged(object sender, EventArgs e)
        {
            if (UserBlockAttrib.Text.Length == 0)
                return;

            var invalidIndex = -1;
            var symbolArray = UserBlockAttrib.Text.ToCharArray();
            for (var i = 0; i < symbolArray.Length; ++i)
            {
                if (!Char.IsDigit(symbolArray[i]) && !Char.IsLetter(symbolArray[i]))
                {
                    invalidIndex = i;
                    break;
                }
            }

            if (invalidIndex == -1)
                return;

            // Only the first invalid character is removed. Assigning Text raises TextChanged
            // again, so the handler repeats until none remain. For example, "a-b c" becomes "ab c"
            // and then "abc". Char.IsLetter accepts letters of any script.
            UserBlockAttrib.Text = UserBlockAttrib.Text.Remove(invalidIndex, 1);
        }

        private void OnEnableTimeRule(object sender, EventArgs e)
        {
            EnableTimeRule();
        }

	    private void EnableTimeRule()
	    {
	        // The boxes are only disabled, not cleared, so their values are still read, compared
	        // and saved when the rule is off.
	        PeriodFromTextBox.Enabled = PeriodToTextBox.Enabled = EnableTimePeriodRule;
	    }

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal; the base class then
			// disposes the form's controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlockMeltevanTypeSettings));
            this.Apply = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.MeltevanTypeName = new System.Windows.Forms.TextBox();
            this.UserBlockAttrib = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.BlockTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.CommercialTypeComboBox = new System.Windows.Forms.ComboBox();
            this.SettingsTabControl = new System.Windows.Forms.TabControl();
            this.MainTabPage = new System.Windows.Forms.TabPage();
            this.AdditionalTabPage = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.PeriodToTextBox = new System.Windows.Forms.TextBox();
            this.PeriodFromTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.EnableTimeRuleCheckBox = new System.Windows.Forms.CheckBox();
            this.SettingsTabControl.SuspendLayout();
            this.MainTabPage.SuspendLayout();
            this.AdditionalTabPage.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Apply
            // 
            resources.ApplyResources(this.Apply, "Apply");
            this.Apply.Name = "Apply";
            this.Apply.UseVisualStyleBackColor = true;
            this.Apply.Click += new System.EventHandler(this.Apply_Click);
            // 
            // Cancel
            // 
            resources.ApplyResources(this.Cancel, "Cancel");
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Name = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // MeltevanTypeName
            // 
            resources.ApplyResources(this.MeltevanTypeName, "MeltevanTypeName");
            this.MeltevanTypeName.Name = "MeltevanTypeName";
            // 
            // UserBlockAttrib
            // 
            resources.ApplyResources(this.UserBlockAttrib, "UserBlockAttrib");
            this.UserBlockAttrib.Name = "UserBlockAttrib";
            this.UserBlockAttrib.TextChanged += new System.EventHandler(this.OnUserAttribNameChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // BlockTypeComboBox
            // 
            resources.ApplyResources(this.BlockTypeComboBox, "BlockTypeComboBox");
            this.BlockTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BlockTypeComboBox.FormattingEnabled = true;
            this.BlockTypeComboBox.Name = "BlockTypeComboBox";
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
            // CommercialTypeComboBox
            // 
            resources.ApplyResources(this.CommercialTypeComboBox, "CommercialTypeComboBox");
            this.CommercialTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CommercialTypeComboBox.FormattingEnabled = true;
            this.CommercialTypeComboBox.Name = "CommercialTypeComboBox";
            // 
            // SettingsTabControl
            // 
            resources.ApplyResources(this.SettingsTabControl, "SettingsTabControl");
            this.SettingsTabControl.Controls.Add(this.MainTabPage);
            this.SettingsTabControl.Controls.Add(this.AdditionalTabPage);
            this.SettingsTabControl.Name = "SettingsTabControl";
            this.SettingsTabControl.SelectedIndex = 0;
            // 
            // MainTabPage
            // 
            resources.ApplyResources(this.MainTabPage, "MainTabPage");
            this.MainTabPage.Controls.Add(this.label1);
            this.MainTabPage.Controls.Add(this.CommercialTypeComboBox);
            this.MainTabPage.Controls.Add(this.MeltevanTypeName);
            this.MainTabPage.Controls.Add(this.label4);
            this.MainTabPage.Controls.Add(this.label2);
            this.MainTabPage.Controls.Add(this.label3);
            this.MainTabPage.Controls.Add(this.UserBlockAttrib);
            this.MainTabPage.Controls.Add(this.BlockTypeComboBox);
            this.MainTabPage.Name = "MainTabPage";
            this.MainTabPage.UseVisualStyleBackColor = true;
            // 
            // AdditionalTabPage
            // 
            resources.ApplyResources(this.AdditionalTabPage, "AdditionalTabPage");
            this.AdditionalTabPage.Controls.Add(this.groupBox1);
            this.AdditionalTabPage.Name = "AdditionalTabPage";
            this.AdditionalTabPage.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.PeriodToTextBox);
            this.groupBox1.Controls.Add(this.PeriodFromTextBox);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.EnableTimeRuleCheckBox);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // PeriodToTextBox
            // 
            resources.ApplyResources(this.PeriodToTextBox, "PeriodToTextBox");
            this.PeriodToTextBox.Name = "PeriodToTextBox";
            // 
            // PeriodFromTextBox
            // 
            resources.ApplyResources(this.PeriodFromTextBox, "PeriodFromTextBox");
            this.PeriodFromTextBox.Name = "PeriodFromTextBox";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // EnableTimeRuleCheckBox
            // 
            resources.ApplyResources(this.EnableTimeRuleCheckBox, "EnableTimeRuleCheckBox");
            this.EnableTimeRuleCheckBox.Name = "EnableTimeRuleCheckBox";
            this.EnableTimeRuleCheckBox.UseVisualStyleBackColor = true;
            this.EnableTimeRuleCheckBox.CheckedChanged += new System.EventHandler(this.OnEnableTimeRule);
            // 
            // BlockMeltevanTypeSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SettingsTabControl);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Apply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BlockMeltevanTypeSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SettingsTabControl.ResumeLayout(false);
            this.MainTabPage.ResumeLayout(false);
            this.MainTabPage.PerformLayout();
            this.AdditionalTabPage.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion
	}
}
