using System.Windows.Forms;

namespace MidaZa.Objects
{
    /// <summary>
    /// Private constructor: only static members are meant to be used.
    /// </summary>
    public class DataGridViewHelper
    {
        private DataGridViewHelper()
        { }

        /// <summary>
        /// Устанавливает выделенную ячейку и ячейку для редактирования
        /// </summary>
        /// <param name="gridView"></param>
        /// <param name="rowIndex"></param>
        public static void SelectRow(DataGridView gridView, int rowIndex, bool select = true)
        {
            // An out-of-range index, including any index on an empty grid, leaves the current
            // selection unchanged.
            if (rowIndex < 0 || rowIndex >= gridView.RowCount)
                return;

            // Clearing first means at most this one row ends up selected; with select false no row
            // is selected.
            gridView.ClearSelection();
            gridView.Rows[rowIndex].Selected = select;
        }
    }
}
