/*
 * Builds the channel panel over the shared DataManager. It has three parts: a 960-row grid of
 * frequencies plus five per-channel byte values, a checked list of 24 group switches, and a
 * two-row grid for mode and value 4. Each StoreGrid gets a read callback and a write callback. The
 * write callbacks return false when the text fails its range check, and true once the store has
 * been changed. Edits go straight into the store, so any other code holding the same DataManager
 * sees them at once.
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
    /// The Channel Information panel: the 960 channels, the 24 group switches, the mode and
    /// value 4 of the data store.
    /// </summary>
    public class ChanInfo : StorePanel
    {
        public static readonly string[,] ColumnsText_ChEn = {
            { "频率(MHz)", "亚音(0-255)", "反向(0-2)", "加密(0/1)", "繁忙锁定(0/1)", "尾音(0-255)" },
            { "Frequency(MHz)", "Tone(0-255)", "Reverse(0-2)", "Encryption(0/1)", "BusyLock(0/1)", "Roger(0-255)" } };
        public static readonly string[,] SettingText_ChEn = { { "信道", "组", "模式", "数值 4" }, { "CH", "Group", "Mode", "Value 4" } };
        /// <summary>
        /// The highest tone, reverse, encryption, busy lock and roger value.
        /// </summary>
        private static readonly int[] ValueMax = { 255, 2, 1, 1, 255 };
        /// <summary>
        /// Frequencies that the radio keeps: their first two digits are 25 to 30.
        /// </summary>
        private const double FrequencyMin = 25, FrequencyMax = 30.9999;
        private readonly DataManager dataManager;
        /// <summary>
        /// Index k serves grid column k+1, through ComboBox5 to 9 in the store's order: tone,
        /// reverse, encryption, busy lock, roger. The updateValues array must keep the same order.
        /// </summary>
        private readonly Func<int, byte>[] getValues;
        private readonly Action<byte[]>[] updateValues;

        public ChanInfo(DataManager dataManager)
            : base(LanguageManager.GetText("WindowTitle"))
        {
            this.dataManager = dataManager;
            getValues = new Func<int, byte>[] { dataManager.GetComboBox5Value, dataManager.GetComboBox6Value,
                dataManager.GetComboBox7Value, dataManager.GetComboBox8Value, dataManager.GetComboBox9Value };
            // The store takes these values only as whole 960-byte arrays, which is why
            // WriteChannel rebuilds a full array for a single cell.
            updateValues = new Action<byte[]>[] { dataManager.UpdateComboBox5Values, dataManager.UpdateComboBox6Values,
                dataManager.UpdateComboBox7Values, dataManager.UpdateComboBox8Values, dataManager.UpdateComboBox9Values };
            int language = MainForm.LanguageNum;

            var channelGrid = new StoreGrid(Enumerable.Range(0, 6).Select(i => ColumnsText_ChEn[language, i]).ToArray(),
                Enumerable.Range(1, 960).Select(i => i.ToString()).ToArray(), ReadChannel, WriteChannel)
            {
                Name = "channelGrid", Location = new Point(0, 0), Size = new Size(560, 196), RowHeadersWidth = 60
            };
            channelGrid.TopLeftHeaderCell.Value = SettingText_ChEn[language, 0];
            var groupList = new CheckedListBox { Name = "groupList", Location = new Point(564, 0), Size = new Size(208, 124), CheckOnClick = true };
            for (int n = 0; n < 24; n++)
            {
                // Example for n = 2 in English: "Group 3: CH 81-120". The item starts checked when
                // the store's switch is 1.
                groupList.Items.Add($"{SettingText_ChEn[language, 1]} {n + 1}: {SettingText_ChEn[language, 0]} {40 * n + 1}-{40 * n + 40}",
                    dataManager.GetComboBox3Value(n) == 1);
            }
            // ItemCheck fires before the item's state changes, so the new state is read from
            // e.NewValue rather than from the list.
            groupList.ItemCheck += (s, e) => dataManager.SetComboBox3Value(e.Index, e.NewValue == CheckState.Checked ? 1 : 0);
            // One untitled column with its header row hidden, so only the row headers, Mode and
            // Value 4, name the cells.
            var settingGrid = new StoreGrid(new[] { "" }, new[] { SettingText_ChEn[language, 2], SettingText_ChEn[language, 3] },
                ReadSetting, WriteSetting)
            {
                Name = "settingGrid", Location = new Point(564, 128), Size = new Size(208, 66), RowHeadersWidth = 100, ColumnHeadersVisible = false
            };
            Controls.AddRange(new Control[] { channelGrid, groupList, settingGrid });
        }

        /// <summary>
        /// Column 0 the frequency, 1 to 5 tone, reverse, encryption, busy lock and roger.
        /// </summary>
        private string ReadChannel(int row, int column)
        {
            // Example: column 3 calls getValues[2], which gives that channel's encryption byte.
            return column == 0 ? dataManager.GetAllChannelInfos()[row].Frequency : getValues[column - 1](row).ToString();
        }

        private bool WriteChannel(int row, int column, string text)
        {
            if (column == 0)
            {
                // "" marks the channel unused; a frequency is kept as the radio gives it back.
                double frequency = 0;
                // Blank text skips parsing and clears the channel. Any other text must parse as a
                // number from FrequencyMin to FrequencyMax.
                if (text != "" && !StoreGrid.TryDecimal(text, FrequencyMin, FrequencyMax, out frequency))
                {
                    return false;
                }
                // The frequency is rounded to four places and written with five under the
                // invariant culture. So "27.185" becomes "27.18500", with a dot even where the
                // machine culture writes a comma.
                dataManager.GetAllChannelInfos()[row].Frequency = text == "" ? "" : Math.Round(frequency, 4).ToString("F5", CultureInfo.InvariantCulture);
                return true;
            }
            if (!StoreGrid.TryWhole(text, 0, ValueMax[column - 1], out int value))
            {
                return false;
            }
            // Reads all 960 current values, changes one, and hands the array back. The store
            // copies it, so this temporary array is not kept.
            byte[] values = Enumerable.Range(0, 960).Select(getValues[column - 1]).ToArray();
            values[row] = (byte)value;
            updateValues[column - 1](values);
            return true;
        }

        /// <summary>
        /// Row 0 the mode (0-255), row 1 value 4 (1-256).
        /// </summary>
        private string ReadSetting(int row, int column)
        {
            return row == 0 ? dataManager.GetComboBox1Value().ToString() : dataManager.GetComboBox4Value();
        }

        private bool WriteSetting(int row, int column, string text)
        {
            // The bounds follow the row: row 0 accepts 0 to 255 and row 1 accepts 1 to 256, the
            // ranges named in ReadSetting's summary.
            if (!StoreGrid.TryWhole(text, row, 255 + row, out int value))
            {
                return false;
            }
            if (row == 0)
            {
                dataManager.SetComboBox1Value(value);
            }
            else
            {
                dataManager.SetComboBox4Value(value.ToString());
            }
            return true;
        }
    }
}
