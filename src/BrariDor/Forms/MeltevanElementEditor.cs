/*
 * Edits one attribute value: the user picks an element type with the radio buttons, picks an
 * element of that type from the combo box, and gathers categories grouped by type. The constructor
 * works out the starting type, fills the combo box and then calls UpdateSettings to show the
 * incoming value. Categories live in categoryItems throughout, are shown as "type\name" strings,
 * and are copied into the edited value only when Apply succeeds.
 */
using BrariDor.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BrariDor.Forms
{
    public partial class MeltevanElementEditor : Form
    {
        private readonly MeltevanManager meltevanManager;
        private AttributeValue attributeValue;
        /// <summary>
        /// Matches the Music radio button that the designer checks by default, so the form starts
        /// consistent when the value has no type.
        /// </summary>
        private AttributeType currentAttributeType = AttributeType.Music;
        /// <summary>
        /// Category names keyed by type; AttributeMerge keeps each list free of duplicates, and
        /// changing the radio type leaves categories of other types in place.
        /// </summary>
        private Dictionary<AttributeType, List<string>> categoryItems = new Dictionary<AttributeType, List<string>>();

        public MeltevanElementEditor(MeltevanManager manager, AttributeValue attrValue)
        {
            InitializeComponent();

            this.meltevanManager = manager;
            this.attributeValue = attrValue;

            // An ElemType of 0 means no type is stored, so the Music default is kept.
            if (this.attributeValue.ElemType != 0) this.currentAttributeType = (AttributeType)this.attributeValue.ElemType;
            FillDercoElementsList(this.currentAttributeType);
            UpdateSettings();
        }

        /// <summary>
        /// Checking a radio button here raises OnChangedState, which reloads the combo box for the
        /// same type before the element lookup below runs.
        /// </summary>
        private void UpdateSettings()
        {
            if (!string.IsNullOrEmpty(this.attributeValue.Name))
            {
                if (this.currentAttributeType != AttributeType.Undefined)
                {
                    switch (this.currentAttributeType)
                    {
                    case AttributeType.Commercial: this.AdvertismentRbtn.Checked = true; break;
                    case AttributeType.Jingle: this.JingleRbtn.Checked = true; break;
                    case AttributeType.Music: this.MusicRbtn.Checked = true; break;
                    case AttributeType.Programm: this.IssueRbtn.Checked = true; break;
                    case AttributeType.News: this.NewsRbtn.Checked = true; break;
                    }

                    // A value that already has a name keeps its type fixed.
                    this.AdvertismentRbtn.Enabled = this.JingleRbtn.Enabled = this.MusicRbtn.Enabled = this.IssueRbtn.Enabled = this.NewsRbtn.Enabled = false;
                }

                // Relies on FillDercoElementsList having bound a List<AttributeValue>; the match
                // is by Name, and the first match wins.
                var attr = ((List<AttributeValue>)this.elementsList.DataSource).FirstOrDefault(x => x.Name == attributeValue.Name);
                attributeValue.IsAttributeExists = attr != null;

                // A found element is locked in place; an unknown name leaves the combo box open so
                // the user can choose another element.
                this.elementsList.Enabled = !attributeValue.IsAttributeExists;
                this.elementsList.SelectedItem = attr;
            }

            AttributeMerge(this.categoryItems, attributeValue.CategoryMap);
            UpdateCategoriesList();

            if (!string.IsNullOrEmpty(this.attributeValue.Name) && !this.attributeValue.IsAttributeExists)
            {
                MessageBox.Show(string.Format(global::MidaZa.Properties.Resources.AttrNotFound_Str, this.attributeValue.Name),
                    global::MidaZa.Properties.Resources.Warning_Str,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void FillDercoElementsList(AttributeType attributeType)
        {
            // Items cannot be cleared while a DataSource is bound, so the binding is dropped
            // first.
            this.elementsList.DataSource = null;
            this.elementsList.Items.Clear();

            this.elementsList.DataSource = meltevanManager.DataAccessor.GetMeltevanAttributesByType(attributeType);
            this.elementsList.DisplayMember = "Name";
            this.elementsList.ValueMember = "Id";
        }

        private void AddCategoryButton_Click(object sender, EventArgs e)
        {
            using (var categoryManager = new CategoryManager(this.meltevanManager, currentAttributeType))
            {
                // Categories are merged only when the dialog returns OK; the using block disposes
                // the dialog either way.
                if (DialogResult.OK != categoryManager.ShowDialog())
                    return;

                AttributeMerge(categoryItems, categoryManager.GetCategoryItems());
            }
            UpdateCategoriesList();
        }

        private void RemoveCategoryButton_Click(object sender, EventArgs e)
        {
            // The item is the "type\name" display string built by UpdateCategoriesList.
            var catName = this.categoriesList.SelectedItem as string;
            if (string.IsNullOrEmpty(catName))
                return;

            this.CategoryDelete(catName);
            this.UpdateCategoriesList();
        }

        private void UpdateCategoriesList()
        {
            this.categoriesList.Items.Clear();

            foreach(var kvp in categoryItems)
            {
                foreach(var categoryName in kvp.Value)
                {
                    this.categoriesList.Items.Add(string.Format("{0}\\{1}", Helper.AttributeTypeToString(kvp.Key), categoryName));
                }
            }
        }

        /// <summary>
        /// Adds every name from items into root in place, creating an empty list for each missing
        /// key, and skips names already present. For example, root {Music:[A]} merged with
        /// {Music:[A,B], News:[C]} becomes {Music:[A,B], News:[C]}.
        /// </summary>
        private void AttributeMerge(Dictionary<AttributeType, List<string>> root, Dictionary<AttributeType, List<string>> items)
        {
            foreach (var catType in items)
            {
                if (!root.ContainsKey(catType.Key)) root.Add(catType.Key, new List<string>());

                foreach (var catName in catType.Value)
                {
                    if (!root[catType.Key].Contains(catName))
                        root[catType.Key].Add(catName);
                }
            }
        }

        private void CategoryDelete(string categoryName)
        {
            foreach(var kvp in categoryItems)
            {
                // Rebuilds the display string for each entry, so removal matches only the entry of
                // the same type and name.
                kvp.Value.RemoveAll(item => categoryName == string.Format("{0}\\{1}", Helper.AttributeTypeToString(kvp.Key), item));
            }
        }

        private void ApplyBtn_Click(object sender, EventArgs e)
        {
            AttributeValue val = (AttributeValue)this.elementsList.SelectedItem;
            // With nothing selected the dialog stays open and the value is left unchanged.
            if (val == null) return;
            attributeValue.Id = val.Id;
            attributeValue.Name = val.Name;
            attributeValue.ElemType = val.ElemType;
            attributeValue.CategoryMap.Clear();
            // Once CategoryMap is cleared, the merge creates new lists for it rather than sharing
            // the lists in categoryItems.
            AttributeMerge(attributeValue.CategoryMap, categoryItems);
            this.DialogResult = DialogResult.OK;
        }

        private void OnChangedState(object sender, EventArgs e)
        {
            var radio = (sender as RadioButton);
            if (radio == null)
                return;

            // CheckedChanged fires for the button being unchecked as well, so only the newly
            // checked one reloads the list.
            if (!radio.Checked)
                return;

            // Tags "1" to "5" are set in the designer and are cast directly to AttributeType.
            this.currentAttributeType = (AttributeType)Convert.ToInt32(radio.Tag);
            FillDercoElementsList(currentAttributeType);
        }
    }
}
