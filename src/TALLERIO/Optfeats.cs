/*
 * Builds the options panel: four check boxes for options 1 to 4 and a one-column grid of ten
 * values, all reading and writing the shared DataManager directly. Grid rows 0 to 5 are single
 * bytes, reached through parallel getter and setter arrays. Row 6 is a whole number up to 65535.
 * Rows 7 to 9 are numbers with one decimal place. Rows 6 to 9 are kept as text under the store
 * names textBox1 to textBox4.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using EvneRia;

namespace TALLERIO
{
    /// <summary>
    /// The Optional Features panel: options 1 to 4, and the values of blocks 1008, 1009 and 1013
    /// of the data store.
    /// </summary>
    public class Optfeats : StorePanel
    {
        public static readonly string[,] OptionText_ChEn = {
            { "选项", "超时(0-255)", "繁忙(0-255)", "尾音(0-255)", "数值 2 (0-255)", "数值 3 (0-255)", "数值 4 (0-255)",
              "发射偏移(0-65535)", "电池保护最低(0-25.5V)", "电池保护最高(0-25.5V)", "驻波最大(0-25.5)" },
            { "Option", "Timeout(0-255)", "Busy(0-255)", "Roger(0-255)", "Value 2 (0-255)", "Value 3 (0-255)", "Value 4 (0-255)",
              "Transmit offset(0-65535)", "Battery protection min(0-25.5V)", "Battery protection max(0-25.5V)", "SWR max(0-25.5)" } };
        /// <summary>
        /// Rows 6 to 9 of the grid, by their store names.
        /// </summary>
        private static readonly string[] TextBoxNames = { "textBox1", "textBox2", "textBox3", "textBox4" };
        private readonly DataManager dataManager;
        /// <summary>
        /// Row r uses getValues[r] and setValues[r], so the two arrays must list the store's
        /// Valueop methods in the same order: 1, 5, 6, 2, 3, 4. For example, row 1 (busy) maps to
        /// ComboBox5.
        /// </summary>
        private readonly Func<byte>[] getValues;
        private readonly Action<byte>[] setValues;

        public Optfeats(DataManager dataManager)
            : base(ChSetForm.TreeText_ChEn[MainForm.LanguageNum, 2])
        {
            this.dataManager = dataManager;
            getValues = new Func<byte>[] { dataManager.GetComboBox1Valueop, dataManager.GetComboBox5Valueop, dataManager.GetComboBox6Valueop,
                dataManager.GetComboBox2Valueop, dataManager.GetComboBox3Valueop, dataManager.GetComboBox4Valueop };
            setValues = new Action<byte>[] { dataManager.SetComboBox1Valueop, dataManager.SetComboBox5Valueop, dataManager.SetComboBox6Valueop,
                dataManager.SetComboBox2Valueop, dataManager.SetComboBox3Valueop, dataManager.SetComboBox4Valueop };
            Func<int>[] getChecks = { dataManager.GetCheckBox1Optfeats, dataManager.GetCheckBox2Optfeats,
                dataManager.GetCheckBox3Optfeats, dataManager.GetCheckBox4Optfeats };
            Action<int>[] setChecks = { dataManager.SetCheckBox1Optfeats, dataManager.SetCheckBox2Optfeats,
                dataManager.SetCheckBox3Optfeats, dataManager.SetCheckBox4Optfeats };
            int language = MainForm.LanguageNum;

            for (int i = 0; i < 4; i++)
            {
                // A for-loop variable is shared by every iteration, so the handler captures this
                // copy. Capturing i would see 4 and index past the end of setChecks.
                int option = i;
                // Checked is set from the store before the handler is attached, so building the
                // panel writes nothing back to the store.
                var checkBox = new CheckBox
                {
                    Name = "checkBox" + (i + 1), Text = $"{OptionText_ChEn[language, 0]} {i + 1}",
                    Location = new Point(8, 8 + 26 * i), AutoSize = true, Checked = getChecks[i]() != 0
                };
                checkBox.CheckedChanged += (s, e) => setChecks[option](checkBox.Checked ? 1 : 0);
                Controls.Add(checkBox);
            }
            // Row headers are OptionText entries 1 to 10. Entry 0 names the check boxes instead.
            var valueGrid = new StoreGrid(new[] { "" }, Enumerable.Range(1, 10).Select(i => OptionText_ChEn[language, i]).ToArray(), ReadValue, WriteValue)
            {
                Name = "valueGrid", Location = new Point(160, 0), Size = new Size(480, 196), RowHeadersWidth = 300, ColumnHeadersVisible = false
            };
            Controls.Add(valueGrid);
        }

        /// <summary>
        /// Rows 0 to 5 timeout, busy, roger and values 2 to 4; rows 6 to 9 transmit offset,
        /// battery protection min and max, SWR max.
        /// </summary>
        private string ReadValue(int row, int column)
        {
            return row < 6 ? getValues[row]().ToString() : dataManager.RetrieveTextBoxContent(TextBoxNames[row - 6]);
        }

        private bool WriteValue(int row, int column, string text)
        {
            // Rows 0 to 5 take 0 to 255. Row 6 takes 0 to 65535 and is stored as textBox1.
            if (row <= 6)
            {
                if (!StoreGrid.TryWhole(text, 0, row < 6 ? 255 : 65535, out int value))
                {
                    return false;
                }
                if (row < 6)
                {
                    setValues[row]((byte)value);
                }
                else
                {
                    dataManager.SetTextBoxContent(TextBoxNames[0], value.ToString());
                }
                return true;
            }
            // Volts or a ratio, kept times ten in one byte by the write path.
            if (!StoreGrid.TryDecimal(text, 0, 25.5, out double volts))
            {
                return false;
            }
            // Example: "13.84" rounds to 13.8 and is kept as "13.8", and "9" becomes "9.0". The
            // invariant culture keeps the dot under any machine culture. Row 7 maps to textBox2.
            dataManager.SetTextBoxContent(TextBoxNames[row - 6], Math.Round(volts, 1).ToString("F1", CultureInfo.InvariantCulture));
            return true;
        }
    }
}
