using System;
using System.Windows.Forms;
using EvneRia;

namespace TALLERIO
{
    /// <summary>
    /// A grid of the panels whose cells show values of the data store, read as they are drawn,
    /// and put each edit into it at once. An edit that write refuses brings the input-error
    /// message, and the cell shows the stored value again.
    /// </summary>
    public class StoreGrid : DataGridView
    {
        public StoreGrid(string[] columnTexts, string[] rowTexts, Func<int, int, string> read, Func<int, int, string, bool> write)
        {
            VirtualMode = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            foreach (string text in columnTexts)
            {
                Columns[Columns.Add(text, text)].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            RowCount = rowTexts.Length;
            for (int i = 0; i < rowTexts.Length; i++)
            {
                Rows[i].HeaderCell.Value = rowTexts[i];
            }
            CellValueNeeded += (s, e) => e.Value = read(e.RowIndex, e.ColumnIndex);
            CellValuePushed += (s, e) =>
            {
                if (!write(e.RowIndex, e.ColumnIndex, Convert.ToString(e.Value).Trim()))
                {
                    MainForm.ShowMessage(ChSetForm.DataError_ChEn[MainForm.LanguageNum, 0]);
                }
            };
        }

        /// <summary>
        /// A whole number from min to max.
        /// </summary>
        public static bool TryWhole(string text, int min, int max, out int value)
        {
            return int.TryParse(text, out value) && value >= min && value <= max;
        }

        /// <summary>
        /// A number from min to max.
        /// </summary>
        public static bool TryDecimal(string text, double min, double max, out double value)
        {
            return double.TryParse(text, out value) && value >= min && value <= max;
        }
    }
}
