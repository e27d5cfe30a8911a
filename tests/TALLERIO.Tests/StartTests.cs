/*
 * A settings string with port COM7 in English is read at start, and the static port and language
 * fields are set from it. The tree then lists its three panels under the root and shows the
 * channel panel.
 */
using System.Linq;
using System.Windows.Forms;
using EvneRia;
using Xunit;

namespace TALLERIO.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReadsTheSettingsAndShowsTheTreeWithTheChannelPanel()
        {
            using (var app = new App("COM7\r9600\rEnglish\r"))
            {
                Assert.Equal("COM7", MainForm.sp1PortName);
                // The "English" line selects language 1.
                Assert.Equal(1, MainForm.LanguageNum);
                TreeNode root = app.Tree.Nodes[0];
                Assert.Equal(new[] { "TALLERIO", "Channel Information", "Optional Features", "Roger Beep" },
                    new[] { root.Text }.Concat(root.Nodes.Cast<TreeNode>().Select(node => node.Text)));
                ChanInfo panel = app.Panel<ChanInfo>();
                Assert.True(panel.Visible);
                Assert.Equal("Channel Information", panel.Text);
            }
        }
    }
}
