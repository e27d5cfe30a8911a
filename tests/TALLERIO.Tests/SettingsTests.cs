/*
 * Settings are a three-line string joined by "\r", holding port, baud rate and language. The tests
 * change them through the main menu, then check the file text and the static MainForm fields.
 * App.Start() is called to begin again and prove that the written file is read back.
 */
using System.Linq;
using System.Windows.Forms;
using EvneRia;
using Xunit;

namespace TALLERIO.Tests
{
    /// <summary>
    /// Port and language chosen in the main window, kept in TALLERIO_DATA.ini and read back at the
    /// next start.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void AMissingSettingsFileIsCreatedWithTheDefaults()
        {
            // Without a settings file the defaults are written: COM5, 9600 and English.
            using (var app = new App(null))
            {
                Assert.Equal("COM5\r9600\rEnglish\r", app.Settings);
                Assert.Equal("COM5", MainForm.sp1PortName);
                // LanguageNum 1 stands for English. The Chinese test reads 0 after restarting.
                Assert.Equal(1, MainForm.LanguageNum);
            }
        }

        [Fact]
        public void ChineseRelabelsTheWindowsAndIsReadBackAtTheNextStart()
        {
            using (var app = new App("COM7\r9600\rEnglish\r"))
            {
                // The first language item switches to Chinese and relabels the menu, the tree and
                // the open panel at once.
                app.Menu(2).DropDownItems[0].PerformClick();

                Assert.Equal(new[] { "通讯", "端口", "语言" }, app.MainForm.MainMenuStrip.Items.Cast<ToolStripItem>().Select(item => item.Text));
                Assert.Equal(new[] { "信道信息", "可选功能", "RB音" }, app.Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(node => node.Text));
                Assert.Equal("信道信息", app.Panel<ChanInfo>().Text);
                // Only the language line changes, and the port and baud lines stay as they were
                // read.
                Assert.Equal("COM7\r9600\r中文\r", app.Settings);

                app.Start();
                Assert.Equal(0, MainForm.LanguageNum);
                Assert.Equal("信道信息", app.Tree.Nodes[0].Nodes[0].Text);
            }
        }

        [Fact]
        public void AChosenPortIsSavedReadBackAndTheFileKeepsThreeLines()
        {
            using (var app = new App("COM7\r9600\rEnglish\r"))
            {
                ToolStripItem port = app.Menu(1).DropDownItems[0];
                port.PerformClick();
                // Switching to Chinese and then back to English rewrites the file twice. The check
                // on the next line shows it still has exactly three lines.
                app.Menu(2).DropDownItems[0].PerformClick();
                app.Menu(2).DropDownItems[1].PerformClick();

                Assert.Equal(port.Text + "\r9600\rEnglish\r", app.Settings);
                app.Start();
                Assert.Equal(port.Text, MainForm.sp1PortName);
                // After the restart the chosen port's menu item is checked again from the file.
                Assert.True(((ToolStripMenuItem)app.Menu(1).DropDownItems[0]).Checked);
            }
        }
    }
}
