/*
 * Runs the program's Read and Write against the python radio script through the real menus and
 * communication window. It then compares the radio's image file, or the store, with expected bytes
 * and values. StartOn builds the App with the script's link as the port. Run presses a menu item
 * and its button and waits for the first message box. Block cuts one 16-byte block out of an
 * image. The data tests run under both the machine culture and de-DE, so the store's dot-written
 * decimals are also exercised under a comma culture.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvneRia;
using Xunit;

namespace TALLERIO.Tests
{
    /// <summary>
    /// Read and Write through the communication window as the main window opens it, against the
    /// radio stand-in. A block's 16 data bytes stand at block * 16 in the image. Both run under the
    /// machine's culture and under one that writes decimals with a comma.
    /// </summary>
    public class CommunicationTests
    {
        /// <summary>
        /// culture, where given, is the culture that the program then runs under.
        /// </summary>
        private static App StartOn(string port, string culture = null)
        {
            // The settings text holds the port, 9600 and English, each ended by a carriage return.
            var app = new App(port + "\r9600\rEnglish\r");
            if (culture != null)
            {
                // Set after the App is built, so the main window starts under the machine culture
                // and the transfer runs under this one.
                CultureInfo.CurrentCulture = new CultureInfo(culture);
            }
            return app;
        }

        /// <summary>
        /// Chooses Read (0) or Write (1) in the communication menu and presses its button.
        /// </summary>
        private static void Run(App app, int item)
        {
            app.Menu(0).DropDownItems[item].PerformClick();
            // Single throws if the menu item opened no communication window, or more than one.
            spComForm window = Application.OpenForms.OfType<spComForm>().Single();
            (item == 0 ? window.btnCpsRead : window.btnCpsWrite).PerformClick();
            // Waits up to 180 seconds for the first message box, which reports the outcome.
            App.Pump(() => app.Messages.Count > 0, 180);
        }

        private static byte[] Block(byte[] image, int block)
        {
            // Block b covers image bytes 16b to 16b+15. For channel data, channel n is block n-1,
            // so channel 2 is block 1.
            return image.Skip(block * 16).Take(16).ToArray();
        }

        [Theory, InlineData(null), InlineData("de-DE")]
        public void WritePutsTheStoreIntoTheRadiosMemory(string culture)
        {
            using (var radio = new Radio())
            using (var app = StartOn(radio.Link, culture))
            {
                DataManager store = app.MainForm.dataManager;
                // List index 1 is channel 2.
                store.GetAllChannelInfos()[1].Frequency = "27.18500";
                // One buffer serves all five setters. Each setter copies it, so changing values[1]
                // between calls leaves the arrays already stored as they were set.
                byte[] values = new byte[960];
                values[1] = 5;
                store.UpdateComboBox5Values(values);
                values[1] = 2;
                store.UpdateComboBox6Values(values);
                values[1] = 1;
                store.UpdateComboBox7Values(values);
                store.UpdateComboBox8Values(values);
                values[1] = 7;
                store.UpdateComboBox9Values(values);
                // Group switch index 8, which is the ninth group.
                store.SetComboBox3Value(8, 1);
                store.SetCheckBox1Optfeats(1);
                store.SetComboBox1Valueop(3);
                store.SetTextBoxContent("textBox3", "13.8");
                store.SetTextBoxContent("textBox1", "1250");
                store.SetRBAudioRateData1(Enumerable.Range(1, 16).Select(i => (byte)i).ToArray());

                Run(app, 1);

                // Messages must hold exactly one text, so any extra box, such as an error, fails
                // the test.
                Assert.Equal(new[] { "Write Succeeded" }, app.Messages);
                byte[] image = File.ReadAllBytes(radio.Image);
                // Channel 2: BCD frequency, tone 5 less 1, flags tone 0x10, reverse 2 0x08,
                // encryption 0x80 and busy lock 0x01, roger 7.
                Assert.Equal(new byte[] { 0x50, 0x18, 0x27, 0, 0, 4, 0xFF, 0, 0xFF, 0xFF, 0xFF, 0x99, 7, 0xFF, 0xFF, 0xFF }, Block(image, 1));
                Assert.Equal(new byte[] { 0x00, 0x50, 0x25 }, Block(image, 960).Take(3));
                Assert.Equal(0x01, Block(image, 976)[3]);
                byte[] options = Block(image, 1008);
                Assert.Equal(new byte[] { 0x89, 3, 138 }, new[] { options[0], options[3], options[8] });
                Assert.Equal(new byte[] { 0xE2, 0x04 }, Block(image, 1009).Skip(4).Take(2));
                // Rate set 1 is expected byte for byte in block 992.
                Assert.Equal(Enumerable.Range(1, 16).Select(i => (byte)i), Block(image, 992));
            }
        }

        [Theory, InlineData(null), InlineData("de-DE")]
        public void ReadBringsTheRadiosMemoryIntoTheStoreAndTheChannelPanel(string culture)
        {
            // 0x4000 bytes of 0xFF, with only the blocks written below given other data.
            byte[] image = Enumerable.Repeat((byte)0xFF, 0x4000).ToArray();
            // Writes data starting at the given byte offset within the given block.
            void Put(int block, int offset, params int[] data)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    image[block * 16 + offset + i] = (byte)data[i];
                }
            }
            // Channel 3 at 28.5 MHz, tone 5 + 1, flags encryption, tone, reverse 1 and busy lock, roger 9.
            Put(2, 0, 0x00, 0x50, 0x28, 0xFF, 0xFF, 5);
            Put(2, 11, 0x95, 9);
            Put(976, 4, 0x80);
            Put(1008, 0, 0x41, 0x1A, 0x05, 12, 0, 0, 0, 0xFF, 120);
            Put(1009, 4, 0x10, 0x27);
            Put(992, 0, Enumerable.Range(1, 16).ToArray());
            // Rate set 2 is expected as the last two bytes of block 993 followed by the first 14
            // of block 994, which is 101 to 116.
            Put(993, 14, 101, 102);
            Put(994, 0, Enumerable.Range(103, 14).ToArray());
            using (var radio = new Radio(image))
            using (var app = StartOn(radio.Link, culture))
            {
                Run(app, 0);

                Assert.Equal(new[] { "Read Succeeded" }, app.Messages);
                DataManager store = app.MainForm.dataManager;
                Assert.Equal("28.50000", store.GetAllChannelInfos()[2].Frequency);
                Assert.Equal(new byte[] { 6, 1, 1, 1, 9 }, new[] { store.GetComboBox5Value(2), store.GetComboBox6Value(2),
                    store.GetComboBox7Value(2), store.GetComboBox8Value(2), store.GetComboBox9Value(2) });
                Assert.Equal(1, store.GetComboBox3Value(23));
                Assert.Equal(new[] { 1, 0, 1, 0 }, new[] { store.GetCheckBox1Optfeats(), store.GetCheckBox2Optfeats(),
                    store.GetCheckBox3Optfeats(), store.GetCheckBox4Optfeats() });
                Assert.Equal(12, store.GetComboBox1Valueop());
                // "12.0" in the F1 form, with a dot, under either culture.
                Assert.Equal("12.0", store.RetrieveTextBoxContent("textBox3"));
                Assert.Equal("10000", store.RetrieveTextBoxContent("textBox1"));
                Assert.Equal(Enumerable.Range(1, 16).Select(i => (byte)i), store.GetRBAudioRateData1());
                Assert.Equal(Enumerable.Range(101, 16).Select(i => (byte)i), store.GetRBAudioRateData2());
                // Read must also refresh the open channel panel: the cell at column 0, row 2 is
                // channel 3's frequency.
                var grid = app.Control<DataGridView>(app.Panel<ChanInfo>(), "channelGrid");
                Assert.Equal("28.50000", grid[0, 2].Value);
            }
        }

        [Fact]
        public void APortThatCannotBeOpenedIsReported()
        {
            // No Radio is started, and the path names no device.
            using (var app = StartOn("/nonexistent/port"))
            {
                Run(app, 0);
                Assert.Equal(new[] { "Serial port not available" }, app.Messages);
            }
        }

        [Fact]
        public void ARadioThatNeverAnswersEndsInTheTimeOut()
        {
            // The script is started with --silent, and the test expects the program's time-out
            // message. Run's 180-second wait covers the time-out.
            using (var radio = new Radio(silent: true))
            using (var app = StartOn(radio.Link))
            {
                Run(app, 0);
                Assert.Equal(new[] { "Communication time out,Please check " }, app.Messages);
            }
        }
    }
}
