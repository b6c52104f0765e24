/*
 * Shows the conflicts of one block element in a read-only grid and records the operator's
 * decision. The constructor wraps each RuleConflictData in a ConflictView whose string properties
 * feed the designer's columns by DataPropertyName. UpdateSelection runs at start and on each
 * selection change, enabling the add button only for a row with a local spot and filling the
 * warning text. The three buttons go through Choose, which stores the result and closes the form;
 * the caller then reads WarningResult and, for an add, UserSelectedElem.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using BrariDor;
using BrariDor.Objects;
using MidaZa.Objects;
using MidaZa.Properties;

namespace MidaZa.Forms
{
    /// <summary>
    /// Asks the operator how to resolve a separation conflict of a block element: add a chosen
    /// spot anyway, skip the element or skip the block. Each choice closes with DialogResult.Yes.
    /// </summary>
    public partial class SeparationConflictSolver : Form
    {
        /// <summary>
        /// Kept for the warning text, which names the time of this block next to the conflicting
        /// one.
        /// </summary>
        private readonly string _blockTime;

        public SeparationConflictSolver(MeltevanManager manager, UIWarningData warningData)
        {
            InitializeComponent();

            WarningResult = UIWarningResults.Unknown;
            _blockTime = warningData.BlockTime;
            BlockTimeLabel.Text = warningData.BlockTime;
            MeltevanTypeLabel.Text = warningData.MeltevanType;

            // Without this the grid would add a column for every public property of ConflictView,
            // Conflict included, beside the four designer columns.
            ConflictsDataGridView.AutoGenerateColumns = false;
            // ToList gives the grid an IList; a bare Select result is not accepted as a
            // DataSource.
            ConflictsDataGridView.DataSource = warningData.Conflicts.Select(x => new ConflictView(x)).ToList();
            // Sets the add button and warning text for the start state, as they are otherwise set
            // only from SelectionChanged.
            UpdateSelection();
        }

        /// <summary>
        /// The operator's choice; Unknown until one is made.
        /// </summary>
        public UIWarningResults WarningResult { get; private set; }

        /// <summary>
        /// The spot to add when WarningResult is AddSelectedElement.
        /// </summary>
        public SpotElem UserSelectedElem { get; private set; }

        /// <summary>
        /// Property names here must match the DataPropertyName strings of the designer columns.
        /// </summary>
        private class ConflictView
        {
            public ConflictView(RuleConflictData conflict)
            {
                Conflict = conflict;
            }

            public RuleConflictData Conflict { get; private set; }

            public string SpotName
            {
                // A missing local spot gives an empty cell, and UpdateSelection disables the add
                // button for that row.
                get { return Conflict.LocalConflictSpot == null ? string.Empty : Conflict.LocalConflictSpot.SpotName; }
            }

            public string Attributes
            {
                get
                {
                    if (Conflict.ConflictAttribs == null) return string.Empty;
                    // Joined as "Name: Value; Name: Value".
                    return string.Join("; ", Conflict.ConflictAttribs.Select(x => string.Format("{0}: {1}", x.Name, x.Value)));
                }
            }

            public string ConflictBlockTime
            {
                get { return Conflict.BlockTime.ToString(); }
            }

            public string ConflictSpotName
            {
                get { return Conflict.RemoteConflictSpot == null ? string.Empty : Conflict.RemoteConflictSpot.SpotName; }
            }
        }

        private ConflictView GetSelectedConflict()
        {
            // MultiSelect is off with full-row selection, so at most one row is selected, and its
            // DataBoundItem is the ConflictView from the DataSource list.
            if (ConflictsDataGridView.SelectedRows.Count == 0) return null;
            return ConflictsDataGridView.SelectedRows[0].DataBoundItem as ConflictView;
        }

        private void UpdateSelection()
        {
            ConflictView view = GetSelectedConflict();
            AddSelectedBtn.Enabled = view != null && view.Conflict.LocalConflictSpot != null;
            // Format arguments, in order: conflicting attributes, this block's time, the
            // conflicting spot and its block time; the resource string decides where each appears.
            WarningTextBox.Text = view == null ? string.Empty : string.Format(Resources.AttrSeparationWarn_Str,
                view.Attributes, _blockTime, view.ConflictSpotName, view.ConflictBlockTime);
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            UpdateSelection();
        }

        private void AddSelectedBtn_Click(object sender, EventArgs e)
        {
            ConflictView view = GetSelectedConflict();
            // Guards a click made while no row is selected.
            if (view == null) return;

            // Not null in practice, since the button is enabled only for rows with a local spot.
            UserSelectedElem = view.Conflict.LocalConflictSpot;
            Choose(UIWarningResults.AddSelectedElement);
        }

        private void SkipElementBtn_Click(object sender, EventArgs e)
        {
            Choose(UIWarningResults.SkipElement);
        }

        private void SkipBlockBtn_Click(object sender, EventArgs e)
        {
            Choose(UIWarningResults.SkipBlock);
        }

        private void Choose(UIWarningResults result)
        {
            WarningResult = result;
            // Setting DialogResult closes the modal form; closing it with the title bar's close
            // box instead leaves WarningResult Unknown.
            DialogResult = DialogResult.Yes;
        }
    }
}
