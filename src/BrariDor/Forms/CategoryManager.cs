/*
 * Dialog that lists the category names the manager's data accessor returns for one attribute type
 * and records which of them the user selects. The constructor fills the list once. Select stores
 * the selected names under that type, and the caller reads them through GetCategoryItems after the
 * dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrariDor.Objects;
using System.Collections.Generic;

namespace BrariDor.Forms
{
    /// <summary>
    /// Summary description for CategoryManager.
    /// </summary>
    public class CategoryManager : System.Windows.Forms.Form
    {
        private MeltevanManager Manager;
        private AttributeType CurrentAttributeType;
        /// <summary>
        /// Holds at most one key, the current attribute type, and is rebuilt on each Select click.
        /// It stays empty if the dialog is cancelled.
        /// </summary>
        private Dictionary<AttributeType, List<string>> SelectedCategoryItems = new Dictionary<AttributeType, List<string>>();
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.ListView CategoryItemsList;
        private System.Windows.Forms.ColumnHeader AllowElemCol;
        private System.Windows.Forms.Button SelectBtn;
        private System.Windows.Forms.Button CancelBtn;


        public CategoryManager(MeltevanManager manager, AttributeType currentAttributeType)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            Manager = manager;
            CurrentAttributeType = currentAttributeType;
            FillCategoryList(CurrentAttributeType);
        }

        /// <summary>
        /// Each item keeps its type in Tag. The list view sorts ascending, so names show
        /// alphabetically rather than in accessor order.
        /// </summary>
        private void FillCategoryList(AttributeType type)
        {
            CategoryItemsList.Items.Clear();
            foreach (var item in Manager.DataAccessor.GetCategoryNames(type))
            {
                var lvItem = new ListViewItem();
                lvItem.Text = item;
                lvItem.Tag = type;
                CategoryItemsList.Items.Add(lvItem);
            }
        }

        private void SelectBtn_Click(object sender, EventArgs e)
        {
            // Clearing first keeps Dictionary.Add from throwing on the existing key if Select runs
            // again. With nothing selected, an empty list is stored.
            SelectedCategoryItems.Clear();
            
            var lstSelectedItems = new List<string>();
	
	        foreach (ListViewItem lvItem in CategoryItemsList.SelectedItems)
	        {
		        lstSelectedItems.Add(lvItem.Text);
	        }
            SelectedCategoryItems.Add(CurrentAttributeType, lstSelectedItems);
        }

        public Dictionary<AttributeType, List<string>> GetCategoryItems()
        {
            // Returns the form's own dictionary rather than a copy, so later Select clicks change
            // what the caller holds.
            return SelectedCategoryItems;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoryManager));
            CategoryItemsList = new System.Windows.Forms.ListView();
            AllowElemCol = new System.Windows.Forms.ColumnHeader();
            SelectBtn = new System.Windows.Forms.Button();
            CancelBtn = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // CategoryItemsList
            // 
            CategoryItemsList.Columns.AddRange(new ColumnHeader[] { AllowElemCol });
            CategoryItemsList.FullRowSelect = true;
            CategoryItemsList.GridLines = true;
            resources.ApplyResources(CategoryItemsList, "CategoryItemsList");
            CategoryItemsList.Name = "CategoryItemsList";
            CategoryItemsList.ShowGroups = false;
            CategoryItemsList.Sorting = SortOrder.Ascending;
            CategoryItemsList.UseCompatibleStateImageBehavior = false;
            CategoryItemsList.View = View.Details;
            // 
            // AllowElemCol
            // 
            resources.ApplyResources(AllowElemCol, "AllowElemCol");
            // 
            // SelectBtn
            // 
            SelectBtn.DialogResult = DialogResult.OK;
            resources.ApplyResources(SelectBtn, "SelectBtn");
            SelectBtn.Name = "SelectBtn";
            SelectBtn.UseVisualStyleBackColor = true;
            SelectBtn.Click += SelectBtn_Click;
            // 
            // CancelBtn
            // 
            CancelBtn.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(CancelBtn, "CancelBtn");
            CancelBtn.Name = "CancelBtn";
            CancelBtn.UseVisualStyleBackColor = true;
            // 
            // CategoryManager
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(CancelBtn);
            Controls.Add(SelectBtn);
            Controls.Add(CategoryItemsList);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CategoryManager";
            ShowIcon = false;
            ShowInTaskbar = false;
            ResumeLayout(false);
        }
        #endregion
    }
}
