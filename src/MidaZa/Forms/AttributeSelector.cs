/*
 * Lets the user pick one user attribute and a subset of its values. Choosing a type in the type
 * combo loads that type's user attributes through the manager's data accessor. Choosing an
 * attribute lists its value names, and the filter box narrows that list. The constructor fills the
 * type combo once, and reading Attribute afterwards trims the chosen attribute to its checked
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using BrariDor.Objects;
using BrariDor;

namespace MidaZa.Forms
{
    public partial class AttributeSelector : Form
    {
        private MeltevanManager _manager;
        public AttributeSelector(MeltevanManager manager)
        {
            InitializeComponent();
            _manager = manager;
            FillAttributeTypes();

        }

        /// <summary>
        /// Reading this changes the selected attribute object itself: its Values list is replaced
        /// with only the checked values. It returns null, with no change, when no attribute is
        /// selected.
        /// </summary>
        public D2Attribute Attribute
        {
            get
            {
                D2Attribute attr = (D2Attribute)UserAttributesComboBox.SelectedItem;
                if (attr != null)
                    RemoveAllUncheckedItems(attr);

                return attr;
            }
        }

        /// <summary>
        /// Undefined is skipped, so the combo index is one less than the enum value that
        /// OnChangeAttributeType rebuilds from it.
        /// </summary>
        private void FillAttributeTypes()
        {
            foreach (AttributeType value in Enum.GetValues(typeof(AttributeType)))
            {
                if (value == AttributeType.Undefined) continue;
                AttributeTypesComboBox.Items.Add(Helper.AttributeTypeToString(value));
            }

        }

        private void FillUserAttributesList(AttributeType attr_type)
        {
            List<D2Attribute> user_attributes = _manager.DataAccessor.GetAllUserAttributes(attr_type);
            this.UserAttributesComboBox.DisplayMember = "Name";
            this.UserAttributesComboBox.ValueMember = "Id";
            this.UserAttributesComboBox.DataSource = user_attributes;
        }

        /// <summary>
        /// Checked entries are plain name strings, so each is mapped back to the first value with
        /// an equal name, and names not found are dropped. Example: values A, B and C with A and C
        /// checked leave Values as [A, C].
        /// </summary>
        private void RemoveAllUncheckedItems(D2Attribute attr)
        {
            List<D2AttributeValue> new_values = new List<D2AttributeValue>();
            foreach(object item in this.AttributeValuesListBox.CheckedItems)
            {
                string attr_val_name = (string)item;
                D2AttributeValue value = attr.Values.FirstOrDefault(x => x.Name == attr_val_name);
                if (value != null)
                    new_values.Add(value);
            }
            attr.Values = new_values;
        }

        #region Events
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // Rebuilds with an empty filter, so text already in the filter box is not applied to
            // the newly selected attribute's values.
            FillAttributeValuesList(string.Empty);
        }

        private void OnChangeAttributeType(object sender, EventArgs e)
        {
            // Index + 1 relies on the combo listing every enum value after Undefined in
            // declaration order, with Undefined being value 0.
            AttributeType type = (AttributeType)this.AttributeTypesComboBox.SelectedIndex + 1;
            this.FillUserAttributesList(type);
        }

        private void OnAttributeFilterValueChanged(object sender, EventArgs e)
        {
            // The match below is case-insensitive, so lowercasing does not change the result, but
            // trimming does: " ab " becomes "ab" and matches a value named "xAbc".
            this.FillAttributeValuesList(this.AttrValueFilterTextBox.Text.ToLower().Trim());
        }

        private void FillAttributeValuesList(string filter)
        {
            D2Attribute attr = (D2Attribute)this.UserAttributesComboBox.SelectedItem;
            // The list is cleared before the null check, so when no attribute is selected the list
            // is left empty.
            this.AttributeValuesListBox.Items.Clear();
            if (attr == null)
                return;
            foreach (D2AttributeValue value in attr.Values)
            {
                if (string.IsNullOrEmpty(filter) || value.Name.Contains(filter,StringComparison.OrdinalIgnoreCase))
                    this.AttributeValuesListBox.Items.Add(value.Name);
            }
        }
        #endregion
    }
}
