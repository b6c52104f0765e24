/*
 * A WinForms control that shows the attributes of one BlockMeltevanType in a grid and lets the
 * user add, edit, remove and drag-reorder them, set priority, selection type and repeat count from
 * the context menu, and edit the process order and separation rules of the selected row. The list
 * in blockMeltevanType.Attributes is what all edits change. Structural changes such as add,
 * remove, move or refresh mutate that list, run Helper.ApplyDataToAttributes on it, then rebuild
 * the grid through UpdateDataList. Changes to a single field only call Refresh, because each
 * AttributeValueView reads its AttributeValue live. Whether a row is selected decides which
 * buttons and menu items are enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using BrariDor.Forms;
using BrariDor.Objects;
using MidaZa;
using MidaZa.Forms;
using MidaZa.Objects;
using MidaZa.Properties;

namespace BrariDor {
    public partial class ElementsPanel : UserControl {
        /// <summary>
        /// Supplies the data accessor used to look up available attributes, to check or add
        /// meltevan attributes, and to pass to editors and ApplyDataToAttributes.
        /// </summary>
        private MeltevanManager meltevanManager;
        /// <summary>
        /// The block whose Attributes list this panel edits in place; the grid shows a wrapper list
        /// built from it, not the list itself.
        /// </summary>
        private BlockMeltevanType blockMeltevanType;
        /// <summary>
        /// Only used to save after the separation rules of an attribute change.
        /// </summary>
        private ISettings settingsManager;
        /// <summary>
        /// The submenus must be filled before the first data load, because OnContextMenuOpening
        /// later walks their items to set check marks.
        /// </summary>
        public ElementsPanel(MeltevanManager manager, BlockMeltevanType meltevanType, ISettings settings) {
            InitializeComponent();
            meltevanManager = manager;
            blockMeltevanType = meltevanType;
            settingsManager = settings;
            FillContextMenuSubItems();
            this.UpdateDataList(blockMeltevanType.Attributes);
        }
        /// <summary>
        /// Exposes the designer-created grid to outside code; the setter only reassigns the field
        /// that every method here reads.
        /// </summary>
        public DataGridView ElementsGridView {
            get { return this.MeltevanElementsGridView; }
            set { this.MeltevanElementsGridView = value; }
        }
        /// <summary>
        /// In process-order mode, any attribute whose ProcessOrder is still 0 takes its Order;
        /// values already set are kept. For example, Order 3 with ProcessOrder 0 becomes 3, while
        /// ProcessOrder 5 stays 5. In any other mode every ProcessOrder is reset to 0. The grid is
        /// not refreshed here.
        /// </summary>
        public void UpdateMeltevanElemProcessOrder() {
            bool processOrder = IsProcessOrder();
            UpdateProcessOrderColumnVisible();
            foreach (var attr in blockMeltevanType.Attributes) {
                if (processOrder) {
                    if (attr.ProcessOrder == 0) {
                        attr.ProcessOrder = attr.Order;
                    }
                } else {
                    attr.ProcessOrder = 0;
                }
            }
        }
        public void UpdateProcessOrderColumnVisible() {
            this.ProcessOrder.Visible = IsProcessOrder();
        }
        /// <summary>
        /// A null ExtSettings counts as not being in process-order mode, so the column is hidden
        /// and process orders are cleared.
        /// </summary>
        private bool IsProcessOrder() {
            return CmnExternalSettings.ExtSettings != null && CmnExternalSettings.ExtSettings.Order == OrderType.ProcessOrder;
        }
        public void UpdateDataList() {
            UpdateDataList(blockMeltevanType.Attributes);
        }
        /// <summary>
        /// An empty list skips the accessor query and binds an empty view list, so the grid is
        /// cleared and the buttons are disabled.
        /// </summary>
        private void UpdateDataList(List<AttributeValue> attributes) {
            if (attributes.Count == 0) {
                this.MeltevanElementsGridView.AutoGenerateColumns = false;
                this.MeltevanElementsGridView.DataSource = new List<AttributeValueView>();
                this.UpdateSelection();
                return;
            }
            // Traffic attributes are left out of the lookup; only the ids of the others are sent
            // to the accessor.
            List<AttributeValue> availableAttributes = meltevanManager.DataAccessor.GetAvailableUserAttributes(attributes.Where(x => !x.IsTraffic).Select(x => x.Id));
            var currentAttrsView = new List<AttributeValueView>();
            foreach (var attr in attributes) {
                AttributeValue attribute = availableAttributes.FirstOrDefault(x => x.Id == attr.Id);
                // A found non-traffic attribute is marked as existing and takes its current name
                // from the accessor. Attributes that are not found are left as they are, and cell
                // formatting paints them red unless they are traffic.
                if (!attr.IsTraffic && attribute != null) {
                    attr.IsAttributeExists = true;
                    attr.Name = attribute.Name;
                }
                currentAttrsView.Add(new AttributeValueView(attr));
            }
            // Turning off auto-generation keeps only the designer columns, which bind by
            // DataPropertyName to the AttributeValueView property names.
            this.MeltevanElementsGridView.AutoGenerateColumns = false;
            this.MeltevanElementsGridView.DataSource = currentAttrsView;
            this.UpdateSelection();
        }
        /// <summary>
        /// Each created item carries its value in Tag: a Priority value, a SelectType value, or a
        /// boxed int from 1 to 5 for repeat. OnToolStripItemClick and SetSubMenuChecked rely on
        /// these tag types.
        /// </summary>
        private void FillContextMenuSubItems() {
            priorityMenuItem.DropDownItems.Add(CreateToolStripItem(Resources.Priority_Unnecessary_Str, Objects.Priority.Unnecessary));
            priorityMenuItem.DropDownItems.Add(CreateToolStripItem(Resources.Priority_Necessary_Str, Objects.Priority.Necessary));
            priorityMenuItem.DropDownItems.Add(new ToolStripSeparator());
            priorityMenuItem.DropDownItems.Add(CreateToolStripItem(Resources.Priority_NecessaryWithSpots_Str, Objects.Priority.NecessaryWithSpots));
            priorityMenuItem.DropDownItems.Add(CreateToolStripItem(Resources.Priority_NecessaryWithoutSpots_Str, Objects.Priority.NecessaryWithoutSpots));
            priorityMenuItem.DropDownItems.Add(CreateToolStripItem(Resources.Priority_UnnecessaryWithSpots_Str, Objects.Priority.UnnecessaryWithSpots));
            priorityMenuItem.DropDownItems.Add(CreateToolStripItem(Resources.Priority_NecessaryWithoutSpotsUnnecessaryWithSpots_Str, Objects.Priority.NecessaryWithoutSpotsUnnecessaryWithSpots));
            priorityMenuItem.DropDownItems.Add(new ToolStripSeparator());
            priorityMenuItem.DropDownItems.Add(CreateToolStripItem(Resources.Priority_NecessaryWithSpotsInGroup_Str, Objects.Priority.NecessaryWithSpotsInGroup));
            priorityMenuItem.DropDownItems.Add(CreateToolStripItem(Resources.Priority_UnnecessaryWithSpotsInGroup_Str, Objects.Priority.UnnecessaryWithSpotsInGroup));
            priorityMenuItem.DropDownItems.Add(CreateToolStripItem(Resources.Priority_NecessaryWithSpotsInGroupAndWithoutSpotsInBlock_Str, Objects.Priority.NecessaryWithSpotsInGroupAndWithoutSpotsInBlock));
            selectionMethodMenuItem.DropDownItems.Add(CreateToolStripItem(Resources.SelType_Random_Str, SelectType.Random));
            selectionMethodMenuItem.DropDownItems.Add(CreateToolStripItem(Resources.SelType_Upper_Str, SelectType.Upper));
            // Repeat choices are the boxed ints 1 to 5, so an attribute whose MaxCount falls
            // outside that range shows no check mark.
            for (int i = 1; i <= 5; ++i) {
                repeatMenuItem.DropDownItems.Add(CreateToolStripItem(i.ToString(), i));
            }
        }
        private ToolStripItem CreateToolStripItem(string text, object value) {
            var item = new ToolStripMenuItem() {
                Text = text,
                Tag = value
            };
            // Every generated subitem shares one click handler, which decides what to change from
            // the runtime type of the Tag.
            item.Click += OnToolStripItemClick;
            return item;
        }
        /// <summary>
        /// Right-clicking a row selects it before the context menu opens, so menu actions apply to
        /// the row under the cursor and not to an earlier selection.
        /// </summary>
        private void OnMeltevanElementsGridViewMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            DataGridView.HitTestInfo testInfo = this.MeltevanElementsGridView.HitTest(e.X, e.Y);
            // reset selection from rows
            if (testInfo.RowIndex < 0) {
                this.MeltevanElementsGridView.ClearSelection();
            }
            // select row under cursor as default selection
            if (e.Button == MouseButtons.Right && testInfo.RowIndex >= 0 && this.MeltevanElementsGridView.Rows.Count > testInfo.RowIndex) {
                DataGridViewHelper.SelectRow(this.MeltevanElementsGridView, testInfo.RowIndex, true);                
            }
            this.UpdateSelection();
        }
        /// <summary>
        /// A left-button move with a row selected starts dragging that row's view object.
        /// DoDragDrop does not return until the drop ends, so DragOver and DragDrop run while this
        /// call is still active.
        /// </summary>
        private void OnMeltevanElementsGridViewMouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (e.Button != MouseButtons.Left) { return; }
            if (this.MeltevanElementsGridView.SelectedRows.Count == 0) {
                this.MeltevanElementsGridView.AllowDrop = false;
                return;
            }
            AttributeValueView attrValView = this.MeltevanElementsGridView.SelectedRows[0].DataBoundItem as AttributeValueView;
            if (attrValView==null) { return; }
            this.MeltevanElementsGridView.AllowDrop = true;
            this.MeltevanElementsGridView.DoDragDrop(attrValView, DragDropEffects.Move);
        }
        private void OnMeltevanElementsGridViewDragOver(object sender, System.Windows.Forms.DragEventArgs e) {
            // GetData returns null when the dragged data is not an AttributeValueView, for example
            // text from another program, and the drop is refused.
            AttributeValueView attrValView = (AttributeValueView)e.Data.GetData(typeof(AttributeValueView));
            if (attrValView == null) { e.Effect = DragDropEffects.None; return; }
            e.Effect = DragDropEffects.Move;
        }
        private void OnMeltevanElementsGridViewDragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
            AttributeValueView attrValView = (AttributeValueView)e.Data.GetData(typeof(AttributeValueView));
            if (attrValView == null) { return; }
            // DragEventArgs gives screen coordinates, so they are converted to grid client
            // coordinates before hit testing.
            Point p = this.MeltevanElementsGridView.PointToClient(new Point(e.X, e.Y));
            DataGridView.HitTestInfo testInfo = this.MeltevanElementsGridView.HitTest(p.X, p.Y);
            // A drop on the column header, where RowIndex is -1, or on empty space is ignored.
            if (testInfo.RowIndex >= 0) {
                if (testInfo.Type == DataGridViewHitTestType.RowHeader ||
                    testInfo.Type == DataGridViewHitTestType.Cell)
                {
                    // The view wraps the same object stored in blockMeltevanType.Attributes, so
                    // Remove finds it. Grid row order equals list order because UpdateDataList
                    // builds the views in list order.
                    ChangeElementAttributePos(attrValView.AttributeValue, testInfo.RowIndex);
                    // After the move, the row at the drop index holds the dragged item. For
                    // example, dragging A in [A,B,C,D] to row 2 gives [B,C,A,D], and row 2 is A,
                    // so selecting that index keeps the dragged item selected.
                    DataGridViewHelper.SelectRow(this.MeltevanElementsGridView, testInfo.RowIndex, true);
                }
            }
        }
        private void OnSelectionChanged(object sender, EventArgs e) {
            this.UpdateSelection();
        }
        /// <summary>
        /// Edit, remove and every attribute menu item need a selected row. The add and refresh
        /// buttons are never disabled here.
        /// </summary>
        private void UpdateSelection() {
            bool isSelected = this.MeltevanElementsGridView.SelectedRows.Count != 0;
            this.EditMeltevanItemButton.Enabled = isSelected;
            this.RemoveMeltevanItemButton.Enabled = isSelected;
            this.EditDectoItemToolStripMenuItem.Enabled = EditMeltevanItemButton.Enabled;
            this.RemoveDectoItemToolStripMenuItem.Enabled = RemoveMeltevanItemButton.Enabled;
            this.processOrderMenuItem.Enabled = isSelected;
            this.priorityMenuItem.Enabled = isSelected;
            this.selectionMethodMenuItem.Enabled = isSelected;
            this.repeatMenuItem.Enabled = isSelected;
            this.attrSeparationMenuItem.Enabled = isSelected;
            this.showHistogramMenuItem.Enabled = isSelected;
        }
        /// <summary>
        /// Sets the check marks from the selected attribute's current values each time the menu
        /// opens. With no selection the marks are left unchanged, but those items are disabled
        /// anyway.
        /// </summary>
        private void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e) {
            var attrValue = GetSelectedAttributeValue();
            if (attrValue == null) { return; }
            SetSubMenuChecked(priorityMenuItem, attrValue.CurrentPriority);
            SetSubMenuChecked(selectionMethodMenuItem, attrValue.SelType);
            SetSubMenuChecked(repeatMenuItem, attrValue.MaxCount);
        }
        private void SetSubMenuChecked(ToolStripMenuItem rootItem, object checkedTag) {
            foreach (var subItem in rootItem.DropDownItems) {
                if (subItem is ToolStripMenuItem) {
                    ToolStripMenuItem toolItem = (ToolStripMenuItem)subItem;
                    // Tag.Equals compares boxed values, so an enum tag only matches a value of the
                    // same enum type, and a repeat tag only matches an int with the same number.
                    // Separators are skipped by the type test above.
                    toolItem.Checked = toolItem.Tag.Equals(checkedTag);
                }
            }
        }
        /// <summary>
        /// Removing first and then inserting keeps the index valid even when moving to the last
        /// row. The largest row index equals the list count after the removal, so Insert appends in
        /// that case.
        /// </summary>
        private void ChangeElementAttributePos(AttributeValue value, int posIndex) {
            blockMeltevanType.Attributes.Remove(value);
            blockMeltevanType.Attributes.Insert(posIndex, value);
            Helper.ApplyDataToAttributes(blockMeltevanType.Attributes, meltevanManager.DataAccessor);
            this.UpdateDataList(blockMeltevanType.Attributes);
        }
        private void OnToolStripItemClick(object sender, EventArgs e) {
            var attrValue = GetSelectedAttributeValue();            
            if (attrValue == null) { return; }
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null) { return; }
            // A tag that is neither a Priority nor a SelectType is taken to be a repeat count and
            // cast to int.
            if (item.Tag is Objects.Priority) {
                attrValue.CurrentPriority = (Objects.Priority)item.Tag;
            } else if (item.Tag is SelectType) {
                attrValue.SelType = (SelectType)item.Tag;
            } else {
                attrValue.MaxCount = (int)item.Tag;
            }
            // The views read the attribute directly, so repainting is enough to show the new
            // value; the list is not rebuilt.
            this.MeltevanElementsGridView.Refresh();
        }
        private void showHistogramMenuItem_Click(object sender, EventArgs e) {
            var attrValue = GetSelectedAttributeValue();
            if (attrValue == null) { return; }
            // The using block disposes the modal histogram form once it closes.
            using (var histogram = new Forms.Histogram(attrValue))
                histogram.ShowDialog();
        }
        private void AddMeltevanItemButton_Click(object sender, EventArgs e) {
            // If the accessor reports that meltevan attributes are missing, the user is offered to
            // add them. Choosing Cancel skips that step, but the element editor still opens.
            if (!meltevanManager.DataAccessor.MeltevanAttributesExists()) {
                if (System.Windows.Forms.DialogResult.OK == MessageBox.Show(Resources.MeltevanElemNeed_Str,
                    Resources.MeltevanElemsTitle_Str,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning)) {
                    meltevanManager.DataAccessor.AddMeltevanAttributes();
                }
            }
            AttributeValue newValue = new AttributeValue();
            var editor = new MeltevanElementEditor(meltevanManager, newValue);
            // Only Cancel discards the new value; any other dialog result appends it to the
            // block's list.
            if (DialogResult.Cancel == editor.ShowDialog()) { return; }
            blockMeltevanType.Attributes.Add(newValue);
            Helper.ApplyDataToAttributes(blockMeltevanType.Attributes, meltevanManager.DataAccessor);
            this.UpdateDataList(blockMeltevanType.Attributes);
        }
        private void EditMeltevanItemButton_Click(object sender, EventArgs e) {
            var attrValue = GetSelectedAttributeValue();
            if (attrValue == null) { return; }
            var editor = new MeltevanElementEditor(meltevanManager, attrValue);
            // The editor was given the selected attribute itself, so nothing is copied back here;
            // the list is only reapplied and rebuilt.
            if (DialogResult.Cancel == editor.ShowDialog()) { return; }
            Helper.ApplyDataToAttributes(blockMeltevanType.Attributes, meltevanManager.DataAccessor);
            this.UpdateDataList(blockMeltevanType.Attributes);
        }
        private void RemoveMeltevanItemButton_Click(object sender, EventArgs e) {
            var attrValue = GetSelectedAttributeValue();
            if (attrValue == null) { return; }
            // Remove works by reference, which finds the item because the view wraps the same
            // object held in the list.
            blockMeltevanType.Attributes.Remove(attrValue);
            Helper.ApplyDataToAttributes(blockMeltevanType.Attributes, meltevanManager.DataAccessor);
            this.UpdateDataList(blockMeltevanType.Attributes);
        }
        private void RefreshContentButton_Click(object sender, EventArgs e) {
            Helper.ApplyDataToAttributes(blockMeltevanType.Attributes, meltevanManager.DataAccessor);
            this.UpdateDataList(blockMeltevanType.Attributes);
        }
        private void OnChangeProcessOrder(object sender, EventArgs e) {
            var attrValue = GetSelectedAttributeValue();
            if (attrValue == null) { return; }
            var editor = new EditStringItemForm(attrValue.ProcessOrder.ToString(), EditStringItemForm.EditType.Edit);
            // The validator runs on the typed text, so by the time the dialog returns a result
            // other than Cancel, Convert.ToInt32 below can parse it.
            editor.OnCheckString += new CheckString(OnCheckOrderValue);
            editor.LabelText = Resources.OrderLabel_Str;
            if (editor.ShowDialog() == DialogResult.Cancel) { return; }
            attrValue.ProcessOrder = Convert.ToInt32(editor.StringName);
            this.MeltevanElementsGridView.Refresh();
        }
        /// <summary>
        /// Returns false and shows the exception message for text that Convert.ToInt32 rejects,
        /// such as letters or a value beyond the int range like 2147483648. A null string passes,
        /// because Convert returns 0 for it.
        /// </summary>
        private bool OnCheckOrderValue(object sender, string sString, EditStringItemForm.EditType editType) {
            try {
                Convert.ToInt32(sString);
            } catch (Exception exc) {
                MessageBox.Show(exc.Message, Resources.Error_Str, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        /// <summary>
        /// MultiSelect is off in the designer, so the first selected row is the only one.
        /// </summary>
        private AttributeValue GetSelectedAttributeValue() {
            if (this.MeltevanElementsGridView.SelectedRows.Count == 0) { return null; }
            AttributeValueView attrVal = this.MeltevanElementsGridView.SelectedRows[0].DataBoundItem as AttributeValueView;
            if (attrVal == null) { return null; }
            return attrVal.AttributeValue;
        }
        private void OnAttributesSeparationChanged(object sender, EventArgs e) {
            var attrValue = GetSelectedAttributeValue();
            if (attrValue == null) { return; }
            var editor = new AttributesSeparation(meltevanManager, attrValue.Rules);
            if (DialogResult.Cancel == editor.ShowDialog()) { return; }
            attrValue.Rules = editor.Rules;
            // Of all the handlers in this control, this is the only one that saves settings; other
            // edits only change the in-memory list.
            settingsManager.SaveChanges();
        }
        private void OnMeltevanElementsCellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            
            // Row index -1 is the column header row, which has no bound item.
            if (e.RowIndex == -1) { return; }
            if (MeltevanElementsGridView.Rows.Count <= e.RowIndex) { return; }

            var attrValue = this.MeltevanElementsGridView.Rows[e.RowIndex].DataBoundItem as AttributeValueView;
            if (attrValue == null) { return; }

            // Rows for traffic attributes, or for attributes the accessor confirmed, keep the
            // default style. Every other row is drawn in red, and red is also used for its
            // selection background so the row still stands out when selected.
            if (attrValue.AttributeValue.IsAttributeExists || attrValue.AttributeValue.IsTraffic) { return; }

            e.CellStyle.ForeColor = Color.Red;
            e.CellStyle.SelectionBackColor = Color.Red;
            e.CellStyle.SelectionForeColor = Color.White;
        }

        /// <summary>
        /// A read-only adapter that the grid binds to. Its property names match the designer
        /// columns' DataPropertyName values, and it turns the enum and numeric fields of the
        /// wrapped AttributeValue into display strings.
        /// </summary>
        private class AttributeValueView {
            private AttributeValue attributeValue;
            public AttributeValueView(AttributeValue attrVal) {
                attributeValue = attrVal;
            }
            public AttributeValue AttributeValue { get { return attributeValue; } }
            public int ProcessOrder { get { return attributeValue.ProcessOrder; } }
            public string Name { get { return attributeValue.Name; } }
            /// <summary>
            /// Maps each priority to its resource string; any value not listed falls back to the
            /// Unnecessary text.
            /// </summary>
            public string Priority {
                get {
                    switch (attributeValue.CurrentPriority) {
                    case Objects.Priority.Necessary:
                        return Resources.Priority_Necessary_Str;
                    case Objects.Priority.NecessaryWithoutSpots:
                        return Resources.Priority_NecessaryWithoutSpots_Str;
                    case Objects.Priority.NecessaryWithSpots:
                        return Resources.Priority_NecessaryWithSpots_Str;
                    case Objects.Priority.Unnecessary:
                        return Resources.Priority_Unnecessary_Str;
                    case Objects.Priority.UnnecessaryWithSpots:
                        return Resources.Priority_UnnecessaryWithSpots_Str;
                    case Objects.Priority.NecessaryWithSpotsInGroup:
                        return Resources.Priority_NecessaryWithSpotsInGroup_Str;
                    case Objects.Priority.UnnecessaryWithSpotsInGroup:
                        return Resources.Priority_UnnecessaryWithSpotsInGroup_Str;
                    case Objects.Priority.NecessaryWithSpotsInGroupAndWithoutSpotsInBlock:
                        return Resources.Priority_NecessaryWithSpotsInGroupAndWithoutSpotsInBlock_Str;
                    case Objects.Priority.NecessaryWithoutSpotsUnnecessaryWithSpots:
                        return Resources.Priority_NecessaryWithoutSpotsUnnecessaryWithSpots_Str;
                    default:
                        return Resources.Priority_Unnecessary_Str;
                    }
                }
            }
            public string Category { get { return attributeValue.Category; } }
            /// <summary>
            /// Any selection type other than Random or Upper is shown with the Random text.
            /// </summary>
            public string SelectionType {
                get {
                    switch (attributeValue.SelType) {
                    case SelectType.Random:
                        return Resources.SelType_Random_Str;
                    case SelectType.Upper:
                        return Resources.SelType_Upper_Str;
                    default:
                        return Resources.SelType_Random_Str;
                    }
                }
            }
            public string MaxCount { get { return attributeValue.MaxCount.ToString(); } }
            public string MinFormatDuration { get { return attributeValue.MinFormatDuration; } }
            public string MaxFormatDuration { get { return attributeValue.MaxFormatDuration; } }
        }
    }
}
