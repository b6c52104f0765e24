/*
 * Edits one attribute separation rule through working copies: the constructor clones the rule's
 * attributes into a private list and loads the period, activity and block-type check boxes from
 * the rule. The add and remove handlers change only that list, and each change ends in
 * UpdateAttributesList, which redraws the list box and the remove button's state. OkBtn_Click
 * refuses an empty list, writes the list, period, block mask and activity back to the rule, and
 * sets DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using BrariDor;
using BrariDor.Objects;
using MidaZa.Properties;

namespace MidaZa.Forms
{
    /// <summary>
    /// Edits one separation rule: its attributes, period in minutes, block types and activity.
    /// The rule is changed only on OK.
    /// </summary>
    public partial class EditAttributeSeparation : Form
    {
        private readonly MeltevanManager _manager;
        private readonly AttributeSeparationRule _rule;
        private readonly List<D2Attribute> _attributes;

        public EditAttributeSeparation(MeltevanManager manager, AttributeSeparationRule rule)
        {
            InitializeComponent();

            _manager = manager;
            _rule = rule;
            // A working copy, so Cancel leaves the rule's attributes as they were.
            _attributes = (rule.Attributes ?? new List<D2Attribute>()).Select(x => (D2Attribute)x.Clone()).ToList();

            // Clamps the stored minutes into the up-down's range, because setting Value outside
            // Minimum..Maximum throws; a stored 5000 with a maximum of 1440 shows as 1440 and is
            // saved as 1440 on OK.
            PeriodUpDown.Value = Math.Max(PeriodUpDown.Minimum, Math.Min(PeriodUpDown.Maximum, rule.RelativeTime));
            ActiveCheckBox.Checked = rule.IsActive;

            // The Tag holds each box's BlockMediaType, and both the loop below and OkBtn_Click
            // read the flag from it, so any CheckBox placed in BlocksGroupBox needs such a tag or
            // the cast fails.
            CommercialsCheckBox.Tag = BlockMediaType.COMMERCIALS;
            NewsCheckBox.Tag = BlockMediaType.NEWS;
            ProgramCheckBox.Tag = BlockMediaType.PROGRAM;
            MusicCheckBox.Tag = BlockMediaType.MUSIC;
            BlockCheckBox.Tag = BlockMediaType.BLOCK;
            foreach (CheckBox box in BlocksGroupBox.Controls.OfType<CheckBox>())
            {
                int type = (int)(BlockMediaType)box.Tag;
                box.Text = NamesUtil.GetBlockName((BlockMediaType)box.Tag);
                // Blocks is a bit mask, and a box is checked only when all bits of its type are
                // set: with types 1 and 4, Blocks = 5 checks both boxes.
                box.Checked = (rule.Blocks & type) == type;
            }

            UpdateAttributesList();
        }

        /// <summary>
        /// Fills the list box in _attributes order, so list index i is _attributes[i], which
        /// RemoveAttributeBtn_Click relies on; values are appended as "Name: a; b".
        /// </summary>
        private void UpdateAttributesList()
        {
            AttributesListBox.Items.Clear();
            foreach (D2Attribute attr in _attributes)
            {
                string text = attr.Name;
                if (attr.Values != null && attr.Values.Count > 0)
                    text += ": " + string.Join("; ", attr.Values.Select(x => x.Name));
                AttributesListBox.Items.Add(text);
            }
            // Clearing the items drops the selection, so the remove button is disabled again after
            // every rebuild.
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            RemoveAttributeBtn.Enabled = AttributesListBox.SelectedIndex >= 0;
        }

        /// <summary>
        /// An attribute already in the rule is not added twice.
        /// </summary>
        private void AddAttribute(D2Attribute attr)
        {
            // Duplicates are found by Id, not by name, although the warning shows the name.
            if (_attributes.Exists(x => x.Id == attr.Id))
            {
                MessageBox.Show(string.Format(Resources.AttrubuteWithSameNameAlreadyExist_Str, attr.Name),
                    Resources.Warning_Str, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            _attributes.Add(attr);
            UpdateAttributesList();
        }

        private void AddAttributeBtn_Click(object sender, EventArgs e)
        {
            using (AttributeSelector selector = new AttributeSelector(_manager))
            {
                if (selector.ShowDialog(this) != DialogResult.OK)
                    return;

                D2Attribute attr = selector.Attribute;
                if (attr != null)
                    AddAttribute(attr);
            }
        }

        private void AddTitleBtn_Click(object sender, EventArgs e)
        {
            // Goes through AddAttribute, so it meets the same Id check as an attribute picked in
            // the selector.
            AddAttribute(D2Attribute.CreateCustomSeparationAttrib(CustomSeparation.Title));
        }

        private void RemoveAttributeBtn_Click(object sender, EventArgs e)
        {
            int index = AttributesListBox.SelectedIndex;
            if (index < 0) return;

            // This index matches _attributes because the list box is filled in list order.
            _attributes.RemoveAt(index);
            UpdateAttributesList();
        }

        private void OnAttributeSelectionChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            // A rule without attributes separates nothing.
            if (_attributes.Count == 0)
            {
                MessageBox.Show(Resources.InputAttrubuteName_Str, Resources.Warning_Str,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Hands over the working list itself, not another copy, so this form must not change
            // _attributes after OK.
            _rule.Attributes = _attributes;
            _rule.RelativeTime = (int)PeriodUpDown.Value;
            // Sums the tags of the checked boxes; the sum equals a bitwise OR only while each type
            // is a distinct single bit, e.g. checks of 1 and 4 give 5.
            _rule.Blocks = BlocksGroupBox.Controls.OfType<CheckBox>()
                .Where(x => x.Checked)
                .Sum(x => (int)(BlockMediaType)x.Tag);
            _rule.IsActive = ActiveCheckBox.Checked;

            // Setting DialogResult closes the modal form; the early return above keeps it open.
            DialogResult = DialogResult.OK;
        }
    }
}
