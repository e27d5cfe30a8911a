/*
 * Each test builds an App from a settings string and reaches a panel by tree node. It edits grid
 * cells or a checkbox as a user would, then reads the main form's dataManager and the messages App
 * collected. Every test pairs an accepted value with a refused one, so a single recorded message
 * shows that only the refused edit was rejected.
 */
using System.Windows.Forms;
using EvneRia;
using Xunit;

namespace TALLERIO.Tests
{
    /// <summary>
    /// Each panel as ChSetForm opens it: an edit reaches the store, and a refused input brings the
    /// input-error message and leaves the store as it was.
    /// </summary>
    public class PanelTests
    {
        /// <summary>
        /// The match with each collected message must be exact, including the missing space after
        /// the comma.
        /// </summary>
        private const string InputError = "Input error,please repeat";

        [Fact]
        public void ChannelInformationKeepsAFrequencyAndRefusesOneTheRadioCannotTake()
        {
            using (var app = new App("COM7\r9600\rEnglish\r"))
            {
                var grid = app.Control<DataGridView>(app.Panel<ChanInfo>(), "channelGrid");
                grid[0, 4].Value = "27.185";
                // "31" comes after an accepted "27.185", so the store must still hold the earlier
                // value, padded to five decimals as "27.18500".
                grid[0, 4].Value = "31";
                Assert.Equal("27.18500", app.MainForm.dataManager.GetAllChannelInfos()[4].Frequency);
                Assert.Equal(new[] { InputError }, app.Messages);

                // After the reload the grid is looked up again, so the check reads what the panel
                // now shows from the store.
                app.ChSetForm.ReloadPanel2WithChanInfo();
                grid = app.Control<DataGridView>(app.Panel<ChanInfo>(), "channelGrid");
                Assert.Equal("27.18500", grid[0, 4].Value);
                // An empty cell is stored as an empty frequency rather than kept at the previous
                // value.
                grid[0, 4].Value = "";
                Assert.Equal("", app.MainForm.dataManager.GetAllChannelInfos()[4].Frequency);
            }
        }

        [Fact]
        public void OptionalFeaturesKeepTheOffsetAndAnOptionAndRefuseAVoltageOutOfRange()
        {
            using (var app = new App("COM7\r9600\rEnglish\r"))
            {
                // Node 2 is the one that opens the Optional Features panel, which Panel<Optfeats>
                // then finds.
                app.ClickNode(2);
                Optfeats panel = app.Panel<Optfeats>();
                var grid = app.Control<DataGridView>(panel, "valueGrid");
                // Row 6 is stored under "textBox1" as typed. Row 7 refuses 25.6, so "textBox2"
                // keeps its earlier "9.0".
                grid[0, 6].Value = "1250";
                grid[0, 7].Value = "25.6";
                app.Control<CheckBox>(panel, "checkBox3").Checked = true;
                DataManager store = app.MainForm.dataManager;
                Assert.Equal("1250", store.RetrieveTextBoxContent("textBox1"));
                Assert.Equal("9.0", store.RetrieveTextBoxContent("textBox2"));
                Assert.Equal(1, store.GetCheckBox3Optfeats());
                Assert.Equal(new[] { InputError }, app.Messages);
            }
        }

        [Fact]
        public void RogerBeepKeepsAByteOfTheSecondRateSetAndRefusesOneOver255()
        {
            using (var app = new App("COM7\r9600\rEnglish\r"))
            {
                app.ClickNode(3);
                var grid = app.Control<DataGridView>(app.Panel<RogerBeep>(), "byteGrid");
                // Column 3 of row 2 maps to index 3 of the second audio-rate set. 200 fits in a
                // byte, and the 256 that follows is refused.
                grid[3, 2].Value = "200";
                grid[3, 2].Value = "256";
                Assert.Equal(200, app.MainForm.dataManager.GetRBAudioRateData2()[3]);
                // The first set stays at 0, which shows that row 2 writes only to the second set.
                Assert.Equal(0, app.MainForm.dataManager.GetRBAudioRateData1()[3]);
                Assert.Equal(new[] { InputError }, app.Messages);
            }
        }
    }
}
