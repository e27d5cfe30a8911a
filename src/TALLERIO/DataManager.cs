/*
 * Holds in memory every value that the editing panels show and that the radio transfer reads and
 * writes. That covers 960 channel records, five per-channel byte arrays, 24 group switches, the
 * mode and value 4, the option switches and values, four text settings and sixteen roger-beep byte
 * sets. Panels bind to the getters and setters one by one, while the block Update methods fill
 * forty channels per call. Getters hand back the live list and arrays, so a caller that changes
 * them changes the store. Array setters copy into fixed buffers that are created once and never
 * replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALLERIO
{
    /// <summary>
    /// The one data store: the panels edit it, and spComForm reads the radio into it and writes it
    /// back. Every setter that takes an array keeps its own copy, because spComForm hands in
    /// buffers that it goes on changing.
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// Ids run "1" to "960" and every frequency starts blank, which is the value ChanInfo
        /// writes for an unused channel.
        /// </summary>
        private readonly List<ChannelInfo> channelInfos = Enumerable.Range(1, 960)
            .Select(i => new ChannelInfo { Id = i.ToString(), Frequency = "" }).ToList();
        /// <summary>
        /// Per channel, by the number of the ComboBox methods less 5: tone, reverse (0–2),
        /// encryption (0/1), busy lock (0/1) and roger (0–255).
        /// </summary>
        private readonly byte[][] channelValues = NewArrays(5, 960);
        /// <summary>
        /// Group n holds channels 40n+1 to 40n+40; each switch is 0 or 1.
        /// </summary>
        private readonly int[] groupSwitches = new int[24];
        /// <summary>
        /// Kept as one byte. ChanInfo limits its input to 0 to 255 before the cast in
        /// SetComboBox1Value.
        /// </summary>
        private byte modeValue;
        /// <summary>
        /// Held as text and starts at "1", the lowest value ChanInfo accepts for it.
        /// </summary>
        private string comboBox4Value = "1";
        /// <summary>
        /// Options 1 to 4, indexed by the number in the CheckBox method names less one. Optfeats
        /// writes 0 or 1 here.
        /// </summary>
        private readonly int[] optfeatsCheckBoxes = new int[4];
        /// <summary>
        /// The options' values by the number in the method names: 1 timeout, 2–4 the values of block
        /// 1013, 5 busy, 6 roger. Index 0 is unused.
        /// </summary>
        private readonly byte[] optfeatsValues = new byte[7];
        /// <summary>
        /// The write path's own fall-backs: transmit offset, battery protection min and max, SWR max.
        /// </summary>
        private readonly Dictionary<string, string> textBoxContents = new Dictionary<string, string>
        {
            { "textBox1", "0" }, { "textBox2", "9.0" }, { "textBox3", "17.0" }, { "textBox4", "9.9" }
        };
        /// <summary>
        /// Sets 1–2 dual watch, 3–4 authorization code, 5–6 monitor, 7–8 remote control.
        /// </summary>
        private readonly byte[][] rbAudioRateData = NewArrays(8, 16);
        /// <summary>
        /// Eight sets of 14 bytes each, which RogerBeep shows as its Time rows.
        /// </summary>
        private readonly byte[][] rbSoundTimeData = NewArrays(8, 14);

        private static byte[][] NewArrays(int count, int length)
        {
            // Each inner array is a separate allocation, so no two sets share storage.
            return Enumerable.Range(0, count).Select(i => new byte[length]).ToArray();
        }

        private static void CopyInto(byte[] target, byte[] source)
        {
            // Copies exactly target.Length bytes, so a longer source has its tail ignored, and
            // Array.Copy throws when the source is shorter. The target array itself is kept, so
            // arrays already handed out by the getters show the new bytes.
            Array.Copy(source, target, target.Length);
        }

        /// <summary>
        /// Returns the live list, so edits to its items, as ChanInfo and the tests make, change the
        /// store directly.
        /// </summary>
        public List<ChannelInfo> GetAllChannelInfos() => channelInfos;

        /// <summary>
        /// Gives channels firstChannel to firstChannel + 39 the frequencies f[0] to f[39].
        /// </summary>
        private void UpdateFrequencies(int firstChannel, string[] f)
        {
            for (int i = 0; i < 40; i++)
            {
                // firstChannel is 1-based: for 41, this fills list indexes 40 to 79. f must hold
                // at least 40 entries.
                channelInfos[firstChannel - 1 + i].Frequency = f[i];
            }
        }

        /// <summary>
        /// The 10MA to 10MH blocks cover channels 1 to 320 and the HFA to HFH blocks cover channels
        /// 321 to 640, forty each.
        /// </summary>
        public void Update10MAFrequencies(string[] f) => UpdateFrequencies(1, f);
        public void Update10MBFrequencies(string[] f) => UpdateFrequencies(41, f);
        public void Update10MCFrequencies(string[] f) => UpdateFrequencies(81, f);
        public void Update10MDFrequencies(string[] f) => UpdateFrequencies(121, f);
        public void Update10MEFrequencies(string[] f) => UpdateFrequencies(161, f);
        public void Update10MFFrequencies(string[] f) => UpdateFrequencies(201, f);
        public void Update10MGFrequencies(string[] f) => UpdateFrequencies(241, f);
        public void Update10MHFrequencies(string[] f) => UpdateFrequencies(281, f);
        public void UpdateHFAFrequencies(string[] f) => UpdateFrequencies(321, f);
        public void UpdateHFBFrequencies(string[] f) => UpdateFrequencies(361, f);
        public void UpdateHFCFrequencies(string[] f) => UpdateFrequencies(401, f);
        public void UpdateHFDFrequencies(string[] f) => UpdateFrequencies(441, f);
        public void UpdateHFEFrequencies(string[] f) => UpdateFrequencies(481, f);
        public void UpdateHFFFrequencies(string[] f) => UpdateFrequencies(521, f);
        public void UpdateHFGFrequencies(string[] f) => UpdateFrequencies(561, f);
        public void UpdateHFHFrequencies(string[] f) => UpdateFrequencies(601, f);

        /// <summary>
        /// Each copies a full 960-byte array, so the caller may reuse its buffer afterwards, as the
        /// write test does between calls.
        /// </summary>
        public void UpdateComboBox5Values(byte[] values) => CopyInto(channelValues[0], values);
        public void UpdateComboBox6Values(byte[] values) => CopyInto(channelValues[1], values);
        public void UpdateComboBox7Values(byte[] values) => CopyInto(channelValues[2], values);
        public void UpdateComboBox8Values(byte[] values) => CopyInto(channelValues[3], values);
        public void UpdateComboBox9Values(byte[] values) => CopyInto(channelValues[4], values);
        /// <summary>
        /// i is the channel number less one, 0 to 959.
        /// </summary>
        public byte GetComboBox5Value(int i) => channelValues[0][i];
        public byte GetComboBox6Value(int i) => channelValues[1][i];
        public byte GetComboBox7Value(int i) => channelValues[2][i];
        public byte GetComboBox8Value(int i) => channelValues[3][i];
        public byte GetComboBox9Value(int i) => channelValues[4][i];

        /// <summary>
        /// index is the group, 0 to 23. ChanInfo writes 1 for checked and 0 for clear.
        /// </summary>
        public void SetComboBox3Value(int index, int value) => groupSwitches[index] = value;
        public int GetComboBox3Value(int index) => groupSwitches[index];

        public void SetComboBox1Value(int value) => modeValue = (byte)value;
        public byte GetComboBox1Value() => modeValue;
        public void SetComboBox4Value(string value) => comboBox4Value = value;
        public string GetComboBox4Value() => comboBox4Value;

        public void SetCheckBox1Optfeats(int value) => optfeatsCheckBoxes[0] = value;
        public void SetCheckBox2Optfeats(int value) => optfeatsCheckBoxes[1] = value;
        public void SetCheckBox3Optfeats(int value) => optfeatsCheckBoxes[2] = value;
        public void SetCheckBox4Optfeats(int value) => optfeatsCheckBoxes[3] = value;
        public int GetCheckBox1Optfeats() => optfeatsCheckBoxes[0];
        public int GetCheckBox2Optfeats() => optfeatsCheckBoxes[1];
        public int GetCheckBox3Optfeats() => optfeatsCheckBoxes[2];
        public int GetCheckBox4Optfeats() => optfeatsCheckBoxes[3];

        /// <summary>
        /// These fill optfeatsValues[1] to [6]. Optfeats shows them in grid rows in the order 1, 5,
        /// 6, 2, 3, 4.
        /// </summary>
        public void SetComboBox1Valueop(byte value) => optfeatsValues[1] = value;
        public void SetComboBox2Valueop(byte value) => optfeatsValues[2] = value;
        public void SetComboBox3Valueop(byte value) => optfeatsValues[3] = value;
        public void SetComboBox4Valueop(byte value) => optfeatsValues[4] = value;
        public void SetComboBox5Valueop(byte value) => optfeatsValues[5] = value;
        public void SetComboBox6Valueop(byte value) => optfeatsValues[6] = value;
        public byte GetComboBox1Valueop() => optfeatsValues[1];
        public byte GetComboBox2Valueop() => optfeatsValues[2];
        public byte GetComboBox3Valueop() => optfeatsValues[3];
        public byte GetComboBox4Valueop() => optfeatsValues[4];
        public byte GetComboBox5Valueop() => optfeatsValues[5];
        public byte GetComboBox6Valueop() => optfeatsValues[6];

        /// <summary>
        /// Adds a new key for a name not yet present. The four defaults stay until they are
        /// overwritten.
        /// </summary>
        public void SetTextBoxContent(string name, string text) => textBoxContents[name] = text;
        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a name that was never set and has
        /// no default.
        /// </summary>
        public string RetrieveTextBoxContent(string name) => textBoxContents[name];

        /// <summary>
        /// Each copies into its 16-byte set. RogerBeep passes in a changed clone of the getter's
        /// array.
        /// </summary>
        public void SetRBAudioRateData1(byte[] data) => CopyInto(rbAudioRateData[0], data);
        public void SetRBAudioRateData2(byte[] data) => CopyInto(rbAudioRateData[1], data);
        public void SetRBAudioRateData3(byte[] data) => CopyInto(rbAudioRateData[2], data);
        public void SetRBAudioRateData4(byte[] data) => CopyInto(rbAudioRateData[3], data);
        public void SetRBAudioRateData5(byte[] data) => CopyInto(rbAudioRateData[4], data);
        public void SetRBAudioRateData6(byte[] data) => CopyInto(rbAudioRateData[5], data);
        public void SetRBAudioRateData7(byte[] data) => CopyInto(rbAudioRateData[6], data);
        public void SetRBAudioRateData8(byte[] data) => CopyInto(rbAudioRateData[7], data);
        /// <summary>
        /// These return the store's own arrays, not copies.
        /// </summary>
        public byte[] GetRBAudioRateData1() => rbAudioRateData[0];
        public byte[] GetRBAudioRateData2() => rbAudioRateData[1];
        public byte[] GetRBAudioRateData3() => rbAudioRateData[2];
        public byte[] GetRBAudioRateData4() => rbAudioRateData[3];
        public byte[] GetRBAudioRateData5() => rbAudioRateData[4];
        public byte[] GetRBAudioRateData6() => rbAudioRateData[5];
        public byte[] GetRBAudioRateData7() => rbAudioRateData[6];
        public byte[] GetRBAudioRateData8() => rbAudioRateData[7];

        /// <summary>
        /// Each copies 14 bytes, the size of a time set.
        /// </summary>
        public void SetRBsoundtimedata1(byte[] data) => CopyInto(rbSoundTimeData[0], data);
        public void SetRBsoundtimedata2(byte[] data) => CopyInto(rbSoundTimeData[1], data);
        public void SetRBsoundtimedata3(byte[] data) => CopyInto(rbSoundTimeData[2], data);
        public void SetRBsoundtimedata4(byte[] data) => CopyInto(rbSoundTimeData[3], data);
        public void SetRBsoundtimedata5(byte[] data) => CopyInto(rbSoundTimeData[4], data);
        public void SetRBsoundtimedata6(byte[] data) => CopyInto(rbSoundTimeData[5], data);
        public void SetRBsoundtimedata7(byte[] data) => CopyInto(rbSoundTimeData[6], data);
        public void SetRBsoundtimedata8(byte[] data) => CopyInto(rbSoundTimeData[7], data);
        public byte[] GetRBsoundtimedata1() => rbSoundTimeData[0];
        public byte[] GetRBsoundtimedata2() => rbSoundTimeData[1];
        public byte[] GetRBsoundtimedata3() => rbSoundTimeData[2];
        public byte[] GetRBsoundtimedata4() => rbSoundTimeData[3];
        public byte[] GetRBsoundtimedata5() => rbSoundTimeData[4];
        public byte[] GetRBsoundtimedata6() => rbSoundTimeData[5];
        public byte[] GetRBsoundtimedata7() => rbSoundTimeData[6];
        public byte[] GetRBsoundtimedata8() => rbSoundTimeData[7];
    }
}
