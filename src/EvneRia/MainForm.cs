using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using TALLERIO;

namespace EvneRia
{
    /// <summary>
    /// The main window: an MDI parent holding the channel-setting window, with menus for reading
    /// and writing the radio, the serial port and the language. Port and language are kept in
    /// ChSetForm.CpsSetFileName.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// 0 Chinese, 1 English: the row of every *_ChEn table.
        /// </summary>
        public static int LanguageNum;
        public static readonly string[,] MsgCommon_ChEn = { { "确定" }, { "OK" } };
        public static readonly string[,] MechName = { { "TALLERIO" }, { "TALLERIO" } };
        public static readonly string[,] MenuText_ChEn = { { "端口", "语言" }, { "Port", "Language" } };
        /// <summary>
        /// The language menu's items, by LanguageNum; the settings file keeps the same words.
        /// </summary>
        public static readonly string[] LanguageNames = { "中文", "English" };
        public static string sp1PortName;
        /// <summary>
        /// 1 while the communication window is open; spComForm sets it to 0 when it closes.
        /// </summary>
        public static int SpFormTop;
        public DataManager dataManager = new DataManager();
        private ChSetForm chSetForm;
        private readonly ToolStripMenuItem comMenu = new ToolStripMenuItem();
        private readonly ToolStripMenuItem readMenu = new ToolStripMenuItem();
        private readonly ToolStripMenuItem writeMenu = new ToolStripMenuItem();
        private readonly ToolStripMenuItem portMenu = new ToolStripMenuItem();
        private readonly ToolStripMenuItem languageMenu = new ToolStripMenuItem();

        public MainForm()
        {
            IsMdiContainer = true;
            Text = "TALLERIO";
            readMenu.Click += (s, e) => OpenComWindow(1);
            writeMenu.Click += (s, e) => OpenComWindow(0);
            comMenu.DropDownItems.AddRange(new ToolStripItem[] { readMenu, writeMenu });
            portMenu.DropDownOpening += (s, e) => ListPorts();
            portMenu.Click += PortMenu_Click;
            for (int i = 0; i < LanguageNames.Length; i++)
            {
                int language = i;
                languageMenu.DropDownItems.Add(LanguageNames[i], null, (s, e) => SetLanguage(language));
            }
            MainMenuStrip = new MenuStrip();
            MainMenuStrip.Items.AddRange(new ToolStripItem[] { comMenu, portMenu, languageMenu });
            Controls.Add(MainMenuStrip);
            Load += MainForm_Load;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            SubFunc.CheckIniSetExistOrAdd(ChSetForm.CpsSetFileName);
            ChSetForm.CpsSetCotent = SubFunc.ReadFileDataOut(ChSetForm.CpsSetFileName).Split('\r');
            sp1PortName = ChSetForm.CpsSetCotent[0];
            LanguageNum = ChSetForm.CpsSetCotent[2] == "English" ? 1 : 0;
            SetMainFormText();
            ListPorts();
            chSetForm = new ChSetForm { MdiParent = this };
            chSetForm.Show();
            // The channel-setting window scales with the system font: the main window fits it.
            ClientSize = new Size(chSetForm.Right + 4, MainMenuStrip.Height + chSetForm.Bottom + 4);
        }

        private void SetMainFormText()
        {
            comMenu.Text = spComForm.CpsFormText_ChEn[LanguageNum, 0];
            readMenu.Text = spComForm.CpsReadText_ChEn[LanguageNum, 0];
            writeMenu.Text = spComForm.CpsWrite_ChEn[LanguageNum, 0];
            portMenu.Text = MenuText_ChEn[LanguageNum, 0];
            languageMenu.Text = MenuText_ChEn[LanguageNum, 1];
            for (int i = 0; i < LanguageNames.Length; i++)
            {
                ((ToolStripMenuItem)languageMenu.DropDownItems[i]).Checked = i == LanguageNum;
            }
        }

        /// <summary>
        /// Shows what a read brought into the data store.
        /// </summary>
        public void CkRefreshData(bool refresh)
        {
            if (refresh)
            {
                chSetForm.ReloadPanel2WithChanInfo();
            }
        }

        /// <summary>
        /// read is 1 for Read and 0 for Write; only one communication window opens at a time.
        /// </summary>
        private void OpenComWindow(int read)
        {
            if (SpFormTop == 1)
            {
                return;
            }
            spComForm.CpsRead = read;
            SpFormTop = 1;
            new spComForm(dataManager, this).Show(this);
        }

        /// <summary>
        /// Lists the serial ports, the current one checked. Returns false when there is none.
        /// </summary>
        private bool ListPorts()
        {
            portMenu.DropDownItems.Clear();
            foreach (string name in SerialPort.GetPortNames())
            {
                var item = new ToolStripMenuItem(name, null, (s, e) => ChoosePort(name)) { Checked = name == sp1PortName };
                portMenu.DropDownItems.Add(item);
            }
            return portMenu.DropDownItems.Count > 0;
        }

        private void PortMenu_Click(object sender, EventArgs e)
        {
            if (portMenu.DropDownItems.Count == 0 && !ListPorts())
            {
                ShowMessage(spComForm.CpsNoSp_ChEn[LanguageNum, 0]);
            }
        }

        private void ChoosePort(string name)
        {
            sp1PortName = name;
            ListPorts();
            SaveSettings();
        }

        private void SetLanguage(int language)
        {
            LanguageNum = language;
            SetMainFormText();
            chSetForm.SetChSetFormAllText();
            chSetForm.ReloadPanel2WithChanInfo();
            SaveSettings();
        }

        /// <summary>
        /// Writes the three lines: port, baud text as read, language.
        /// </summary>
        private void SaveSettings()
        {
            ChSetForm.CpsSetCotent[0] = sp1PortName;
            ChSetForm.CpsSetCotent[2] = LanguageNames[LanguageNum];
            SubFunc.WriteFileDataIn(ChSetForm.CpsSetFileName, new[] { ChSetForm.CpsSetCotent[0], ChSetForm.CpsSetCotent[1], ChSetForm.CpsSetCotent[2] });
        }

        /// <summary>
        /// Shows text in the program's own modal message box.
        /// </summary>
        public static void ShowMessage(string text)
        {
            MessageBoxForm.MsgString1 = text;
            new MessageBoxForm().ShowDialog();
        }
    }
}
