/*
 * Shows the store's eight rate sets and eight time sets as sixteen rows of one grid, one byte per
 * cell. Row r reads through getRows[r] and writes through setRows[r]. Even rows are the 16-byte
 * rate set and odd rows the 14-byte time set of set r/2+1.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EvneRia;

namespace TALLERIO
{
    /// <summary>
    /// The Roger Beep panel: the data store's eight rate sets of 16 bytes and eight time sets of
    /// 14 bytes, one row each, rate and time of a set one above the other.
    /// </summary>
    public class RogerBeep : StorePanel
    {
        /// <summary>
        /// Sets 1-2 dual watch, 3-4 authorization code, 5-6 monitor, 7-8 remote control; then the
        /// rate and time rows' names.
        /// </summary>
        public static readonly string[,] SetText_ChEn = {
            { "双守", "授权码", "监听", "遥控码", "频率", "时间" },
            { "Dual watch", "Authorization code", "Monitor", "Remote control", "Rate", "Time" } };
        private readonly Func<byte[]>[] getRows;
        private readonly Action<byte[]>[] setRows;

        public RogerBeep(DataManager dataManager)
            : base(ChSetForm.TreeText_ChEn[MainForm.LanguageNum, 3])
        {
            // The order must match setRows: rate, then time, for each set, so rows 2k and 2k+1
            // belong to set k+1.
            getRows = new Func<byte[]>[] {
                dataManager.GetRBAudioRateData1, dataManager.GetRBsoundtimedata1, dataManager.GetRBAudioRateData2, dataManager.GetRBsoundtimedata2,
                dataManager.GetRBAudioRateData3, dataManager.GetRBsoundtimedata3, dataManager.GetRBAudioRateData4, dataManager.GetRBsoundtimedata4,
                dataManager.GetRBAudioRateData5, dataManager.GetRBsoundtimedata5, dataManager.GetRBAudioRateData6, dataManager.GetRBsoundtimedata6,
                dataManager.GetRBAudioRateData7, dataManager.GetRBsoundtimedata7, dataManager.GetRBAudioRateData8, dataManager.GetRBsoundtimedata8 };
            setRows = new Action<byte[]>[] {
                dataManager.SetRBAudioRateData1, dataManager.SetRBsoundtimedata1, dataManager.SetRBAudioRateData2, dataManager.SetRBsoundtimedata2,
                dataManager.SetRBAudioRateData3, dataManager.SetRBsoundtimedata3, dataManager.SetRBAudioRateData4, dataManager.SetRBsoundtimedata4,
                dataManager.SetRBAudioRateData5, dataManager.SetRBsoundtimedata5, dataManager.SetRBAudioRateData6, dataManager.SetRBsoundtimedata6,
                dataManager.SetRBAudioRateData7, dataManager.SetRBsoundtimedata7, dataManager.SetRBAudioRateData8, dataManager.SetRBsoundtimedata8 };
            int language = MainForm.LanguageNum;

            var byteGrid = new StoreGrid(Enumerable.Range(1, 16).Select(i => i.ToString()).ToArray(),
                Enumerable.Range(0, 16).Select(r => $"{SetText_ChEn[language, r / 4]} {r / 2 % 2 + 1} {SetText_ChEn[language, 4 + r % 2]}").ToArray(),
                ReadByte, WriteByte)
            {
                Name = "byteGrid", Location = new Point(0, 0), Size = new Size(774, 196), RowHeadersWidth = 190
            };
            // Time rows have only 14 bytes, so their last two cells are locked. This keeps
            // WriteByte from indexing past the array.
            for (int r = 1; r < 16; r += 2)
            {
                byteGrid.Rows[r].Cells[14].ReadOnly = true;
                byteGrid.Rows[r].Cells[15].ReadOnly = true;
            }
            Controls.Add(byteGrid);
        }

        private string ReadByte(int row, int column)
        {
            byte[] data = getRows[row]();
            // Cells past the array's end, columns 14 and 15 of a time row, show blank.
            return column < data.Length ? data[column].ToString() : "";
        }

        private bool WriteByte(int row, int column, string text)
        {
            if (!StoreGrid.TryWhole(text, 0, 255, out int value))
            {
                return false;
            }
            // The getter returns the store's own array, so the edit is made on a clone and stored
            // through the setter, which copies it in.
            byte[] data = (byte[])getRows[row]().Clone();
            data[column] = (byte)value;
            setRows[row](data);
            return true;
        }
    }
}
