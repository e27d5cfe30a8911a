/*
 * Hosts a channel-settings window with a tree on the left and embedded forms on the right;
 * clicking one of the three section nodes opens the matching form in the right panel. On load the
 * tree labels are set from the current language row of the text tables, the "Channel Information"
 * form opens at once, and the splitter is placed according to the language. Open embedded forms
 * are tracked in FormManager under the lowercased English section name, so clicking a section
 * whose form is already open brings that form forward instead of creating another. FileAllCotent
 * is read and rewritten by SubFunc.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TALLERIO;

namespace EvneRia
{
    public partial class ChSetForm : Form
    {
        #region Const
        public static readonly string CpsSetFileName = "TALLERIO_DATA.ini";

        #region 信道数据
        /// <summary>
        /// Four 16-byte buffers, the same size as ChNumMax; they start zeroed, and nothing in this
        /// class fills them.
        /// </summary>
        public static byte[] ChListA = new byte[16];
        public static byte[] ChScanListA = new byte[16];
        public static byte[] ChListB = new byte[16];
        public static byte[] ChScanListB = new byte[16];
        #endregion
        public static readonly int ChNumMax = 16;//INPUT CH NUMBER IS MAX
        public static readonly int ColNumMax = 12;

        public static readonly int ChListAddrA = 0x2240;
        public static readonly int ChListAddrB = 0x2250;
        public static readonly int ChScanListAddrA = 0x2340;
        public static readonly int ChScanListAddrB = 0x2350;



        public static readonly int ChDataBaseAddrSn = 0x01;
        public static readonly int ChNameDataBaseAddr = 0x4600;
        public static readonly int ChNameDataBaseAddrSn = 0x0460;
        public static readonly int[] GETCHSNDATA = {0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80 };

        #endregion
        #region 窗体1信道列表
        /// <summary>
        /// Rows are indexed by MainForm.LanguageNum: row 0 holds Chinese text and row 1 English.
        /// Column 0 is a blank placeholder because the root node takes its label from
        /// MainForm.MechName; columns 1 to 3 label the three section nodes in tree order.
        /// </summary>
        public static readonly string[,] TreeText_ChEn = {
                                                        {" ","信道信息","可选功能","RB音"},
                                                        {" ","Channel Information","Optional Features","Roger Beep"}
                                                    };
        public static readonly string[,] DataError_ChEn = { { "您输入的数据有误,请重新输入" }, { "Input error,please repeat" } };
        /// <summary>
        /// Twelve widths, one for each entry of a ColumnsText_ChEn row, matching ColNumMax.
        /// </summary>
        public static readonly int[] ColumnsWideValue = { 50, 100, 100, 80, 80, 60, 60,60, 60,60,65,60 };
        /// <summary>
        /// The tables below keep the same two-row layout, so one index means the same option in
        /// either language; for example PowerTabel_ChEn[1, 1] is "High" and PowerTabel_ChEn[0, 1]
        /// holds its Chinese counterpart.
        /// </summary>
        public static readonly string[,] ColumnsText_ChEn = { { "信道", "接收频率(MHZ)", "发射频率(MHZ)", "接收哑音", "发射哑音", "发射功率", "带宽", "繁忙锁定",  "扫描", "扰频", "压扩", "跳频" }, { "CH", "RxFreq(MHZ)", "TxFreq(MHZ)", "R DQT", "T DQT", "Power", "BandWide", "BusyLock", "ScanAdd", "Scramble", "Compander", "SpecCode" } };
        public static readonly string[,] ChSignModeTabel_ChEn = { { "模拟", "数字", "混合(模拟)", "混合(数字)" }, { "Analog", "digital", "Max(Analog)", "Max(digital)" } };
        public static readonly string[,] PowerTabel_ChEn = { { "低", "高" }, { "Low", "High" } };
        public static readonly string[,] BandWideTabel_ChEn = { { "宽", "窄" }, { "Wide", "Narrow" } };
        public static readonly string[,] ScanTabel_ChEn = { { "添加", "删除" }, { "Add", "Del" } };
        public static readonly string[,] BusyLockTabel_ChEn = { { "打开", "关闭" }, { "ON", "OFF" } };
        public static readonly string[,] ScramTabel_ChEn = { { "是", "否" }, { "ON", "OFF" } };
        public static readonly string[,] CompTabel_ChEn = { { "是", "否" }, { "ON", "OFF" } };
        public static readonly string[,] TiaoPinTabel_ChEn = { { "打开", "关闭" }, { "ON", "OFF" } };
        #endregion

        /// <summary>
        /// SubFunc maps addresses onto FileAllCotent in groups of 13 (address / 13), and each
        /// record string carries a 26-character text field starting at offset 7.
        /// </summary>
        public static string[] CpsSetCotent;
        public static string[] FileAllCotent;
        public static int ChDgvCurrentRow;
        public static int ChDgvCurrentCol;
        public DataGridViewTextBoxEditingControl ChDgvTxt;

        /// <summary>
        /// ExpandAll must run first, because NextVisibleNode skips the children of a collapsed node
        /// and the chain from the root would otherwise miss the three section nodes. With the root
        /// expanded, one, two and three NextVisibleNode steps reach the first, second and third
        /// child, which take their labels from columns 1, 2 and 3.
        /// </summary>
        public void ContrlInitial()
        {

            treeView1.ExpandAll();

            treeView1.Nodes[0].Text = MainForm.MechName[MainForm.LanguageNum, 0];
            treeView1.Nodes[0].NextVisibleNode.Text = TreeText_ChEn[MainForm.LanguageNum, 1];
            treeView1.Nodes[0].NextVisibleNode.NextVisibleNode.Text = TreeText_ChEn[MainForm.LanguageNum, 2];
            treeView1.Nodes[0].NextVisibleNode.NextVisibleNode.NextVisibleNode.Text = TreeText_ChEn[MainForm.LanguageNum, 3];

        }

        /// <summary>
        /// Does the same labelling as ContrlInitial; calling it after MainForm.LanguageNum changes
        /// relabels the tree in the new language.
        /// </summary>
        public void SetChSetFormAllText()
        {

            treeView1.ExpandAll();

            treeView1.Nodes[0].Text = MainForm.MechName[MainForm.LanguageNum, 0];
            treeView1.Nodes[0].NextVisibleNode.Text = TreeText_ChEn[MainForm.LanguageNum, 1];
            treeView1.Nodes[0].NextVisibleNode.NextVisibleNode.Text = TreeText_ChEn[MainForm.LanguageNum, 2];
            treeView1.Nodes[0].NextVisibleNode.NextVisibleNode.NextVisibleNode.Text = TreeText_ChEn[MainForm.LanguageNum, 3];
        }

        public ChSetForm()
        {
            InitializeComponent();
            // 订阅 Panel1 的 Resize 事件
            splitContainer1.Panel1.Resize += Panel1_Resize;

            // The designer sets a 1000 ms interval, so startupTimerElapsed becomes true about one
            // second after construction.
            timer1.Enabled = true;
        }
        bool startupTimerElapsed;
        /// <summary>
        /// Fires only once, because the same tick that sets the flag also disables the timer.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            startupTimerElapsed = true;
            timer1.Enabled = false;
        }
        private void Panel1_Resize(object sender, EventArgs e)
        {
            // 动态调整 TreeView 的宽度和高度
            if (treeView1 != null && splitContainer1.Panel1 != null)
            {

                // Keeps the tree 8 pixels narrower and shorter than the left panel; a 130-pixel
                // splitter distance, for example, gives a 122-pixel-wide tree.
                treeView1.Width = splitContainer1.Panel1.ClientSize.Width - 8;
                if (!startupTimerElapsed)
                {
                    treeView1.Height = splitContainer1.Panel1.ClientSize.Height - 8;
                }
                else
                {
                    treeView1.Height = splitContainer1.Panel1.ClientSize.Height - 8;
                }

            }
        }


        private void ChSetForm_Load(object sender, EventArgs e)
        {
            // Both labelling calls run before the embedded form opens. The splitter is then set to
            // 130 pixels when LanguageNum is 0 (Chinese labels) and to 178 otherwise.
            ContrlInitial();
            SetChSetFormAllText();
            ReloadPanel2WithChanInfo();

            // 将窗口下移5像素
            this.Location = new Point(this.Location.X, this.Location.Y + 5);

            if (MainForm.LanguageNum == 0)
            {
                SetSplitterDistance(130);
            }
            else
            {
                SetSplitterDistance(178);
            }

        }
        /// <summary>
        /// Closes and disposes every embedded form, empties Panel2, then opens the "Channel
        /// Information" form. The key always comes from the English row, column 1, and is
        /// lowercased to "channel information", the dictionary key for ChanInfo, so the current
        /// language does not affect the lookup.
        /// </summary>
        public void ReloadPanel2WithChanInfo()
        {
            int positonX = 28;
            int positonY = 28;
            FormManager.ClearAllForms();
            // ToList takes a copy first, because closing and disposing a child removes it from
            // Panel2.Controls and would otherwise change the collection during the loop.
            foreach (var control in splitContainer1.Panel2.Controls.Cast<Control>().ToList())
            {
                if (control is Form form)
                {
                    form.Close(); // 关闭当前打开的子窗体
                    form.Dispose(); // 释放资源
                }
            }
            splitContainer1.Panel2.Controls.Clear(); // 清除 Panel2 中的所有控件

            // 可选的窗体类型字典
            var availableForms = new Dictionary<string, Type>
            {
                { "channel information", typeof(TALLERIO.ChanInfo) },
                { "optional features", typeof(TALLERIO.Optfeats) },
                { "roger beep", typeof(TALLERIO.RogerBeep) },
            };
            string key = ChSetForm.TreeText_ChEn[1, 1];
            string fixedKey = key.ToLower();
            if (FormManager.loadedForms.ContainsKey(fixedKey))
            {
                FormManager.loadedForms[fixedKey].BringToFront();
                FormManager.BringToFront(fixedKey);//前置
            }
            else
            {
                // 动态加载并显示选中的窗体
                var mainForm = (MainForm)MdiParent;
                // If this form is not an MDI child, MdiParent is null and the method returns
                // before it creates a form or updates positions.
                if (mainForm == null || mainForm.dataManager == null)
                {
                    return;
                }
                Form newForm;
                //ChanInfo
                if (availableForms[fixedKey] == typeof(TALLERIO.ChanInfo))
                {
                    // ChanInfo is built with the data manager as its constructor argument; here
                    // the other two types use their parameterless constructors, unlike in
                    // TreeView1_MouseUp.
                    newForm = (Form)Activator.CreateInstance(availableForms[fixedKey], mainForm.dataManager);
                }
                else
                {
                    newForm = (Form)Activator.CreateInstance(availableForms[fixedKey]); // 创建窗体实例
                }
                // TopLevel must be false before the form is added to Panel2, since WinForms
                // refuses to add a top-level form as a child control.
                newForm.TopLevel = false;       // 设置为内嵌到父容器的子窗体
                newForm.Dock = DockStyle.None;

                // 计算新窗口的位置
                int panelCount = splitContainer1.Panel2.Controls.Count;
                // 新窗口的位置
                int newLeft = panelCount * positonX;
                // Each new form is offset by 28 pixels for every control already in Panel2; right
                // after the clear that count is 0, so this form lands at (0, 0).
                int newTop = panelCount * positonY;
                newForm.Location = new Point(newLeft, newTop);
                splitContainer1.Panel2.Controls.Add(newForm);
                newForm.BringToFront(); // 将新加载的子窗体置于最前
                newForm.Show(); // 显示窗体
                                // 添加到字典中
                FormManager.AddForm(fixedKey, newForm);
                // 订阅窗体关闭事件
                newForm.FormClosed += (s, args) =>
                {
                    // Unregisters the key when the user closes the form, so the next request for
                    // the same section creates a fresh instance.
                    FormManager.RemoveForm(fixedKey);
                };
            }

            // Runs in both branches and passes the same 28-pixel step used for new forms.
            FormManager.UpdateFormPositions(positonX, positonY);
        }

        /// <summary>
        /// Opens the form for the clicked section, or raises it if it is already open.
        /// TreeView1_MouseDown has already selected the node under the press point, so the action
        /// follows the node under the mouse rather than an earlier selection.
        /// </summary>
        private void TreeView1_MouseUp(object sender, MouseEventArgs e)
        {
            int positonX = 28;
            int positonY = 28;

            if (treeView1.SelectedNode == null)
            {
                return;
            }           
            try
            {
                // 可选的窗体类型字典
                var availableForms = new Dictionary<string, Type>
                {
                    { "channel information", typeof(TALLERIO.ChanInfo) },
                    { "optional features", typeof(TALLERIO.Optfeats) },
                    { "roger beep", typeof(TALLERIO.RogerBeep) },
                };


                // 根据选中的节点动态加载不同的窗体
                string selectedNodeText = treeView1.SelectedNode.Text;

                string key = ""; // 用于存储找到的有效键
                // Matches the node text against columns 1 to 3 of the current language row, then
                // takes the English text from the same column as the key. For example, with
                // LanguageNum 0 a click on "可选功能" matches column 2 and yields "Optional Features",
                // which is lowercased to "optional features". The root node's text comes from
                // MechName and matches none of these columns, so a click on it returns below.
                for (int i = 1; i < 4; i++)
                {
                    if (ChSetForm. TreeText_ChEn[MainForm.LanguageNum, i] == selectedNodeText)
                    {
                        key = ChSetForm.TreeText_ChEn[1, i]; // 找到有效的键
                        break;
                    }
                }

                if (string.IsNullOrEmpty(key))
                {
                    Console.WriteLine("未找到对应的窗体类型: " + selectedNodeText);
                    return; // 处理未找到的情况
                }

                string fixedKey = key.ToLower();
                if (FormManager.loadedForms.ContainsKey(fixedKey))
                {
                    FormManager.loadedForms[fixedKey].BringToFront();
                    FormManager.BringToFront(fixedKey);//前置
                }
                else
                {
                    // 动态加载并显示选中的窗体
                    var mainForm = (MainForm)MdiParent;
                    if (mainForm == null || mainForm.dataManager == null)
                    {
                        return;
                    }
                    // 每次点击节点时，都动态创建窗体实例
                    Form newForm;
                    //ChanInfo
                    if (availableForms[fixedKey] == typeof(TALLERIO.ChanInfo))
                    {
                        newForm = (Form)Activator.CreateInstance(availableForms[fixedKey], mainForm.dataManager);
                    }
                    else if (availableForms[fixedKey] == typeof(TALLERIO.Optfeats))
                    {
                        newForm = (Form)Activator.CreateInstance(availableForms[fixedKey], mainForm.dataManager);
                    }
                    else if (availableForms[fixedKey] == typeof(TALLERIO.RogerBeep))
                    {
                        newForm = (Form)Activator.CreateInstance(availableForms[fixedKey], mainForm.dataManager);
                    }
                    else
                    {
                        newForm = (Form)Activator.CreateInstance(availableForms[fixedKey]); // 创建窗体实例
                    }
                    newForm.TopLevel = false;       // 设置为内嵌到父容器的子窗体
                    newForm.Dock = DockStyle.None;

                    // 计算新窗口的位置
                    int panelCount = splitContainer1.Panel2.Controls.Count;
                    // 新窗口的位置
                    int newLeft = panelCount * positonX;
                    // With two forms already in Panel2, a new one is placed at (56, 56).
                    int newTop = panelCount * positonY;
                    newForm.Location = new Point(newLeft, newTop);


                    splitContainer1.Panel2.Controls.Add(newForm);
                    newForm.BringToFront(); // 将新加载的子窗体置于最前
                    newForm.Show(); // 显示窗体
                                    // 添加到字典中
                    FormManager.AddForm(fixedKey, newForm);
                    // 订阅窗体关闭事件
                    newForm.FormClosed += (s, args) =>
                    {
                        FormManager.RemoveForm(fixedKey);
                    };
                }
                FormManager.UpdateFormPositions(positonX, positonY);
            }
            catch (Exception ex)
            {
                // 构建错误消息字符串
                string errorMessage =  
                     "加载窗口时发生错误：" + ex.Message ;
                // Any failure while creating or showing the form, including a constructor that
                // does not match the given arguments, ends here in a message box in the current
                // language; LanguageNum 0 selects the Chinese text.
                string errorMessage2 =  
                    "An error occurred while loading the window: " + ex.Message ;
                // 根据语言选择错误消息
                string selectedErrorMessage = MainForm.LanguageNum == 0 ? errorMessage : errorMessage2;
                // 根据语言选择标题
                string title = MainForm.LanguageNum == 0 ? "错误" : "Error";

                // 显示消息框
                MessageBox.Show(selectedErrorMessage, title, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        private void TreeView1_MouseDown(object sender, MouseEventArgs e)
        {
            // GetNodeAt returns null over empty space; the selection is then cleared, and MouseUp
            // returns early.
            treeView1.SelectedNode = treeView1.GetNodeAt(e.X, e.Y);
        }

        /// <summary>
        /// Changing SplitterDistance resizes Panel1, which raises Panel1_Resize and refits the
        /// tree.
        /// </summary>
        public void SetSplitterDistance(int distance)
        {
            if (splitContainer1 != null)
            {
                splitContainer1.SplitterDistance = distance;
            }
        }

        public SplitContainer SplitContainer1
        {
            get { return splitContainer1; }
        }


    }
}
