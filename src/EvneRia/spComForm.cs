/*
 * Runs a radio programming session over a serial port from a small dialog. Read fetches blocks 0
 * to 1013, 16 bytes each, and passes them to DataManager. Write builds one 22-byte frame from
 * DataManager for each block from 0 to 1014 and sends it. Both modes open with a handshake, which
 * a 20 ms timer resends until the radio answers. From then on, ProcessReceivedData moves the
 * CpsStep state machine forward as each reply arrives, and every accepted reply sends the next
 * request or frame; the timer's countdown ends the session with a timeout message, or with a
 * success message once CpsStep is 4. Blocks below 960 hold one channel each, and higher blocks
 * hold group masks, tone tables, options and an offset; where a block is decoded on read, the
 * decoder uses the same byte positions as its encoder. Session state and the frame buffers are
 * static, so they keep their values after the form instance is gone.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TALLERIO;

namespace EvneRia
{
    /// <summary>
    /// One instance drives one dialog. Most state is static, so CpsRead, the flag arrays, the group
    /// arrays and the frame buffers keep their values across instances and between sessions; the
    /// value CpsRead has when the form loads decides which of Read or Write CpsSetText shows.
    /// </summary>
    public class spComForm : Form
    {
        /// <summary>
        /// Every value written comes from this object and every decoded value goes back to it. All
        /// of those calls run on the UI thread, because both paths pass through Sp1_DataReceived.
        /// </summary>
        private DataManager dataManager;
        private MainForm mainForm;

        /// <summary>
        /// Only FistCatch is used: its name is stored as text in MsgBoxType when a session starts,
        /// and HandleTimeout later replaces that text with its own reason.
        /// </summary>
        public enum SpStts
        {
            FistCatch,
            AfterCatch,
            SpSuccess
        }

        /// <summary>
        /// Each of these text tables is indexed [MainForm.LanguageNum, 0]: row 0 holds the Chinese
        /// text and row 1 the English. A LanguageNum outside 0..1 throws IndexOutOfRangeException.
        /// </summary>
        public static readonly string[,] CpsFormText_ChEn = { { "通讯" }, { "Communication" } };
        public static readonly string[,] CpsReadText_ChEn = { { "读频" }, { "Read" } };
        public static readonly string[,] CpsReadOkText_ChEn = { { "读频成功" }, { "Read Succeeded" } };
        public static readonly string[,] CpsWrite_ChEn = { { "写频" }, { "Write" } };
        public static readonly string[,] CpsWriteOk_ChEn = { { "写频成功" }, { "Write Succeeded" } };
        public static readonly string[,] CpsCancel_ChEn = { { "退出" }, { "Exit" } };
        public static readonly string[,] CpsTimeOut_ChEn = { { "通讯超时，请检查" }, { "Communication time out,Please check " } };
        public static readonly string[,] CpsNoSp_ChEn = { { "未检测到串口" }, { "Serial port is no detect" } };
        public static readonly string[,] CpsSpDisable_ChEn = { { "当前串口不可用" }, { "Serial port not available" } };
        public static readonly string[,] CpsPassError_ChEn = { { "密码错误" }, { "Password error" } };
        public static readonly string[,] CpsReadWritePass_ChEn = { { "读写频密码" }, { "R/W Password" } };
        public static readonly string[,] CpsChangePass_ChEn = { { "修改密码" }, { "Change Password" } };

        //各频道
        public static string[] eu40ChannelFrequency = new string[40];
        public static string[] uk40ChannelFrequency = new string[40];
        public static string[] pl40ChannelFrequency = new string[40];
        public static string[] de140ChannelFrequency = new string[40];
        public static string[] de240ChannelFrequency = new string[40];
        public static string[] in27ChannelFrequency = new string[40];
        public static string[] us40ChannelFrequency = new string[40];
        public static string[] nz40ChannelFrequency = new string[40];

        /// <summary>
        /// Sixteen arrays of 40 frequency texts, one per channel group, channels 1..320 for the 10M
        /// groups A..H and 321..640 for the HF groups. Reading fills them from channel blocks.
        /// Writing refills them from the channel list so it can build the presence masks, and the
        /// HF part of the write reuses the 10M arrays as scratch.
        /// </summary>
        public static string[] a10m40ChannelFrequency = new string[40];
        public static string[] b10m40ChannelFrequency = new string[40];
        public static string[] c10m40ChannelFrequency = new string[40];
        public static string[] d10m40ChannelFrequency = new string[40];
        public static string[] e10m40ChannelFrequency = new string[40];
        public static string[] f10m40ChannelFrequency = new string[40];
        public static string[] g10m40ChannelFrequency = new string[40];
        public static string[] h10m40ChannelFrequency = new string[40];
        public static string[] ahf40ChannelFrequency = new string[40];
        public static string[] bhf40ChannelFrequency = new string[40];
        public static string[] chf40ChannelFrequency = new string[40];
        public static string[] dhf40ChannelFrequency = new string[40];
        public static string[] ehf40ChannelFrequency = new string[40];
        public static string[] fhf40ChannelFrequency = new string[40];
        public static string[] ghf40ChannelFrequency = new string[40];
        public static string[] hhf40ChannelFrequency = new string[40];

        //SoftDataToCPS//
        //亚音
        public static byte[] tsqData = new byte[960];
        //反向
        public static byte[] repData = new byte[960];
        //公开/加密
        public static byte[] publicData = new byte[960];
        //禁带
        public static byte[] busyData = new byte[960];
        //ROILG
        public static byte[] rogerData = new byte[960];

        //Aoudio-audio
        public static byte[] rbAudioRateData1 = new byte[16];
        //Aoudio-time
        public static byte[] rbsoundtimedata1 = new byte[14];
        // 文本存储，用于储存数据
        public static char[] textBoxStorage = new char[4];

        //串口变量//
        public static int CpsRetGetBack, CpsMode, CpsRead;
        //当前频道
        public static int channelNumber = 0;
        /// <summary>
        /// Session state: 0 waits for the handshake reply, 1 for the identity reply, 2 moves
        /// blocks, 3 waits for the last write acknowledgement, and 4 is the closing countdown.
        /// WndProc blocks the close box while it is not 0.
        /// </summary>
        public static int CpsStep;
        /// <summary>
        /// LastSendNum is the byte count of the latest send. FistCatchNum counts handshake sends:
        /// it is 1 after the button's first send, and the timer gives up once it reaches 5.
        /// </summary>
        public static int LastSendNum, FistCatchNum;
        /// <summary>
        /// Timer ticks left before the session ends. An accepted reply sets it to 30, about 600 ms
        /// at the 20 ms interval, and the closing step sets it to 5.
        /// </summary>
        public static int SpTimeOutCnt;
        public static string strChangeWord, strPassWord;
        public static int RomAddress;
        /// <summary>
        /// Write frame: [0] is 0x57, [1..2] the block address big-endian, [3] 0x10, [4..19] sixteen
        /// data bytes, [20] the checksum and [21] 0x06. It is static because the static encoder
        /// helpers fill it in place before ChannelParameterWriteDataPreparation sends it.
        /// </summary>
        public static byte[] channelDataWrite = new byte[22]; 
        /// <summary>
        /// Scratch space for FrequencyDataConversion: it first holds six decimal digits, then three
        /// packed-BCD bytes in [0..2].
        /// </summary>
        public static byte[] channelDataPublicWrite = new byte[22]; 
        /// <summary>
        /// Number of valid bytes at the start of receivedDataBuffer. New input is appended at this
        /// position, and ClearReceivedDataBuffer sets it back to 0.
        /// </summary>
        private int bufferOffset;
        //定义接收24组跳频组有效开关
        public static byte[] GroupValidSwitch = new byte[24];
        //定义扩展功能参数信息
        private static byte optionalFunctionOtherData = 0;
        /// <summary>
        /// These option values are read from DataManager while write block 1008 is built, and
        /// transmitOffsetData at block 1009. The parameterless OptionalFunctionData1Processing and
        /// OptionalFunctionData2Processing then copy them into the frame, so the capture must come
        /// before those calls.
        /// </summary>
        private static byte timeoutTimerData = 0;
        private static byte busyCommonData = 0;
        private static byte rogerCommonData = 0;
        private static byte batteryVoltageProtectionMaxData = 0;
        private static byte batteryVoltageProtectionMinData = 0;
        private static byte swrMaxData = 0;
        private static int transmitOffsetData = 0;

        /// <summary>
        /// The port used by every session. CpsSpInitial closes it, configures it at 9600 baud with
        /// 8 data bits, no parity and 1 stop bit, and reopens it for each Read or Write.
        /// </summary>
        private SerialPort sp1 = new SerialPort();
        /// <summary>
        /// True only when the Mono runtime type can be found. SerialTimer1_Tick uses it to poll the
        /// port itself.
        /// </summary>
        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// Holds bytes across DataReceived calls until a whole reply is present. It doubles when
        /// too small and never shrinks. A matched reply clears all of it, including any bytes after
        /// the match.
        /// </summary>
        private byte[] receivedDataBuffer = new byte[128];
        //定义100%进度值
        public static int Value100Percent,Value100PercentTemp;
        //定义提示窗口类型
        public static string MsgBoxType;

        /// <summary>
        /// Unlike the text tables above, this one is indexed [message, MainForm.LanguageNum]: rows
        /// are messages, and columns are Chinese then English.
        /// </summary>
        public string[,] ErrorMessages_ChEn =
        {
                { "处理数据时出错：", "Error processing data: " },
                { "发送数据时出错：", "Error sending data: " },
                { "初始化串口失败：", "Failed to initialize serial port: " }
        };
        /// <summary>
        /// Hooks FormClosing and sizes the form from the Cancel button. With the designer sizes the
        /// height is 80 + 23 × 3 + 23 / 4 = 80 + 69 + 5 = 154 pixels. The progress bar starts at
        /// width 0 and only UpdateProgress widens it.
        /// </summary>
        public spComForm(DataManager dataManager, MainForm mainForm)
        {
            this.dataManager = dataManager;
            this.mainForm = mainForm;

            InitializeComponent();

            // 初始时设置pictureBox1的Width为0
            pictureBox1.Width = 0; 

            this.FormClosing += spComForm_FormClosing;

            this.Height = btnCpsCancel.Location.Y+btnCpsCancel.Height*3+btnCpsCancel.Height/4;
            // 设置初始位置和大小
            SetPictureBox1PositionAndSize();
        }

        /// <summary>
        /// WM_SYSCOMMAND carrying SC_CLOSE is the message sent by the title-bar close button and by
        /// Alt+F4.
        /// </summary>
        const int WM_SYSCOMMAND = 0x0112;
        const int SC_CLOSE = 0xF060;
        /// <summary>
        /// Drops the system close command while CpsStep is not 0, so the window can't be closed
        /// from the title bar once the radio has answered the handshake. During step 0, and for
        /// every other message, the base form handles it as usual.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_SYSCOMMAND && (int)m.WParam == SC_CLOSE)
            {
                if(CpsStep==0)
                {
                    base.WndProc(ref m);
                }
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Insets the bar 2 px inside the panel's 3D border. With the 26-px panel the bar is 22 px
        /// high. UpdateProgress uses the same width - 4.
        /// </summary>
        private void SetPictureBox1PositionAndSize()
        {
            if (pictureBox1 != null && flowLayoutPanel1 != null)
            {
                // 将pictureBox1的Left设置为与flowLayoutPanel1的Left相同
                pictureBox1.Left = flowLayoutPanel1.Left + 2;
                // 将pictureBox1的Top设置为与flowLayoutPanel1的Top相同
                pictureBox1.Top = flowLayoutPanel1.Top + 2 ;
                pictureBox1.Height = flowLayoutPanel1.Height-4;
            }
        }

        //界面上的所有文本初始化
        public void CpsSetText()
        {
            this.Text = CpsFormText_ChEn[MainForm.LanguageNum, 0];
            // CpsRead 1 shows only Read and any other value shows only Write. The two buttons sit
            // at almost the same spot in the designer, and this keeps exactly one of them visible
            // and enabled.
            if (CpsRead == 1)
            {
                this.btnCpsRead.Visible = true;
                this.btnCpsWrite.Visible = false;
                this.btnCpsRead.Enabled = true;
                this.btnCpsWrite.Enabled = false;
                this.btnCpsCancel.Enabled = true;
            }
            else
            {
                this.btnCpsRead.Visible = false;
                this.btnCpsWrite.Visible = true;
                this.btnCpsRead.Enabled = false;
                this.btnCpsWrite.Enabled = true;
                this.btnCpsCancel.Enabled = true;
            }
            this.btnCpsCancel.Text = CpsCancel_ChEn[MainForm.LanguageNum, 0];
            this.btnCpsRead.Text = CpsReadText_ChEn[MainForm.LanguageNum, 0];
            this.btnCpsWrite.Text = CpsWrite_ChEn[MainForm.LanguageNum, 0];

            this.label1.Text = "0%"; // 初始化为0%
            // Here LanguageNum 0 means Chinese and any other value means English.
            this.label2.Text = MainForm.LanguageNum == 0 ? "完成进度:" : "Completion percentage:";

            // 确保label2在label1的左侧
            MoveLabel2ToLeftOfLabel1();
            // Both labels are AutoSize, so their widths follow the texts just set, and centring
            // has to run after them. MoveLabelsToCenter also replaces the position
            // MoveLabel2ToLeftOfLabel1 just gave label2.
            MoveLabelsToCenter();
        }

        /// <summary>
        /// Places label2 10 px left of label1 on the same row, without moving label1.
        /// </summary>
        private void MoveLabel2ToLeftOfLabel1()
        {
            if (label1 != null && label2 != null)
            {
                int label2Left = label1.Left - label2.Width-10;
                int label2Top = label1.Top;

                label2.Location = new Point(label2Left, label2Top);
            }
        }

        /// <summary>
        /// Centres the pair across the client width: label2, a 10 px gap, then label1. With the
        /// designer widths 59 and 38 and a 500 px client, the total is 107 and centerX = 250 − 53 =
        /// 197, so label2 goes to x 197 and label1 to x 266.
        /// </summary>
        private void MoveLabelsToCenter()
        {
            if (label1 != null && label2 != null)
            {
                // 计算两个Label的总宽度
                int totalWidth = label1.Width + label2.Width + 10;

                // 计算panel的中间位置
                int centerX = this.ClientSize.Width / 2 - totalWidth / 2;

                // 按照label2左侧、label1右侧来排列
                int label2Left = centerX;
                int label1Left = label2Left + label2.Width + 10;

                // 设置Labels位置
                int labelTop = label1.Top; // 两个Label保持水平对齐

                label2.Location = new Point(label2Left, labelTop);
                label1.Location = new Point(label1Left, labelTop);
            }
        }

        /// <summary>
        /// Prepares a session. It resets channelNumber and redraws the bar at 0, then opens the
        /// port with the DataReceived handler attached. It returns 1 on success. On any failure it
        /// shows the "not available" text and returns 0, and the button handlers then start
        /// nothing.
        /// </summary>
        private int CpsSpInitial()
        {
            try
            {
                channelNumber = 0;
                UpdateProgress();
                // SerialPort does not accept a new PortName while open, so the port is closed
                // before being reconfigured.
                sp1.Close();
                sp1.BaudRate = 9600;
                sp1.PortName = MainForm.sp1PortName;
                sp1.DataBits = 8;
                sp1.Parity = System.IO.Ports.Parity.None;
                sp1.StopBits = System.IO.Ports.StopBits.One;
                // This static switch turns off the cross-thread check for every control in the
                // process, not just this form.
                Control.CheckForIllegalCrossThreadCalls = false;
                // Removing the handler before adding it keeps exactly one subscription no matter
                // how many sessions are started. Removing a handler that is not attached has no
                // effect.
                sp1.DataReceived -= new SerialDataReceivedEventHandler(Sp1_DataReceived);
                sp1.DataReceived += new SerialDataReceivedEventHandler(Sp1_DataReceived);
                sp1.Open();
                return 1;
            }
            catch
            {
                MessageBoxForm.MsgString1 = CpsSpDisable_ChEn[MainForm.LanguageNum, 0];
                ShowMessageBox("TALLERIO", MessageBoxForm.MsgString1);
                return 0;
            }
        }

        /// <summary>
        /// Writes two uppercase hex digits per byte with no separator. For example, {0x52, 0x01,
        /// 0x40, 0x10} gives "52014010", the form that SerialSendDatas turns back into bytes.
        /// </summary>
        private string ByteArrayToHexString(byte[] bytes)
        {
            StringBuilder hex = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                hex.AppendFormat("{0:X2}", b);
            return hex.ToString();
        }

        /// <summary>
        /// Sends the 4-byte read request for one block: 0x52, address high byte, address low byte,
        /// 0x10, where the address is block × 16. Block 20 gives 320 = 0x0140, so the bytes sent
        /// are 52 01 40 10. Block numbers of 1014 and above send nothing.
        /// </summary>
        private void SendAddressData(int channelCount)
        {
            if (channelCount >= 1014)
                return;

            int address = channelCount * 16;
            byte[] addressData = new byte[] { 0x52, (byte)(address >> 8), (byte)address, 0x10 };
            SerialSendDatas(ByteArrayToHexString(addressData));
        }
        /// <summary>
        /// Computes both the percentage and the bar width from channelNumber out of 1014 blocks.
        /// Multiplying before dividing keeps the precision. For example, channelNumber 507 shows
        /// 50%, and with the 476 px panel the bar is 507 × 472 / 1014 = 236 px wide. The two clamps
        /// cap the results at 100% and at the inner panel width.
        /// </summary>
        private void UpdateProgress()
        {
            // 计算进度百分比
            Value100PercentTemp = channelNumber * 100 / 1014;
            if (Value100PercentTemp > 100)
            {
                Value100PercentTemp = 100;
            }
            label1.Text = Value100PercentTemp.ToString() + "%";

            // 控制进度条显示程度
            pictureBox1.Width = channelNumber * (flowLayoutPanel1.Width - 4) / 1014;
            if (pictureBox1.Width > flowLayoutPanel1.Width - 4)
            {
                pictureBox1.Width = (flowLayoutPanel1.Width - 4);
            }
            pictureBox1.Refresh();
        }

        /// <summary>
        /// Also stops the timer, so nothing counts down or resends after the port is closed.
        /// </summary>
        private void CloseSerialPort()
        {
            if (sp1.IsOpen)
            {
                sp1.Close();
            }
            serialTimer1.Enabled = false;
        }

        /// <summary>
        /// Zeroes the whole buffer and sets the append position back to 0.
        /// </summary>
        private void ClearReceivedDataBuffer()
        {
            Array.Clear(receivedDataBuffer, 0, receivedDataBuffer.Length);
            bufferOffset = 0;
        }

        /// <summary>
        /// Looks in the collected bytes for the reply the current CpsStep expects, moving forward
        /// one byte at a time past anything that doesn't match. On a match it clears the buffer and
        /// sends the next request or frame. A reply that is not yet complete stays in the buffer
        /// for the next call. Step 4, and step 3 while reading, have no branch here, so in the
        /// closing step input is only collected while the timer runs out.
        /// </summary>
        private void ProcessReceivedData()
        {
            int offset = 0;

            if (CpsStep == 0)
            {
                // 连接模式处理
                while ((bufferOffset - offset) >= 3)
                {
                    // The handshake reply is 0x51 0x58 0x06. The answer is the single byte 0x02,
                    // and the session moves to step 1.
                    if (receivedDataBuffer[offset] == 0x51 && receivedDataBuffer[offset + 1] == 0x58 && receivedDataBuffer[offset + 2] == 0x06)
                    {
                        ClearReceivedDataBuffer();
                        // Moving to step 1 does not refill SpTimeOutCnt, so the identity reply has
                        // to arrive before the count left over from the handshake phase (19 to 30
                        // ticks) reaches 0.
                        CpsStep = 1;
                        SerialSendDatas("02");
                        return;
                    }
                    else
                    {
                        offset++;
                    }
                }
            }
            else if (CpsStep == 1)
            {
                offset = 0;
                // 获取系统参数模式处理
                while ((bufferOffset - offset) >= 16)
                {
                    // The identity reply is 16 bytes: six fixed leading bytes are compared, the
                    // next nine are not checked, and the last must be 0x06.
                    if (receivedDataBuffer[offset] == 0x49 && receivedDataBuffer[offset + 1] == 0x53 &&
                        receivedDataBuffer[offset + 2] == 0x52 && receivedDataBuffer[offset + 3] == 0x34 &&
                        receivedDataBuffer[offset + 4] == 0x34 && receivedDataBuffer[offset + 5] == 0x37 &&
                        receivedDataBuffer[offset + 15] == 0x06)
                    {
                        ClearReceivedDataBuffer();
                        SpTimeOutCnt = 30;
                        CpsStep = 2;
                        // Here the modes split. Reading asks for block 0. Writing sends block 0's
                        // frame straight away and then counts it as sent.
                        if (CpsRead == 1)
                        {
                            SendAddressData(channelNumber);
                        }
                        else if (CpsRead == 0)
                        {
                            ChannelParameterWriteDataPreparation();
                            channelNumber++;
                        }
                        return;
                    }
                    else
                    {
                        offset++;
                    }
                }
            }
            else if (CpsStep == 2)
            {
                if (CpsRead == 1)
                {
                    offset = 0;
                    // 获取通道参数模式处理
                    while ((bufferOffset - offset) >= 22)
                    {
                        // A block reply is 22 bytes. Only the first byte (0x57) and the last
                        // (0x06) are checked; the 16 data bytes sit at [4..19].
                        if (receivedDataBuffer[offset] == 0x57 && receivedDataBuffer[offset + 21] == 0x06)
                        {
                            byte[] channelData = new byte[22];
                            // ProcessChannelData gets a copy rather than the shared buffer,
                            // because some decoders shift their array in place.
                            Array.Copy(receivedDataBuffer, offset, channelData, 0, 22);
                            ProcessChannelData(channelData, channelNumber);

                            ClearReceivedDataBuffer();
                            channelNumber++;
                            UpdateProgress();
                            SpTimeOutCnt = 30;
                            // channelNumber now counts the blocks received, so reaching 1014 means
                            // blocks 0..1013 are all in. The closing bytes go out, and about 5
                            // ticks (roughly 100 ms) remain before the timer reports success.
                            if (channelNumber > 1013)
                            {
                                CpsStep = 4;
                                SerialSendDatas("454E44");
                                SpTimeOutCnt =5;
                            }
                            else
                            {
                                SendAddressData(channelNumber);
                            }
                            return;
                        }
                        else
                        {
                            offset++;
                        }
                    }
                }
                else if (CpsRead == 0)
                {
                    offset = 0;
                    // 发送通道参数模式处理
                    while ((bufferOffset - offset) >= 1)
                    {
                        // Any 0x06 byte counts as the acknowledgement of the frame just sent. The
                        // loop has no return, but clearing the buffer sets bufferOffset to 0, so
                        // the loop condition fails and the scan stops.
                        if (receivedDataBuffer[offset] == 0x06)
                        {
                            ClearReceivedDataBuffer();

                            // The next frame is built for the current channelNumber before the
                            // counter moves on, so channelNumber always names the next block to
                            // send.
                            ChannelParameterWriteDataPreparation();
                            channelNumber++;
                            UpdateProgress();
                            SpTimeOutCnt = 30;
                            // Once the frame for block 1014 has gone out, channelNumber is 1015,
                            // and the session waits in step 3 for that frame's acknowledgement.
                            if (channelNumber > 1014)
                            {
                                CpsStep = 3;
                            }
                        }
                        else
                        {
                            offset++;
                        }
                    }
                }
            }
            else if (CpsStep == 3 && CpsRead == 0)
            {
                offset = 0;
                // 写频结束模式处理
                while ((bufferOffset - offset) >= 1)
                {
                    // The acknowledgement of the last frame triggers the closing bytes and step 4
                    // with a 5-tick countdown, which SerialTimer1_Tick reports as success.
                    if (receivedDataBuffer[offset] == 0x06)
                    {
                        ClearReceivedDataBuffer();
                        CpsStep = 4;
                        SerialSendDatas("454E44");
                        SpTimeOutCnt = 5;
                    }
                    else
                    {
                        offset++;
                    }
                }
            }
        }


        /// <summary>
        /// Raised by SerialPort on its own event thread, not the UI thread, so it hands itself on to
        /// the UI thread, where the whole state machine and every progress update run. Any
        /// exception on the way, including bad text while a write frame is built, ends in the
        /// error box and ResetUI.
        /// </summary>
        private void Sp1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SerialDataReceivedEventHandler(Sp1_DataReceived), sender, e);
                return;
            }
            try
            {
                // Reads whatever is waiting when the queued call runs. That can be more or fewer
                // bytes than raised the event, or none at all; this causes no problem because the
                // state machine works on the collected buffer.
                byte[] receivedData = new byte[sp1.BytesToRead];
                sp1.Read(receivedData, 0, receivedData.Length);

                // 先扩展缓冲区
                if (bufferOffset + receivedData.Length > receivedDataBuffer.Length)
                {
                    // The new size is at least double the old one, or exactly what is needed if
                    // that is more. For example, a 128-byte buffer holding 120 bytes plus 20 new
                    // ones grows to max(256, 140) = 256. Only the first bufferOffset bytes are
                    // copied over.
                    int newSize = Math.Max(receivedDataBuffer.Length * 2, bufferOffset + receivedData.Length);
                    byte[] newBuffer = new byte[newSize];
                    Array.Copy(receivedDataBuffer, newBuffer, bufferOffset);
                    receivedDataBuffer = newBuffer;
                }

                // 处理缓冲区数据
                Array.Copy(receivedData, 0, receivedDataBuffer, bufferOffset, receivedData.Length);
                bufferOffset += receivedData.Length;
                ProcessReceivedData();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ErrorMessages_ChEn[0, MainForm.LanguageNum], ex.Message);
                ResetUI();
            }
        }

        /// <summary>
        /// Error path. It closes the port and stops the timer, returns CpsStep and channelNumber to
        /// 0, and shows no message of its own because the caller has already shown one. The
        /// progress text and bar keep their last drawn values until CpsSpInitial redraws them at
        /// the next start.
        /// </summary>
        private void ResetUI()
        {
            btnCpsRead.Enabled = true;
            btnCpsWrite.Enabled = true;
            btnCpsCancel.Enabled = true;
            CloseSerialPort();  // 在操作完成后关闭串口
            CpsStep = 0;  // 重置步骤计数器
            channelNumber = 0;

            if (CpsRead == 1)      //判断force为哪个按键
            {
                btnCpsRead.Select();
            }
            else
            {
                btnCpsWrite.Select();
            }
        }

        /// <summary>
        /// Takes the data as hex text, two characters per byte, so "0102" sends 0x01 then 0x02; an
        /// odd trailing character is dropped by the halving. Both port buffers are emptied first,
        /// so unread input still held by the port is thrown away; each request here is sent only
        /// after the previous reply has been matched. A pair that isn't valid hex, or a failed
        /// write, shows the error box and resets the session.
        /// </summary>
        public void SerialSendDatas(string strTemp)
        {
            // 计算数据总长度
            LastSendNum = strTemp.Length / 2;
            byte[] newTemp = new byte[LastSendNum];
            sp1.DiscardInBuffer();
            sp1.DiscardOutBuffer();
            try
            {
                // 将字符串转换为字节数组
                for (int i = 0; i < LastSendNum; i++)
                {
                    string temp1 = strTemp.Substring(2 * i, 2);
                    newTemp[i] = Convert.ToByte(temp1, 16);
                }

                // 发送字节数组到串口
                sp1.Write(newTemp, 0, LastSendNum);

            }
            catch (Exception ex)
            {
                ShowMessageBox(ErrorMessages_ChEn[0, MainForm.LanguageNum], ex.Message);
                ResetUI();
            }
        }

        /// <summary>
        /// Runs on every close, including the one WndProc lets through. It clears
        /// MainForm.SpFormTop, sets CpsStep back to idle, stops the timer and closes the port
        /// before releasing the form.
        /// </summary>
        private void spComForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            MainForm.SpFormTop = 0;
            CpsStep = 0;
            serialTimer1.Enabled = false;  // 禁用串口数据接收计时器
            sp1.Close();  // 关闭串口
            Dispose(); // 显式释放资源
        }

        /// <summary>
        /// Applies the language and mode texts, then puts focus on whichever of Read or Write
        /// CpsSetText left visible.
        /// </summary>
        private void spComForm_Load(object sender, EventArgs e)
        {
            CpsSetText();
            if (CpsRead == 1)
            {
                btnCpsRead.Select();
            }
            else
            {
                btnCpsWrite.Select();
            }
        }
        /// <summary>
        /// Starts a read session. CpsRead and CpsStep are set before the port opens because
        /// ProcessReceivedData and the timer read them as soon as data or ticks arrive. Cancel is
        /// disabled along with the other buttons, so a running session ends through success,
        /// timeout or error, and each of those enables the buttons again.
        /// </summary>
        private void BtnCpsRead_Click(object sender, EventArgs e)
        {
            RomAddress = 0;
            Value100Percent = 0;
            CpsRead = 1;
            CpsStep = 0;      // 重置CpsStep到初始步骤
            if (CpsSpInitial() == 1)
            {
                FistCatchNum = 1;
                // The handshake goes out once here; SerialTimer1_Tick resends it for as long as no
                // reply comes.
                SerialSendDatas("50524F4752414D");
                // With 20 ms ticks, the 30-tick count gives roughly 600 ms per reply. This is only
                // approximate, because WinForms timer ticks are not exact.
                serialTimer1.Interval = 20;
                serialTimer1.Enabled = true;
                btnCpsRead.Enabled = false;
                btnCpsWrite.Enabled = false;
                btnCpsCancel.Enabled = false;
                MsgBoxType = Convert.ToString(SpStts.FistCatch);
                SpTimeOutCnt = 30;
                this.Text = CpsReadText_ChEn[MainForm.LanguageNum, 0];
            }
        }
        /// <summary>
        /// Same start-up as BtnCpsRead_Click but with CpsRead 0. No frame is built until the radio
        /// has answered both the handshake and the identity check. The first frame, block 0, also
        /// takes the snapshot of the per-channel values and group switches from DataManager.
        /// </summary>
        private void BtnCpsWrite_Click(object sender, EventArgs e)
        {
            RomAddress = 0;
            Value100Percent = 0;           
            CpsRead = 0;
            CpsStep = 0;      // 重置CpsStep到初始步骤
            if (CpsSpInitial() == 1)
            {
                FistCatchNum = 1;
                SerialSendDatas("50524F4752414D");
                serialTimer1.Interval = 20;
                serialTimer1.Enabled = true;
                btnCpsRead.Enabled = false;
                btnCpsWrite.Enabled = false;
                btnCpsCancel.Enabled = false;
                MsgBoxType = Convert.ToString(SpStts.FistCatch);
                SpTimeOutCnt = 30;
                this.Text = CpsWrite_ChEn[MainForm.LanguageNum, 0];
            }
        }

        /// <summary>
        /// Usable only while no session runs, because both start handlers disable it. It closes the
        /// port and releases the form the same way FormClosing does.
        /// </summary>
        private void BtnCpsCancel_Click(object sender, EventArgs e)
        {
            MainForm.SpFormTop = 0;
            CpsStep = 0;      // 重置CpsStep到初始步骤
            serialTimer1.Enabled = false;  // 禁用串口数据接收计时器
            sp1.Close();  // 关闭串口
            Dispose(); // 显式释放资源
        }

        private void SerialTimer1_Tick(object sender, EventArgs e)
        {
            // Mono's SerialPort never raises DataReceived, so there the timer hands on the bytes
            // that are waiting. A session that this ends has closed the port.
            if (IsMono && sp1.IsOpen && sp1.BytesToRead > 0)
            {
                Sp1_DataReceived(sp1, null);
                if (!sp1.IsOpen)
                {
                    return;
                }
            }
            // While the handshake reply is still awaited, each time the count drops below 20 the
            // handshake is resent and the count refilled to 30. That is about 11 ticks (about 220
            // ms) apart, 12 ticks before the first resend. The handshake goes out five times in
            // all, and the next expiry after that reports "First Catch Timeout".
            if (CpsStep == 0 && SpTimeOutCnt < 20)
            {
                if (FistCatchNum < 5)
                {
                    SerialSendDatas("50524F4752414D");
                    SpTimeOutCnt = 30;
                    FistCatchNum++;
                }
                else
                {
                    HandleTimeout("First Catch Timeout");
                    return;
                }
            }

            // In steps 1 to 4 only an accepted reply refills the count, so reaching 0 means no
            // reply for the whole count. In step 4 the count was set to 5, and running out there
            // is the normal end. In step 0 the refills above keep it from ever reaching 0.
            SpTimeOutCnt--;
            if (SpTimeOutCnt == 0 )
            {
                if (CpsStep != 4)
                {
                    HandleTimeout("Operation Timeout");
                }
                else
                {
                    HandleTimeout("Operation Success");
                }
            }
        }

        /// <summary>
        /// Ends every session the timer finishes, successful or not. timeoutType selects the
        /// message; both timeout kinds show the same timeout text. After a successful read it also
        /// calls mainForm.CkRefreshData(true). channelNumber is not reset, so the final
        /// UpdateProgress draws the bar at the point reached, and CpsSpInitial sets it back to 0 at
        /// the next start.
        /// </summary>
        private void HandleTimeout(string timeoutType)
        {
            CloseSerialPort();
            MsgBoxType = timeoutType;
            if (timeoutType == "First Catch Timeout")
            {
                MessageBoxForm.MsgString1 = CpsTimeOut_ChEn[MainForm.LanguageNum, 0];
            }
            else if (MsgBoxType == "Operation Success")
            {
                if (CpsRead == 0)
                {
                    MessageBoxForm.MsgString1 = CpsWriteOk_ChEn[MainForm.LanguageNum, 0];
                }
                else
                {
                    MessageBoxForm.MsgString1 = CpsReadOkText_ChEn[MainForm.LanguageNum, 0];
                    mainForm.CkRefreshData(true);
                }
            }
            else
            {
                MessageBoxForm.MsgString1 = CpsTimeOut_ChEn[MainForm.LanguageNum, 0];
            }
            ShowMessageBox("TALLERIO", MessageBoxForm.MsgString1);
            btnCpsRead.Enabled = true;
            btnCpsWrite.Enabled = true;
            btnCpsCancel.Enabled = true;
            CpsStep = 0;    // 重置CpsStep到初始步骤
            if (CpsRead == 1)      //判断force为哪个按键
            {
                btnCpsRead.Select();
            }
            else
            {
                btnCpsWrite.Select();
            }
            UpdateProgress();
        }

        /// <summary>
        /// Builds a modal box sized to its text, with the OK caption in the current language. The
        /// label wraps at 300 px and MeasureText gives its height. If that height is 14, the label
        /// ends at y 34, the form is 34 + 48 + 40 = 122 px tall, and the button sits at y 122 − 24
        /// − 24 − 20 = 54. The form is at least 180 px wide. ShowDialog blocks until the box is
        /// closed, then the form is disposed.
        /// </summary>
        private static void ShowMessageBox(string title, string message)
        {
            string okButtonText;
            if (MainForm.LanguageNum == 0) // 中文
            {
                okButtonText = "确定";
            }
            else // 英文
            {
                okButtonText = "OK";
            }

            Form messageBoxForm = new Form();
            messageBoxForm.Text = title;
            messageBoxForm.FormBorderStyle = FormBorderStyle.FixedDialog;
            messageBoxForm.MaximizeBox = false; // 禁止最大化
            messageBoxForm.MinimizeBox = false; // 禁止最小化
            messageBoxForm.StartPosition = FormStartPosition.CenterScreen;

            // 创建标签显示长文本，并设置自动换行
            Label messageLabel = new Label();
            messageLabel.Text = message;
            messageLabel.Location = new System.Drawing.Point(10, 20);
            messageLabel.AutoSize = false; // 禁用自动大小调整，以便手动设置最大宽度和自动换行
            messageLabel.MaximumSize = new System.Drawing.Size(300, 0); // 设置最大宽度，文本将在达到此宽度时自动换行

            // 计算文本需要的高度
            Size labelSize = TextRenderer.MeasureText(message, messageLabel.Font, messageLabel.MaximumSize, TextFormatFlags.WordBreak);
            messageLabel.Size = labelSize; // 应用计算出的大小

            // 创建确定按钮
            Button okButton = new Button();
            okButton.Text = okButtonText;
            okButton.Size = new System.Drawing.Size(80, 24);
            okButton.Click += (sender, e) => { messageBoxForm.Close(); };

            // 动态调整窗体大小和按钮位置以适应文本内容
            int padding = 20; // 内边距
            int formWidth = Math.Max(180, messageLabel.Width + padding);
            int formHeight = messageLabel.Bottom + okButton.Height * 2 + 2 * padding; // 按钮位于文本下方

            messageBoxForm.Size = new System.Drawing.Size(formWidth, formHeight);
            okButton.Location = new System.Drawing.Point((formWidth - okButton.Width) / 2, formHeight - okButton.Height - okButton.Height - padding);

            // 添加控件到窗体
            messageBoxForm.Controls.Add(messageLabel);
            messageBoxForm.Controls.Add(okButton);

            messageBoxForm.ShowDialog();
            messageBoxForm.Dispose();
        }

        /// <summary>
        /// Moves every byte up one index in place, drops the last byte and puts 0 at index 0, so
        /// frame byte k ends up at k + 1. Afterwards, data byte n of a block (frame index 4 + n)
        /// sits at index 5 + n; this is why the channel decoder reads [5..7] and [10..17].
        /// </summary>
        private static void ShiftArrayForward(byte[] channelData)
        {
            for (int i = channelData.Length - 1; i > 0; i--)
            {
                channelData[i] = channelData[i - 1];
            }
            channelData[0] = 0x00;
        }

        /// <summary>
        /// Marks a channel as unused. Clears its five flag entries and stores the given text in its
        /// group slot, with the same hand-over points as ProcessChannelFrequencyData.
        /// </summary>
        public void ProcessUnusedChannelData(string channelFrequencyData, int channelQuantity)
        {
            // All five flag entries are set to 0, so an unused channel reads back with every flag
            // at zero.
            tsqData[channelQuantity - 1] = 0;
            repData[channelQuantity - 1] = 0;
            publicData[channelQuantity - 1] = 0;
            busyData[channelQuantity - 1] = 0;
            rogerData[channelQuantity - 1] = 0;

            // Channels 1 to 640 fill sixteen 40-entry arrays in order: 1..40 go to a10m, 41..80 to
            // b10m, and so on up to 601..640 in hhf. Channels 641 to 960 keep only their flags.
            if (channelQuantity < 41)
            {
                a10m40ChannelFrequency[channelQuantity - 1] = channelFrequencyData;
            }
            else if (channelQuantity > 40 && channelQuantity < 81)
            {
                b10m40ChannelFrequency[channelQuantity - 41] = channelFrequencyData;
            }
            else if (channelQuantity > 80 && channelQuantity < 121)
            {
                c10m40ChannelFrequency[channelQuantity - 81] = channelFrequencyData;
            }
            else if (channelQuantity > 120 && channelQuantity < 161)
            {
                d10m40ChannelFrequency[channelQuantity - 121] = channelFrequencyData;
            }
            else if (channelQuantity > 160 && channelQuantity < 201)
            {
                e10m40ChannelFrequency[channelQuantity - 161] = channelFrequencyData;
            }
            else if (channelQuantity > 200 && channelQuantity < 241)
            {
                f10m40ChannelFrequency[channelQuantity - 201] = channelFrequencyData;
            }
            else if (channelQuantity > 240 && channelQuantity < 281)
            {
                g10m40ChannelFrequency[channelQuantity - 241] = channelFrequencyData;
            }
            else if (channelQuantity > 280 && channelQuantity < 321)
            {
                h10m40ChannelFrequency[channelQuantity - 281] = channelFrequencyData;
            }
            else if (channelQuantity > 320 && channelQuantity < 361)
            {
                ahf40ChannelFrequency[channelQuantity - 321] = channelFrequencyData;
            }
            else if (channelQuantity > 360 && channelQuantity < 401)
            {
                bhf40ChannelFrequency[channelQuantity - 361] = channelFrequencyData;
            }
            else if (channelQuantity > 400 && channelQuantity < 441)
            {
                chf40ChannelFrequency[channelQuantity - 401] = channelFrequencyData;
            }
            else if (channelQuantity > 440 && channelQuantity < 481)
            {
                dhf40ChannelFrequency[channelQuantity - 441] = channelFrequencyData;
            }
            else if (channelQuantity > 480 && channelQuantity < 521)
            {
                ehf40ChannelFrequency[channelQuantity - 481] = channelFrequencyData;
            }
            else if (channelQuantity > 520 && channelQuantity < 561)
            {
                fhf40ChannelFrequency[channelQuantity - 521] = channelFrequencyData;
            }
            else if (channelQuantity > 560 && channelQuantity < 601)
            {
                ghf40ChannelFrequency[channelQuantity - 561] = channelFrequencyData;
            }
            else if (channelQuantity > 600 && channelQuantity < 641)
            {
                hhf40ChannelFrequency[channelQuantity - 601] = channelFrequencyData;
            }

            // 根据当前频道的分组更新相应的ComboBox内容
            if (channelQuantity == 41)
            {
                UpdateFrequencies("10M", "A", a10m40ChannelFrequency);
            }
            else if (channelQuantity == 81)
            {
                UpdateFrequencies("10M", "B", b10m40ChannelFrequency);
            }
            else if (channelQuantity == 121)
            {
                UpdateFrequencies("10M", "C", c10m40ChannelFrequency);
            }
            else if (channelQuantity == 161)
            {
                UpdateFrequencies("10M", "D",d10m40ChannelFrequency);
            }
            else if (channelQuantity == 201)
            {
                UpdateFrequencies("10M", "E",e10m40ChannelFrequency);
            }
            else if (channelQuantity == 241)
            {
                UpdateFrequencies("10M", "F",f10m40ChannelFrequency);
            }
            else if (channelQuantity == 281)
            {
                UpdateFrequencies("10M", "G",g10m40ChannelFrequency);
            }
            else if (channelQuantity == 321)
            {
                UpdateFrequencies("10M", "H",h10m40ChannelFrequency);
            }
            else if (channelQuantity == 361)
            {
                UpdateFrequencies("HF", "A",ahf40ChannelFrequency);
            }
            else if (channelQuantity == 401)
            {
                UpdateFrequencies("HF", "B",bhf40ChannelFrequency);
            }
            else if (channelQuantity == 441)
            {
                UpdateFrequencies("HF", "C", chf40ChannelFrequency);
            }
            else if (channelQuantity == 481)
            {
                UpdateFrequencies("HF", "D", dhf40ChannelFrequency);
            }
            else if (channelQuantity == 521)
            {
                UpdateFrequencies("HF", "E", ehf40ChannelFrequency);
            }
            else if (channelQuantity == 561)
            {
                UpdateFrequencies("HF", "F", fhf40ChannelFrequency);
            }
            else if (channelQuantity == 601)
            {
                UpdateFrequencies("HF", "G", ghf40ChannelFrequency);
            }
            else if (channelQuantity == 641)
            {
                UpdateFrequencies("HF", "H", hhf40ChannelFrequency);
            }
        }

        /// <summary>
        /// Decodes one channel block, with channelQuantity 1..960 counting from 1, into the static
        /// flag arrays and the group text arrays. After the shift, [7], [6] and [5] are the three
        /// packed-BCD frequency bytes, high byte first. A first byte from 0x25 to 0x30 marks a used
        /// channel. Anything else marks it unused, including the 0xFF fill the writer sends for an
        /// empty channel. For example, 0x26 0x96 0x50 gives "26.96500".
        /// </summary>
        public void ProcessChannelFrequencyData(byte[] channelData, int channelQuantity)
        {
            // 数组数据向后移动
            ShiftArrayForward(channelData);

            // 检查频道数据是否包括有效频率
            if (channelData[7] > 0x24 && channelData[7] < 0x31)
            {
                byte[] channelFrequencyDataByte = new byte[7];
                channelFrequencyDataByte[1] = (byte)(channelData[7] >> 4);
                channelFrequencyDataByte[2] = (byte)(channelData[7] & 0x0F);
                channelFrequencyDataByte[3] = (byte)(channelData[6] >> 4);
                channelFrequencyDataByte[4] = (byte)(channelData[6] & 0x0F);
                channelFrequencyDataByte[5] = (byte)(channelData[5] >> 4);
                channelFrequencyDataByte[6] = (byte)(channelData[5] & 0x0F);
                // Two digits, a point, four more digits and a fixed trailing 0, so the text always
                // has five decimals.
                string channelFrequencyData = $"{channelFrequencyDataByte[1]}{channelFrequencyDataByte[2]}.{channelFrequencyDataByte[3]}{channelFrequencyDataByte[4]}{channelFrequencyDataByte[5]}{channelFrequencyDataByte[6]}0";
                tsqData[channelQuantity - 1] = 0;
                // Flag byte [16] is frame data byte 11. Bit 0x20 takes the tone value from [12]
                // plus 39, and bit 0x10 from [10] plus 1. If both bits are set the 0x10 result
                // wins, because it is assigned second. This reverses ChannelDataSetup, where a
                // value of 40 is written as bit 0x20 with byte 1 in the transmit slot, and 1 + 39
                // reads back as 40.
                if ((channelData[16] & 0x20) == 0x20)
                {
                    tsqData[channelQuantity - 1] = (byte)(channelData[12] + 0x27);
                }
                if ((channelData[16] & 0x10) == 0x10)
                {
                    tsqData[channelQuantity - 1] = (byte)(channelData[10] + 0x01);
                }
                // Bits 0x04 and 0x08 give values 1 and 2; if both are set, 2 wins.
                repData[channelQuantity - 1] = 0;
                if ((channelData[16] & 0x04) == 0x04)
                {
                    repData[channelQuantity - 1] = 1;
                }
                if ((channelData[16] & 0x08) == 0x08)
                {
                    repData[channelQuantity - 1] = 2;
                }
                // Bits 0x80 and 0x01 each become a 0 or 1 entry, matching the bits
                // ChannelDataSetup sets when the entry is exactly 1.
                publicData[channelQuantity - 1] = 0;
                if ((channelData[16] & 0x80) == 0x80)
                {
                    publicData[channelQuantity - 1] = 0x01;
                }
                busyData[channelQuantity - 1] = 0;
                if ((channelData[16] & 0x01) == 0x01)
                {
                    busyData[channelQuantity - 1] = 0x01;
                }
                // [17] is frame byte 16, which the writer fills directly from rogerData.
                rogerData[channelQuantity - 1] = channelData[17];
                if (channelQuantity < 41)
                {
                    a10m40ChannelFrequency[channelQuantity - 1] = channelFrequencyData;
                }
                else if (channelQuantity > 40 && channelQuantity < 81)
                {
                    b10m40ChannelFrequency[channelQuantity - 41] = channelFrequencyData;
                }
                else if (channelQuantity > 80 && channelQuantity < 121)
                {
                    c10m40ChannelFrequency[channelQuantity - 81] = channelFrequencyData;
                }
                else if (channelQuantity > 120 && channelQuantity < 161)
                {
                    d10m40ChannelFrequency[channelQuantity - 121] = channelFrequencyData;
                }
                else if (channelQuantity > 160 && channelQuantity < 201)
                {
                    e10m40ChannelFrequency[channelQuantity - 161] = channelFrequencyData;
                }
                else if (channelQuantity > 200 && channelQuantity < 241)
                {
                    f10m40ChannelFrequency[channelQuantity - 201] = channelFrequencyData;
                }
                else if (channelQuantity > 240 && channelQuantity < 281)
                {
                    g10m40ChannelFrequency[channelQuantity - 241] = channelFrequencyData;
                }
                else if (channelQuantity > 280 && channelQuantity < 321)
                {
                    h10m40ChannelFrequency[channelQuantity - 281] = channelFrequencyData;
                }
                else if (channelQuantity > 320 && channelQuantity < 361)
                {
                    ahf40ChannelFrequency[channelQuantity - 321] = channelFrequencyData;
                }
                else if (channelQuantity > 360 && channelQuantity < 401)
                {
                    bhf40ChannelFrequency[channelQuantity - 361] = channelFrequencyData;
                }
                else if (channelQuantity > 400 && channelQuantity < 441)
                {
                    chf40ChannelFrequency[channelQuantity - 401] = channelFrequencyData;
                }
                else if (channelQuantity > 440 && channelQuantity < 481)
                {
                    dhf40ChannelFrequency[channelQuantity - 441] = channelFrequencyData;
                }
                else if (channelQuantity > 480 && channelQuantity < 521)
                {
                    ehf40ChannelFrequency[channelQuantity - 481] = channelFrequencyData;
                }
                else if (channelQuantity > 520 && channelQuantity < 561)
                {
                    fhf40ChannelFrequency[channelQuantity - 521] = channelFrequencyData;
                }
                else if (channelQuantity > 560 && channelQuantity < 601)
                {
                    ghf40ChannelFrequency[channelQuantity - 561] = channelFrequencyData;
                }
                else if (channelQuantity > 600 && channelQuantity < 641)
                {
                    hhf40ChannelFrequency[channelQuantity - 601] = channelFrequencyData;
                }

                // 根据当前频道的分组更新相应的ComboBox内容
                if (channelQuantity == 41)
                {
                    UpdateFrequencies("10M", "A", a10m40ChannelFrequency);
                }
                else if (channelQuantity == 81)
                {
                    UpdateFrequencies("10M", "B", b10m40ChannelFrequency);
                }
                else if (channelQuantity == 121)
                {
                    UpdateFrequencies("10M", "C", c10m40ChannelFrequency);
                }
                else if (channelQuantity == 161)
                {
                    UpdateFrequencies("10M", "D", d10m40ChannelFrequency);
                }
                else if (channelQuantity == 201)
                {
                    UpdateFrequencies("10M", "E", e10m40ChannelFrequency);
                }
                else if (channelQuantity == 241)
                {
                    UpdateFrequencies("10M", "F", f10m40ChannelFrequency);
                }
                else if (channelQuantity == 281)
                {
                    UpdateFrequencies("10M", "G", g10m40ChannelFrequency);
                }
                else if (channelQuantity == 321)
                {
                    UpdateFrequencies("10M", "H", h10m40ChannelFrequency);
                }
                else if (channelQuantity == 361)
                {
                    UpdateFrequencies("HF", "A", ahf40ChannelFrequency);
                }
                else if (channelQuantity == 401)
                {
                    UpdateFrequencies("HF", "B", bhf40ChannelFrequency);
                }
                else if (channelQuantity == 441)
                {
                    UpdateFrequencies("HF", "C", chf40ChannelFrequency);
                }
                else if (channelQuantity == 481)
                {
                    UpdateFrequencies("HF", "D", dhf40ChannelFrequency);
                }
                else if (channelQuantity == 521)
                {
                    UpdateFrequencies("HF", "E", ehf40ChannelFrequency);
                }
                else if (channelQuantity == 561)
                {
                    UpdateFrequencies("HF", "F", fhf40ChannelFrequency);
                }
                else if (channelQuantity == 601)
                {
                    UpdateFrequencies("HF", "G", ghf40ChannelFrequency);
                }
                else if (channelQuantity == 641)
                {
                    UpdateFrequencies("HF", "H", hhf40ChannelFrequency);
                }
            }
            else
            {
                // Stores an empty text, the same value the write path treats as "no channel" when
                // it looks up frequencies and builds masks.
                ProcessUnusedChannelData("", channelQuantity);
            }
        }

        /// <summary>
        /// Decodes the block BandAndChannelGroupSwitch builds. After the shift, [7], [8] and [9]
        /// are frame bytes 6 to 8, and each bit gives one of the 24 switches, lowest bit first. For
        /// example, [7] = 0x05 sets switches 0 and 2 to 1 and the other six switches of that byte
        /// to 0.
        /// </summary>
        public void ProcessGroupSwitchData(byte[] channelData)
        {
            // 数组数据向后移动
            ShiftArrayForward(channelData);

            // 检查是否有足够的数据
            if (channelData.Length < 10)
            {
                return;
            }

            // 处理第8字节 (索引7)
            for (int i = 1; i <= 8; i++)
            {
                // Each switch is first set to 0 and then to 1 if its bit is set, so all 24 end up
                // matching the block.
                dataManager.SetComboBox3Value(i - 1, 0);
                if ((channelData[7] & (1 << (i - 1))) != 0)
                {
                    dataManager.SetComboBox3Value(i - 1, 1);
                }
            }

            // 处理第9字节 (索引8)
            for (int i = 9; i <= 16; i++)
            {
                dataManager.SetComboBox3Value(i - 1, 0);
                if ((channelData[8] & (1 << (i - 9))) != 0)
                {
                    dataManager.SetComboBox3Value(i - 1, 1);
                }
            }

            // 处理第10字节 (索引9)
            for (int i = 17; i <= 24; i++)
            {
                dataManager.SetComboBox3Value(i - 1, 0);
                if ((channelData[9] & (1 << (i - 17))) != 0)
                {
                    dataManager.SetComboBox3Value(i - 1, 1);
                }
            }
        }

        /// <summary>
        /// Copies frame bytes [4..19] into the 16 rate bytes. Blocks 992, 996, 1000 and 1004 all
        /// use it with the one shared rbAudioRateData1 array. The length check stops early if the
        /// array is short.
        /// </summary>
        public void ProcessRBTone1FrequencyData(byte[] channelData, byte[] RBAudioRateData1)
        {
            int p = 4;
            for (int s = 0; s < 16; s++)
            {
                if (p >= channelData.Length)
                {
                    break;
                }
                RBAudioRateData1[s] = channelData[p];
                p++;
            }
        }

        /// <summary>
        /// Second block of a tone set. Bytes [4..17] are the 14 time bytes, and [18..19] are the
        /// first two rate bytes of the set's second rate table. Those two are placed in the shared
        /// rate array for ProcessRBTone2FrequencyData to complete in the next block.
        /// </summary>
        public void ProcessRBTone1TimeData(byte[] channelData, byte[] RBAudioRateData1, byte[] RBsoundtimedata1)
        {
            int p = 4;
            for (int s = 0; s < 14; s++)
            {
                if (p >= channelData.Length)
                {
                    break;
                }
                RBsoundtimedata1[s] = channelData[p];
                p++;
            }
            RBAudioRateData1[0] = channelData[18];
            RBAudioRateData1[1] = channelData[19];
        }
        /// <summary>
        /// Rate bytes 2–15 from index 4, then bytes 18 and 19 as the first two time bytes. Must
        /// come after ProcessRBTone1TimeData on the same arrays, which supplied rate bytes 0 and 1.
        /// </summary>
        public void ProcessRBTone2FrequencyData(byte[] channelData, byte[] RBAudioRateData1, byte[] RBsoundtimedata1)
        {
            int p = 4;
            for (int s = 2; s < 16; s++)
            {
                if (p >= channelData.Length)
                {
                    break;
                }
                RBAudioRateData1[s] = channelData[p];
                p++;
            }
            RBsoundtimedata1[0] = channelData[18];
            RBsoundtimedata1[1] = channelData[19];
        }

        /// <summary>
        /// Fourth block of a set: time bytes 2..13 come from [4..15]. Bytes 0 and 1 were filled by
        /// ProcessRBTone2FrequencyData from the previous block, so the two must run in that order
        /// on the same array. The writer puts 0xFF in [16..19], and those bytes are not read.
        /// </summary>
        public void ProcessRBTone2TimeData(byte[] channelData, byte[] RBsoundtimedata1)
        {
            int p = 4;
            for (int s = 2; s < 14; s++)
            {
                if (p >= channelData.Length)
                {
                    break;
                }
                RBsoundtimedata1[s] = channelData[p];
                p++;
            }
        }

        /// <summary>
        /// Decodes block 1008 from the unshifted frame, where [4] is data byte 0. Bits 0x01, 0x20
        /// and 0x40 of [4] give checkboxes 1 to 3. Checkbox 4 is 1 if bit 0x04 is set in [4] or in
        /// [8]; the writer clears it in [4] and sets it in [8]. [12..14] are tenths, so 135 shows
        /// as "13.5" with a point in any culture.
        /// </summary>
        private void OptionalFeatureData1Processing(byte[] channelData)
        {
            //Optfeats
            if ((channelData[4] & 0x01) == 0x01)
            {
                dataManager.SetCheckBox1Optfeats(1);
            }
            else
            {
                dataManager.SetCheckBox1Optfeats(0);
            }
            if ((channelData[4] & 0x20) == 0x20)
            {
                dataManager.SetCheckBox2Optfeats(1);
            }
            else
            {
                dataManager.SetCheckBox2Optfeats(0);
            }
            if ((channelData[4] & 0x40) == 0x40)
            {
                dataManager.SetCheckBox3Optfeats(1);
            }
            else
            {
                dataManager.SetCheckBox3Optfeats(0);
            }
            if ((channelData[4] & 0x04) == 0x04)
            {
                dataManager.SetCheckBox4Optfeats(1);
            }
            else
            {
                dataManager.SetCheckBox4Optfeats(0);
            }
            if ((channelData[8] & 0x04) == 0x04)
            {
                dataManager.SetCheckBox4Optfeats(1);
            }

            //timeout
            dataManager.SetComboBox1Valueop(channelData[7]);

            //busyser
            dataManager.SetComboBox5Valueop(channelData[9]);

            //rogerser
            dataManager.SetComboBox6Valueop(channelData[10]);

            //battery-voltage-protect-max
            dataManager.SetTextBoxContent("textBox3", ((double)channelData[12] / 10).ToString("F1", CultureInfo.InvariantCulture));

            //battery-voltage-protect-min
            dataManager.SetTextBoxContent("textBox2", ((double)channelData[13] / 10).ToString("F1", CultureInfo.InvariantCulture));

            //intensiy-max
            dataManager.SetTextBoxContent("textBox4", ((double)channelData[14] / 10).ToString("F1", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Handles one read block by number. channelQuantity arrives as the block number counting
        /// from 0 and is made 1-based here, so 1..960 are channels and quantity 977 is block 976.
        /// Blocks 960 to 975, 977, 979 to 991 and 1010 to 1012 are received but ignored. Apart from
        /// the channel and group-switch decoders, the handlers read the unshifted frame, where data
        /// byte n is at [4 + n].
        /// </summary>
        public void ProcessChannelData(byte[] channelData, int channelQuantity)
        {
            channelQuantity = channelQuantity + 1;
            if (channelQuantity < 961)
            {
                ProcessChannelFrequencyData(channelData, channelQuantity);
            }
            else
            {
                if (channelQuantity == 977)
                {
                    ProcessGroupSwitchData(channelData);
                }
                else if (channelQuantity == 979)
                {
                    // Block 978: the writer stores the ComboBox4 value minus 1, so 1 is added back
                    // here. A stored byte of 4 shows as "5".
                    dataManager.SetComboBox4Value((channelData[4] + 1).ToString());
                }
                else if (channelQuantity == 993)
                {
                    // The four tone sets must be decoded in block order. Each set's second block
                    // places rate bytes 0..1, and its third block time bytes 0..1, in the shared
                    // arrays for the block after it. The arrays handed to DataManager are only
                    // complete when the blocks arrive in that sequence.
                    ProcessRBTone1FrequencyData(channelData, rbAudioRateData1);
                    dataManager.SetRBAudioRateData1(rbAudioRateData1);
                }
                else if (channelQuantity == 994)
                {
                    ProcessRBTone1TimeData(channelData, rbAudioRateData1, rbsoundtimedata1);
                    dataManager.SetRBsoundtimedata1(rbsoundtimedata1);
                }
                else if (channelQuantity == 995)
                {
                    ProcessRBTone2FrequencyData(channelData, rbAudioRateData1, rbsoundtimedata1);
                    dataManager.SetRBAudioRateData2(rbAudioRateData1);
                }
                else if (channelQuantity == 996)
                {
                    ProcessRBTone2TimeData(channelData, rbsoundtimedata1);
                    dataManager.SetRBsoundtimedata2(rbsoundtimedata1);
                }
                else if (channelQuantity == 997)
                {
                    ProcessRBTone1FrequencyData(channelData, rbAudioRateData1);
                    dataManager.SetRBAudioRateData3(rbAudioRateData1);
                }
                else if (channelQuantity == 998)
                {
                    ProcessRBTone1TimeData(channelData, rbAudioRateData1, rbsoundtimedata1);
                    dataManager.SetRBsoundtimedata3(rbsoundtimedata1);
                }
                else if (channelQuantity == 999)
                {
                    ProcessRBTone2FrequencyData(channelData, rbAudioRateData1, rbsoundtimedata1);
                    dataManager.SetRBAudioRateData4(rbAudioRateData1);
                }
                else if (channelQuantity == 1000)
                {
                    ProcessRBTone2TimeData(channelData, rbsoundtimedata1);
                    dataManager.SetRBsoundtimedata4(rbsoundtimedata1);
                }
                else if (channelQuantity == 1001)
                {
                    ProcessRBTone1FrequencyData(channelData, rbAudioRateData1);
                    dataManager.SetRBAudioRateData5(rbAudioRateData1);
                }
                else if (channelQuantity == 1002)
                {
                    ProcessRBTone1TimeData(channelData, rbAudioRateData1, rbsoundtimedata1);
                    dataManager.SetRBsoundtimedata5(rbsoundtimedata1);
                }
                else if (channelQuantity == 1003)
                {
                    ProcessRBTone2FrequencyData(channelData, rbAudioRateData1, rbsoundtimedata1);
                    dataManager.SetRBAudioRateData6(rbAudioRateData1);
                }
                else if (channelQuantity == 1004)
                {
                    ProcessRBTone2TimeData(channelData, rbsoundtimedata1);
                    dataManager.SetRBsoundtimedata6(rbsoundtimedata1);
                }
                else if (channelQuantity == 1005)
                {
                    ProcessRBTone1FrequencyData(channelData, rbAudioRateData1);
                    dataManager.SetRBAudioRateData7(rbAudioRateData1);
                }
                else if (channelQuantity == 1006)
                {
                    ProcessRBTone1TimeData(channelData, rbAudioRateData1, rbsoundtimedata1);
                    dataManager.SetRBsoundtimedata7(rbsoundtimedata1);
                }
                else if (channelQuantity == 1007)
                {
                    ProcessRBTone2FrequencyData(channelData, rbAudioRateData1, rbsoundtimedata1);
                    dataManager.SetRBAudioRateData8(rbAudioRateData1);
                }
                else if (channelQuantity == 1008)
                {
                    ProcessRBTone2TimeData(channelData, rbsoundtimedata1);
                    dataManager.SetRBsoundtimedata8(rbsoundtimedata1);
                }
                else if (channelQuantity == 1009)
                {
                    OptionalFeatureData1Processing(channelData);
                }
                else if (channelQuantity == 1010)
                {
                    int TransmitOffsetTempData;
                    // Block 1009 holds the offset little-endian in [8..9]: 0x58 and 0x02 read as 2
                    // × 256 + 88 = 600.
                    TransmitOffsetTempData = (channelData[9] << 8) + channelData[8];
                    dataManager.SetTextBoxContent("textBox1", TransmitOffsetTempData.ToString());
                }
                else if (channelQuantity == 1014)
                {
                    // The last read block holds three settings. It also hands over all five flag
                    // arrays collected during the channel blocks, so the UI receives them only
                    // after every channel has been read.
                    dataManager.SetComboBox2Valueop(channelData[4]);
                    dataManager.SetComboBox3Valueop(channelData[5]);
                    dataManager.SetComboBox4Valueop(channelData[6]);
                    dataManager.UpdateComboBox5Values(tsqData);
                    dataManager.UpdateComboBox6Values(repData);
                    dataManager.UpdateComboBox7Values(publicData);
                    dataManager.UpdateComboBox8Values(busyData);
                    dataManager.UpdateComboBox9Values(rogerData);
                    dataManager.SetComboBox1Value(1);
                }
            }
        }

        /// <summary>
        /// Passes a group array to the DataManager update method for its band and letter; any other
        /// band or letter does nothing. The same static array is passed each time and is refilled
        /// by the next read.
        /// </summary>
        private void UpdateFrequencies(string selectedType, string selectedLetter, string[] updatedFrequencies)
        {
            if (selectedType == "HF")
            {
                switch (selectedLetter)
                {
                    case "A":
                        dataManager.UpdateHFAFrequencies(updatedFrequencies);
                        break;
                    case "B":
                        dataManager.UpdateHFBFrequencies(updatedFrequencies);
                        break;
                    case "C":
                        dataManager.UpdateHFCFrequencies(updatedFrequencies);
                        break;
                    case "D":
                        dataManager.UpdateHFDFrequencies(updatedFrequencies);
                        break;
                    case "E":
                        dataManager.UpdateHFEFrequencies(updatedFrequencies);
                        break;
                    case "F":
                        dataManager.UpdateHFFFrequencies(updatedFrequencies);
                        break;
                    case "G":
                        dataManager.UpdateHFGFrequencies(updatedFrequencies);
                        break;
                    case "H":
                        dataManager.UpdateHFHFrequencies(updatedFrequencies);
                        break;
                }
            }
            else if (selectedType == "10M")
            {
                switch (selectedLetter)
                {
                    case "A":
                        dataManager.Update10MAFrequencies(updatedFrequencies);
                        break;
                    case "B":
                        dataManager.Update10MBFrequencies(updatedFrequencies);
                        break;
                    case "C":
                        dataManager.Update10MCFrequencies(updatedFrequencies);
                        break;
                    case "D":
                        dataManager.Update10MDFrequencies(updatedFrequencies);
                        break;
                    case "E":
                        dataManager.Update10MEFrequencies(updatedFrequencies);
                        break;
                    case "F":
                        dataManager.Update10MFFrequencies(updatedFrequencies);
                        break;
                    case "G":
                        dataManager.Update10MGFrequencies(updatedFrequencies);
                        break;
                    case "H":
                        dataManager.Update10MHFrequencies(updatedFrequencies);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds and sends the write frame for block channelNumber. The frame starts as the
        /// header, sixteen 0xFF data bytes and 0x06. A block with nothing to store goes out like
        /// that, while the numbered cases below replace data bytes. The checksum and hex conversion
        /// at the end run for every block.
        /// </summary>
        private void ChannelParameterWriteDataPreparation()
        {
            // 清空写入数据数组
            Array.Clear(channelDataWrite, 0, channelDataWrite.Length);
            Array.Clear(channelDataPublicWrite, 0, channelDataPublicWrite.Length);
            // 计算地址：频道号乘以16
            int address = channelNumber * 16;

            // 准备写入数据包头部
            channelDataWrite[0] = 0x57;
            channelDataWrite[1] = (byte)(address >> 8);
            channelDataWrite[2] = (byte)(address);
            channelDataWrite[3] = 0x10;

            //设置数据包结尾标志
            channelDataWrite[21] = 0x06;
            for (int i = 4; i <= 19; i++)
            {
                channelDataWrite[i] = 0xFF;
            }

            // Block 0 takes one snapshot of the five per-channel values for all 960 channels and
            // of the 24 group switches. Every later block encodes from these static copies, so
            // edits made in the UI during the transfer are not sent.
            if (channelNumber == 0)
            {
                for (int i = 0; i < 960; i++)
                {
                    tsqData[i] = dataManager.GetComboBox5Value(i);        //亚音频
                    repData[i] = dataManager.GetComboBox6Value(i);              //反转
                    publicData[i] = dataManager.GetComboBox7Value(i);           //加密
                    busyData[i] = dataManager.GetComboBox8Value(i);             //禁带
                    rogerData[i] = dataManager.GetComboBox9Value(i);            //OILG
                }

                for (int i = 0; i < 24; i++)
                {
                    GroupValidSwitch[i] = (byte)dataManager.GetComboBox3Value(i);
                }
            }

            // 如果 channelNumber 小于 960, 设置当前频道的频率数据
            if (channelNumber < 960)
            {
                // Channel ids are 1-based text, so block n looks up Id "n + 1". A missing channel
                // and one with a null frequency both count as empty, and an empty channel keeps
                // the 0xFF fill, which the reader decodes as unused.
                int targetChannelNumber = channelNumber + 1;
                string ChannelFrequency = dataManager.GetAllChannelInfos().Find(c => c.Id == targetChannelNumber.ToString())?.Frequency ?? "";

                if (ChannelFrequency != "")
                {
                    ChannelDataSetup(ChannelFrequency);
                }
            }

            //custom frequency//
            switch (channelNumber)
            {
                // Blocks 960 to 964 get fixed frequency pairs through DebugFrequencyAdd; the
                // reader does not decode these blocks.
                case 960:
                    DebugFrequencyAdd("25.5000", "24.0000", 0x16, 2);
                    break;
                case 961:
                    DebugFrequencyAdd("24.7500", "24.2500", 0x16, 2);
                    break;
                case 962:
                    DebugFrequencyAdd("24.5000", "25.0000", 0x16, 2);
                    break;
                case 963:
                    DebugFrequencyAdd("25.2500", "16.5000", 0x16, 2);
                    break;
                case 964:
                    DebugFrequencyAdd("17.7500", "32.7500", 0x16, 2);
                    break;
            }

            //手咪参数设置
            if (channelNumber == 976)
            {
                // Block 976 carries the mode value and the 24 group switches from the block-0
                // snapshot.
                BandAndChannelGroupSwitch(dataManager.GetComboBox1Value());
            }


            //测试用通道//
            if (channelNumber >= 977 && channelNumber <= 979)
            {
                // Blocks 977 to 979 are sent as sixteen zero data bytes; block 978 then gets one
                // value in [4] below.
                ChannelDataClear();
            }
            //第二波写频
            if (channelNumber == 978)
            {
                ChannelDataClear();
                // The ComboBox4 text is parsed as a double with the current culture, cast to a
                // byte and reduced by 1, so "5" is sent as 4 and the reader adds 1 back. A byte of
                // 0 wraps to 255.
                channelDataWrite[4] = (byte)Convert.ToDouble(dataManager.GetComboBox4Value());
                channelDataWrite[4] -= 1;
            }
            //通道分组1--4:A,B,C,D
            if (channelNumber == 980)
            {
                // Blocks 980 to 982 carry one presence bit per 10M channel, 320 bits across three
                // frames. The arrays are refilled here from the channel list, so the bits follow
                // the list rather than any earlier read.
                ChannelDataClear();

                var allChannels = dataManager.GetAllChannelInfos();

                for (int i = 0; i < 40; i++)
                {
                    string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                    a10m40ChannelFrequency[i] = ChannelFrequency;
                }
                for (int i = 40; i < 80; i++)
                {
                    string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                    b10m40ChannelFrequency[i - 40] = ChannelFrequency;
                }
                for (int i = 80; i < 120; i++)
                {
                    string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                    c10m40ChannelFrequency[i - 80] = ChannelFrequency;
                }
                for (int i = 120; i < 160; i++)
                {
                    string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                    d10m40ChannelFrequency[i - 120] = ChannelFrequency;
                }

                // ABCD packs group A into [4..8], B into [9..13], C into [14..18] and the first 8
                // entries of D into [19]; the rest of D goes into the next block.
                ChannelSwitchProcessingABCD(a10m40ChannelFrequency, b10m40ChannelFrequency, c10m40ChannelFrequency, d10m40ChannelFrequency);
            }

            //通道分组2--4:D,E,F,G
            if (channelNumber == 981)
            {
                ChannelDataClear();
                var allChannels = dataManager.GetAllChannelInfos();

                for (int i = 160; i < 200; i++)
                {
                    string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                    e10m40ChannelFrequency[i - 160] = ChannelFrequency;
                }
                for (int i = 200; i < 240; i++)
                {
                    string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                    f10m40ChannelFrequency[i - 200] = ChannelFrequency;
                }

                for (int i = 240; i < 280; i++)
                {
                    string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                    g10m40ChannelFrequency[i - 240] = ChannelFrequency;
                }

                // Uses d10m40ChannelFrequency as filled for block 980, so block 981 depends on
                // block 980 having been built earlier in the same pass. D's entries 8..39 fill
                // [4..7], E fills [8..12], F fills [13..17], and G's first 16 entries fill
                // [18..19].
                ChannelSwitchProcessingDEFG(d10m40ChannelFrequency, e10m40ChannelFrequency, f10m40ChannelFrequency, g10m40ChannelFrequency);
            }
            //通道分组3--4:G,H
            if (channelNumber == 982)
            {
                ChannelDataClear();
                var allChannels = dataManager.GetAllChannelInfos();

                for (int i = 280; i < 320; i++)
                {
                    string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                    h10m40ChannelFrequency[i - 280] = ChannelFrequency;
                }
                // Likewise, g10m40ChannelFrequency comes from block 981. G's entries 16..39 fill
                // [4..6] and H fills [7..11], leaving [12..19] at zero.
                ChannelSwitchProcessingGH(g10m40ChannelFrequency, h10m40ChannelFrequency);
            }
            if (channelNumber == 983)
            {
                ChannelDataClear();
            }
            //HF频点
            if (channelNumber >= 984 && channelNumber <= 986)
            {
                // Blocks 984 to 986 repeat the layout of blocks 980 to 982 for HF channels 321 to
                // 640. They reuse the 10M arrays as scratch, so after a write those arrays hold HF
                // texts, and blocks 985 and 986 rely on entries filled for the block just before.
                ChannelDataClear();
                if(channelNumber==984)
                {
                    var allChannels = dataManager.GetAllChannelInfos();

                    for (int i = 320; i < 360; i++)
                    {
                        string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                        a10m40ChannelFrequency[i - 320] = ChannelFrequency;
                    }
                    for (int i = 360; i < 400; i++)
                    {
                        string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                        b10m40ChannelFrequency[i - 360] = ChannelFrequency;
                    }

                    for (int i = 400; i < 440; i++)
                    {
                        string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                        c10m40ChannelFrequency[i - 400] = ChannelFrequency;
                    }
                    for (int i = 440; i < 480; i++)
                    {
                        string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                        d10m40ChannelFrequency[i - 440] = ChannelFrequency;
                    }

                    ChannelSwitchProcessingABCD(a10m40ChannelFrequency, b10m40ChannelFrequency, c10m40ChannelFrequency, d10m40ChannelFrequency);
                }
                if (channelNumber == 985)
                {
                    var allChannels = dataManager.GetAllChannelInfos();

                    for (int i = 480; i < 520; i++)
                    {
                        string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                        e10m40ChannelFrequency[i - 480] = ChannelFrequency;
                    }
                    for (int i = 520; i < 560; i++)
                    {
                        string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                        f10m40ChannelFrequency[i - 520] = ChannelFrequency;
                    }

                    for (int i = 560; i < 600; i++)
                    {
                        string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                        g10m40ChannelFrequency[i - 560] = ChannelFrequency;
                    }

                    ChannelSwitchProcessingDEFG(d10m40ChannelFrequency, e10m40ChannelFrequency, f10m40ChannelFrequency, g10m40ChannelFrequency);
                }
                if (channelNumber == 986)
                {
                    var allChannels = dataManager.GetAllChannelInfos();

                    for (int i = 600; i < 640; i++)
                    {
                        string ChannelFrequency = allChannels.Find(c => c.Id == (i + 1).ToString())?.Frequency ?? "";
                        h10m40ChannelFrequency[i - 600] = ChannelFrequency;
                    }

                    ChannelSwitchProcessingGH(g10m40ChannelFrequency, h10m40ChannelFrequency);
                }
            }
            if (channelNumber > 986 && channelNumber < 992)
            {
                ChannelDataClear();
            }

            //双守1音频/亚音频频率
            if (channelNumber == 992)
            {
                // Blocks 992 to 1007 carry four tone sets of four blocks each. The first block
                // holds the first rate table. The second holds the first time table plus rate
                // bytes 0..1 of the second rate table. The third holds rate bytes 2..15 of that
                // table plus time bytes 0..1 of the second time table. The fourth holds time bytes
                // 2..13.
                RBTone1FrequencyDataProcessing(dataManager.GetRBAudioRateData1());
            }
            //双守1亚音频时间
            if (channelNumber == 993)
            {
                RBTone1TimeDataProcessing(dataManager.GetRBAudioRateData2(), dataManager.GetRBsoundtimedata1());
            }
            //双守2音频/亚音频频率
            if (channelNumber == 994)
            {
                RBTone2FrequencyDataProcessing(dataManager.GetRBAudioRateData2(), dataManager.GetRBsoundtimedata2());
            }
            //双守2亚音频时间
            if (channelNumber == 995)
            {
                RBTone2TimeDataProcessing(dataManager.GetRBsoundtimedata2());
            }
            //授权码1音频/亚音频频率
            if (channelNumber == 996)
            {
                RBTone1FrequencyDataProcessing(dataManager.GetRBAudioRateData3());
            }
            //授权码1亚音频时间
            if (channelNumber == 997)
            {
                RBTone1TimeDataProcessing(dataManager.GetRBAudioRateData4(), dataManager.GetRBsoundtimedata3());
            }
            //授权码2音频/亚音频频率
            if (channelNumber == 998)
            {
                RBTone2FrequencyDataProcessing(dataManager.GetRBAudioRateData4(), dataManager.GetRBsoundtimedata4());
            }
            //授权码2亚音频时间
            if (channelNumber == 999)
            {
                RBTone2TimeDataProcessing(dataManager.GetRBsoundtimedata4());
            }
            //监听1音频/亚音频频率
            if (channelNumber == 1000)
            {
                RBTone1FrequencyDataProcessing(dataManager.GetRBAudioRateData5());
            }
            //监听1亚音频时间
            if (channelNumber == 1001)
            {
                RBTone1TimeDataProcessing(dataManager.GetRBAudioRateData6(), dataManager.GetRBsoundtimedata5());
            }
            //监听2音频/亚音频频率
            if (channelNumber == 1002)
            {
                RBTone2FrequencyDataProcessing(dataManager.GetRBAudioRateData6(), dataManager.GetRBsoundtimedata6());
            }
            //监听2亚音频时间
            if (channelNumber == 1003)
            {
                RBTone2TimeDataProcessing(dataManager.GetRBsoundtimedata6());
            }
            //遥控码1音频/亚音频频率
            if (channelNumber == 1004)
            {
                RBTone1FrequencyDataProcessing(dataManager.GetRBAudioRateData7());
            }
            //遥控码1亚音频时间
            if (channelNumber == 1005)
            {
                RBTone1TimeDataProcessing(dataManager.GetRBAudioRateData8(), dataManager.GetRBsoundtimedata7());
            }
            //遥控码2音频/亚音频频率
            if (channelNumber == 1006)
            {
                RBTone2FrequencyDataProcessing(dataManager.GetRBAudioRateData8(), dataManager.GetRBsoundtimedata8());
            }
            //遥控码2亚音频时间
            if (channelNumber == 1007)
            {
                RBTone2TimeDataProcessing(dataManager.GetRBsoundtimedata8());
            }
            //扩展功能数据
            if (channelNumber == 1008)
            {
                // The four checkbox states become bits 0x01, 0x20, 0x40 and 0x04 of one byte;
                // boxes 1 and 4 ticked give 0x05.
                optionalFunctionOtherData = 0;
                if (dataManager.GetCheckBox1Optfeats() != 0)
                {
                    optionalFunctionOtherData = (byte)(optionalFunctionOtherData | 0x01);
                }
                if (dataManager.GetCheckBox2Optfeats() != 0)
                {
                    optionalFunctionOtherData = (byte)(optionalFunctionOtherData | 0x20);
                }
                if (dataManager.GetCheckBox3Optfeats() != 0)
                {
                    optionalFunctionOtherData = (byte)(optionalFunctionOtherData | 0x40);
                }
                if (dataManager.GetCheckBox4Optfeats() != 0)
                {
                    optionalFunctionOtherData = (byte)(optionalFunctionOtherData | 0x04);
                }

                timeoutTimerData = dataManager.GetComboBox1Valueop();
                busyCommonData = dataManager.GetComboBox5Valueop();
                rogerCommonData = dataManager.GetComboBox6Valueop();
                double tempData;
                // The text is read with the invariant culture and multiplied by 10, so "13.5"
                // becomes 135. Values outside 0..255 fall back to 170, 90 and 99 for the three
                // fields. Text that is not a number throws, and the handler in Sp1_DataReceived
                // ends the session.
                tempData = Convert.ToDouble(dataManager.RetrieveTextBoxContent("textBox3"), CultureInfo.InvariantCulture) * 10;
                if (tempData < 0 || tempData > 255)
                {
                    batteryVoltageProtectionMaxData = 170;
                }
                else
                {
                    batteryVoltageProtectionMaxData = Convert.ToByte(tempData);
                }
                tempData = Convert.ToDouble(dataManager.RetrieveTextBoxContent("textBox2"), CultureInfo.InvariantCulture) * 10;
                if (tempData < 0 || tempData > 255)
                {
                    batteryVoltageProtectionMinData = 90;
                }
                else
                {
                    batteryVoltageProtectionMinData = Convert.ToByte(tempData);
                }
                tempData = Convert.ToDouble(dataManager.RetrieveTextBoxContent("textBox4"), CultureInfo.InvariantCulture) * 10;
                if (tempData < 0 || tempData > 255)
                {
                    swrMaxData = 99;
                }
                else
                {
                    swrMaxData = Convert.ToByte(tempData);
                }
                OptionalFunctionData1Processing();
            }
            //偏移值
            if (channelNumber == 1009)
            {
                // int.Parse uses the current culture and throws on text that is not an integer,
                // which ends the session the same way.
                transmitOffsetData = int.Parse(dataManager.RetrieveTextBoxContent("textBox1"));
                OptionalFunctionData2Processing();
            }
            //首次写频数据收尾
            if (channelNumber == 1013)
            {
                // Block 1013 carries three settings in [4..6]; it is the last block the reader
                // decodes.
                channelDataWrite[4] = dataManager.GetComboBox2Valueop();
                channelDataWrite[5] = dataManager.GetComboBox3Valueop();
                channelDataWrite[6] = dataManager.GetComboBox4Valueop();
            }
            //设置校验
            channelDataWrite[20] = 0;
            for (int i = 1; i <= 19; i++)
            {
                channelDataWrite[20] += channelDataWrite[i];
            }
            //发送数据//
            string strTemp = BitConverter.ToString(channelDataWrite).Replace("-", "");
            SerialSendDatas(strTemp);
        }

        /// <summary>
        /// Lays out block 1008 from the values captured just before. [4] is 0x88 ORed with the
        /// feature bits, with 0x04 then cleared; that 0x04 bit goes to [8] instead. Feature bits
        /// 0x05 give [4] = 0x8D &amp; 0xFB = 0x89 and [8] = 0x04. [5..6] are fixed at 0x1A and
        /// 0x05, and [11] and [15..19] are 0xFF.
        /// </summary>
        private static void OptionalFunctionData1Processing()
        {
            ChannelDataClear();
            channelDataWrite[4] = 0x88;
            channelDataWrite[4] = BitOr(channelDataWrite[4], optionalFunctionOtherData);
            channelDataWrite[4] = BitAnd(channelDataWrite[4], 0xFB);
            channelDataWrite[5] = 0x1A;
            channelDataWrite[6] = 0x05;
            channelDataWrite[7] = timeoutTimerData;
            if ((optionalFunctionOtherData & 0x04) == 0x04)
            {
                channelDataWrite[8] = BitOr(channelDataWrite[8], 0x04);
            }
            channelDataWrite[9] = busyCommonData;
            channelDataWrite[10] = rogerCommonData;
            channelDataWrite[11] = 0xFF;
            channelDataWrite[12] = batteryVoltageProtectionMaxData;
            channelDataWrite[13] = batteryVoltageProtectionMinData;
            channelDataWrite[14] = swrMaxData;
            channelDataWrite[15] = 0xFF;
            channelDataWrite[16] = 0xFF;
            channelDataWrite[17] = 0xFF;
            channelDataWrite[18] = 0xFF;
            channelDataWrite[19] = 0xFF;
        }

        /// <summary>
        /// Splits the offset into a low byte in [8] and a high byte in [9]: 600 = 0x0258 gives 0x58
        /// and 0x02. Nothing is cleared first, so the other data bytes keep the 0xFF fill from the
        /// start of the frame. The byte casts drop any bits above the low 16.
        /// </summary>
        private static void OptionalFunctionData2Processing()
        {
            channelDataWrite[8] = (byte)BitAndint(transmitOffsetData, 0xFF);
            channelDataWrite[9] = (byte)RightShift(transmitOffsetData, 8);
        }

        private static int BitAndint(int value1, int value2)
        {
            return value1 & value2;
        }

        private static int RightShift(int value, int positions)
        {
            return value >> positions;
        }

        private static byte BitAnd(byte value1, byte value2)
        {
            return (byte)(value1 & value2);
        }

        /// <summary>
        /// Copies all 16 rate bytes into [4..19]; the source needs at least 16 entries or the copy
        /// throws.
        /// </summary>
        private static void RBTone1FrequencyDataProcessing(byte[] rbToneFrequencyData1)
        {
            ChannelDataClear();
            int c = 4;
            for (int i = 0; i <= 15; i++)
            {
                channelDataWrite[c] = rbToneFrequencyData1[i];
                c++;
            }
        }
        /// <summary>
        /// Puts fourteen time bytes into [4..17], then rate bytes 0 and 1 of the set's second rate
        /// table into [18..19]. ProcessRBTone1TimeData reverses this on read.
        /// </summary>
        private static void RBTone1TimeDataProcessing(byte[] rbToneFrequencyData2, byte[] rbToneTimeData1)
        {
            ChannelDataClear();
            int c = 4;
            for (int i = 0; i <= 13; i++)
            {
                channelDataWrite[c] = rbToneTimeData1[i];
                c++;
            }
            channelDataWrite[18] = rbToneFrequencyData2[0];
            channelDataWrite[19] = rbToneFrequencyData2[1];
        }
        /// <summary>
        /// Puts rate bytes 2..15 of the second rate table into [4..17] and time bytes 0..1 of the
        /// second time table into [18..19].
        /// </summary>
        private static void RBTone2FrequencyDataProcessing(byte[] rbToneFrequencyData2, byte[] rbToneTimeData2)
        {
            ChannelDataClear();
            int c = 4;
            for (int i = 2; i <= 15; i++)
            {
                channelDataWrite[c] = rbToneFrequencyData2[i];
                c++;
            }
            channelDataWrite[18] = rbToneTimeData2[0];
            channelDataWrite[19] = rbToneTimeData2[1];
        }
        /// <summary>
        /// Puts time bytes 2..13 into [4..15] and then sets [16..19] to 0xFF after the clear, so
        /// unlike the other three tone blocks this one does not end in zeros.
        /// </summary>
        private static void RBTone2TimeDataProcessing(byte[] rbToneTimeData2)
        {
            ChannelDataClear();
            int c = 4;
            for (int i = 2; i <= 13; i++)
            {
                channelDataWrite[c] = rbToneTimeData2[i];
                c++;
            }
            channelDataWrite[16] = 0xFF;
            channelDataWrite[17] = 0xFF;
            channelDataWrite[18] = 0xFF;
            channelDataWrite[19] = 0xFF;

        }

        /// <summary>
        /// Each non-empty entry sets one bit, with channels running from bit 0 of the lowest byte
        /// upward. G starts at entry 16 because entries 0..15 went into the DEFG block. If only G
        /// entries 16 and 18 are non-empty, [4] = 0x05. A null entry sets its bit, since only ""
        /// leaves it clear; the callers fill the arrays from the channel list first, using "" for
        /// anything missing.
        /// </summary>
        private static void ChannelSwitchProcessingGH(string[] gChannelFrequency, string[] hChannelFrequency)
        {
            ChannelDataClear();
            int gChannelCount = 16;
            for (int j = 4; j <= 6; j++)
            {
                for (int l = 0; l <= 7; l++)
                {
                    if (gChannelFrequency[gChannelCount] != "")
                    {
                        channelDataWrite[j] = BitOr(channelDataWrite[j], LeftShift(1, l));
                    }
                    gChannelCount++;
                }
            }
            gChannelCount = 0;
            for (int j = 7; j <= 11; j++)
            {
                for (int l = 0; l <= 7; l++)
                {
                    if (hChannelFrequency[gChannelCount] != "")
                    {
                        channelDataWrite[j] = BitOr(channelDataWrite[j], LeftShift(1, l));
                    }
                    gChannelCount++;
                }
            }
        }
        /// <summary>
        /// D starts at entry 8 because ABCD put entries 0..7 into its last byte. The four bit runs,
        /// 32 + 40 + 40 + 16 bits, fill [4..19] completely.
        /// </summary>
        private static void ChannelSwitchProcessingDEFG(string[] dChannelFrequency, string[] eChannelFrequency, string[] fChannelFrequency, string[] gChannelFrequency)
        {
            ChannelDataClear();
            int dChannelCount = 8;
            for (int j = 4; j <= 7; j++)
            {
                for (int l = 0; l <= 7; l++)
                {
                    if (dChannelFrequency[dChannelCount] != "")
                    {
                        channelDataWrite[j] = BitOr(channelDataWrite[j], LeftShift(1, l));
                    }
                    dChannelCount++;
                }
            }
            dChannelCount = 0;
            for (int j = 8; j <= 12; j++)
            {
                for (int l = 0; l <= 7; l++)
                {
                    if (eChannelFrequency[dChannelCount] != "")
                    {
                        channelDataWrite[j] = BitOr(channelDataWrite[j], LeftShift(1, l));
                    }
                    dChannelCount++;
                }
            }
            dChannelCount = 0;
            for (int j = 13; j <= 17; j++)
            {
                for (int l = 0; l <= 7; l++)
                {
                    if (fChannelFrequency[dChannelCount] != "")
                    {
                        channelDataWrite[j] = BitOr(channelDataWrite[j], LeftShift(1, l));
                    }
                    dChannelCount++;
                }
            }
            dChannelCount = 0;
            for (int j = 18; j <= 19; j++)
            {
                for (int l = 0; l <= 7; l++)
                {
                    if (gChannelFrequency[dChannelCount] != "")
                    {
                        channelDataWrite[j] = BitOr(channelDataWrite[j], LeftShift(1, l));
                    }
                    dChannelCount++;
                }
            }
        }
        /// <summary>
        /// Bit runs of 40 + 40 + 40 + 8 fill [4..19]. If A entries 0, 1 and 9 are non-empty, [4] =
        /// 0x03 and [5] = 0x02.
        /// </summary>
        private static void ChannelSwitchProcessingABCD(string[] aChannelFrequency, string[] bChannelFrequency, string[] cChannelFrequency, string[] dChannelFrequency)
        {
            ChannelDataClear();
            int aChannelCount = 0;
            for (int j = 4; j <= 8; j++)
            {
                for (int l = 0; l <= 7; l++)
                {
                    if (aChannelFrequency[aChannelCount] != "")
                    {
                        channelDataWrite[j] = BitOr(channelDataWrite[j], LeftShift(1, l));
                    }
                    aChannelCount++;
                }
            }

            aChannelCount = 0;
            for (int j = 9; j <= 13; j++)
            {
                for (int l = 0; l <= 7; l++)
                {
                    if (bChannelFrequency[aChannelCount] != "")
                    {
                        channelDataWrite[j] = BitOr(channelDataWrite[j], LeftShift(1, l));
                    }
                    aChannelCount++;
                }
            }

            aChannelCount = 0;
            for (int j = 14; j <= 18; j++)
            {
                for (int l = 0; l <= 7; l++)
                {
                    if (cChannelFrequency[aChannelCount] != "")
                    {
                        channelDataWrite[j] = BitOr(channelDataWrite[j], LeftShift(1, l));
                    }
                    aChannelCount++;
                }
            }

            aChannelCount = 0;
            for (int l = 0; l <= 7; l++)
            {
                if (dChannelFrequency[aChannelCount] != "")
                {
                    channelDataWrite[19] = BitOr(channelDataWrite[19], LeftShift(1, l));
                }
                aChannelCount++;
            }
        }

        /// <summary>
        /// Zeroes the 16 data bytes [4..19] and leaves the header, checksum slot and end byte as
        /// they are. The encoders that call it build their block from zeros instead of the 0xFF
        /// fill.
        /// </summary>
        private static void ChannelDataClear()
        {
            for (int i = 4; i < 20; i++)
            {
                channelDataWrite[i] = 0;
            }
        }

        /// <summary>
        /// [4] takes the mode value, [5] a fixed 3, and [6..8] the 24 group switches from the
        /// block-0 snapshot as bits, lowest switch first. [13] is 0xFF, [14] is 3, and the rest is
        /// zero. A switch counts only when its entry is exactly 1. ProcessGroupSwitchData reads
        /// [6..8] back.
        /// </summary>
        private static void BandAndChannelGroupSwitch(byte ModeSelectedData)
        {
            channelDataWrite[4] = ModeSelectedData;
            channelDataWrite[5] = 3;
            for (int i = 6; i <= 19; i++)
            {
                channelDataWrite[i] = 0;
            }
            for (int l = 0; l <= 7; l++)
            {
                if (GroupValidSwitch[l] == 1)
                {
                    channelDataWrite[6] = BitOr(channelDataWrite[6], LeftShift(1, l));
                }
            }
            for (int l = 8; l <= 15; l++)
            {
                if (GroupValidSwitch[l] == 1)
                {
                    channelDataWrite[7] = BitOr(channelDataWrite[7], LeftShift(1, l - 8));
                }
            }
            for (int l = 16; l <= 23; l++)
            {
                if (GroupValidSwitch[l] == 1)
                {
                    channelDataWrite[8] = BitOr(channelDataWrite[8], LeftShift(1, l - 16));
                }
            }
            channelDataWrite[13] = 0xFF;
            channelDataWrite[14] = 3;
        }

        /// <summary>
        /// Encodes text2 first and copies its three BCD bytes from [4..6] to [12..14], then encodes
        /// text1 into [4..6], so the order of the two conversions matters. "24.0000" gives 0x24
        /// 0x00 0x00 high first, so [12] = 0x00, [13] = 0x00, [14] = 0x24. The last two arguments
        /// go to [7]/[8] and again to [15]/[16]; [9..11] and [17..19] keep the 0xFF fill.
        /// </summary>
        private static void DebugFrequencyAdd(string text1, string text2, int functionSwitch, int rbToneSelect)
        {
            FrequencyDataConversion((int)(Convert.ToDouble(text2, CultureInfo.InvariantCulture) * 10000));
            int d = 12;
            for (int i = 4; i <= 6; i++)
            {
                channelDataWrite[d] = channelDataWrite[i];
                d++;
            }
            FrequencyDataConversion((int)(Convert.ToDouble(text1, CultureInfo.InvariantCulture) * 10000));
            channelDataWrite[7] = (byte)functionSwitch;
            channelDataWrite[8] = (byte)rbToneSelect;
            channelDataWrite[15] = (byte)functionSwitch;
            channelDataWrite[16] = (byte)rbToneSelect;
        }

        /// <summary>
        /// Encodes one channel's frequency and flags into the frame. The text is read with the
        /// invariant culture, multiplied by 10000 and rounded half away from zero, so "26.965"
        /// becomes 269650; a result of 0 leaves the 0xFF fill untouched. Flags come from the
        /// block-0 snapshot at index channelNumber. Tone values 1..38 set bit 0x10 with value − 1
        /// in [9], and values above 38 set bit 0x20 with value − 39 in [11].
        /// </summary>
        private static void ChannelDataSetup(string channelFrequencyData)
        {
                double v1;
                v1 = Math.Round(Convert.ToDouble(channelFrequencyData, CultureInfo.InvariantCulture) * 10000, MidpointRounding.AwayFromZero);
                if (v1 != 0)
                {
                    FrequencyDataConversion((int)v1);
                    channelDataWrite[15] = 0;   //亚音频反转等参数
                    channelDataWrite[9] = 0;    //接收亚音频
                    channelDataWrite[11] = 0;   //发射亚音频
                    channelDataWrite[7] = 0;    //RBTone1FunctionSwitch
                    channelDataWrite[8] = 0;    //RBTone1Select
                    if (tsqData[channelNumber] != 0)
                    {
                        if (tsqData[channelNumber] > 38)
                        {
                            channelDataWrite[15] = BitOr(channelDataWrite[15], 0x20);
                            channelDataWrite[11] = (byte)(tsqData[channelNumber] - 39);
                        }
                        else
                        {
                            channelDataWrite[15] = BitOr(channelDataWrite[15], 0x10);
                            channelDataWrite[9] = (byte)(tsqData[channelNumber] - 1);
                        }
                    }
                    // Reverse values are encoded only for blocks below 640; for blocks 640 to 959,
                    // bits 0x04 and 0x08 stay clear.
                    if (channelNumber < 640)
                    {
                        if (repData[channelNumber] == 1)
                        {
                            channelDataWrite[15] = BitOr(channelDataWrite[15], 0x04);
                        }
                        if (repData[channelNumber] == 2)
                        {
                            channelDataWrite[15] = BitOr(channelDataWrite[15], 0x08);
                        }
                    }
                    if (publicData[channelNumber] == 1)
                    {
                        channelDataWrite[15] = BitOr(channelDataWrite[15], 0x80);
                    }
                    if (busyData[channelNumber] == 1)
                    {
                        channelDataWrite[15] = BitOr(channelDataWrite[15], 0x01);
                    }
                    // [16] takes the roger value unchanged. The bytes not set here, [10], [12..14]
                    // and [17..19], keep the 0xFF fill.
                    channelDataWrite[16] = rogerData[channelNumber];
                }
        }

        /// <summary>
        /// Turns an integer of up to six decimal digits into three packed-BCD bytes and writes them
        /// high byte first into [6], [5] and [4]. 269650 gives the digits 2 6 9 6 5 0 and the bytes
        /// 0x26 0x96 0x50, so [6] = 0x26, [5] = 0x96 and [4] = 0x50. Inputs must stay below
        /// 1,000,000 for each nibble to hold a single digit.
        /// </summary>
        private static void FrequencyDataConversion(int b)
        {
            channelDataPublicWrite[0] = (byte)(b / 100000);
            b = b % 100000;
            channelDataPublicWrite[1] = (byte)(b / 10000);
            b = b % 10000;
            channelDataPublicWrite[2] = (byte)(b / 1000);
            b = b % 1000;
            channelDataPublicWrite[3] = (byte)(b / 100);
            b = b % 100;
            channelDataPublicWrite[4] = (byte)(b / 10);
            b = b % 10;
            channelDataPublicWrite[5] = (byte)b;
            channelDataPublicWrite[0] = LeftShift(channelDataPublicWrite[0], 4);
            channelDataPublicWrite[0] = BitOr(channelDataPublicWrite[0], channelDataPublicWrite[1]);
            channelDataPublicWrite[1] = LeftShift(channelDataPublicWrite[2], 4);
            channelDataPublicWrite[1] = BitOr(channelDataPublicWrite[1], channelDataPublicWrite[3]);
            channelDataPublicWrite[2] = LeftShift(channelDataPublicWrite[4], 4);
            channelDataPublicWrite[2] = BitOr(channelDataPublicWrite[2], channelDataPublicWrite[5]);
            int d = 6;
            for (int i = 0; i <= 2; i++)
            {
                channelDataWrite[d] = channelDataPublicWrite[i];
                d--;
            }
        }

        /// <summary>
        /// The result is cut to 8 bits, so any bits shifted past bit 7 are lost.
        /// </summary>
        private static byte LeftShift(byte value, int shift)
        {
            return (byte)(value << shift);
        }

        private static byte BitOr(byte value1, byte value2)
        {
            return (byte)(value1 | value2);
        }

        #region 窗体设计代码

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(spComForm));
            this.btnCpsRead = new System.Windows.Forms.Button();
            this.btnCpsWrite = new System.Windows.Forms.Button();
            this.btnCpsCancel = new System.Windows.Forms.Button();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.serialTimer1 = new System.Windows.Forms.Timer(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pictureBox15 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCpsRead
            // 
            this.btnCpsRead.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCpsRead.Location = new System.Drawing.Point(39, 80);
            this.btnCpsRead.Name = "btnCpsRead";
            this.btnCpsRead.Size = new System.Drawing.Size(75, 23);
            this.btnCpsRead.TabIndex = 1;
            this.btnCpsRead.Text = "CpsRead";
            this.btnCpsRead.UseVisualStyleBackColor = true;
            this.btnCpsRead.Click += new System.EventHandler(this.BtnCpsRead_Click);
            // 
            // btnCpsWrite
            // 
            this.btnCpsWrite.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCpsWrite.Location = new System.Drawing.Point(30, 80);
            this.btnCpsWrite.Name = "btnCpsWrite";
            this.btnCpsWrite.Size = new System.Drawing.Size(75, 23);
            this.btnCpsWrite.TabIndex = 2;
            this.btnCpsWrite.Text = "CpsWrite";
            this.btnCpsWrite.UseVisualStyleBackColor = true;
            this.btnCpsWrite.Click += new System.EventHandler(this.BtnCpsWrite_Click);
            // 
            // btnCpsCancel
            // 
            this.btnCpsCancel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCpsCancel.Location = new System.Drawing.Point(400, 80);
            this.btnCpsCancel.Name = "btnCpsCancel";
            this.btnCpsCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCpsCancel.TabIndex = 3;
            this.btnCpsCancel.Text = "Cancel";
            this.btnCpsCancel.UseVisualStyleBackColor = true;
            this.btnCpsCancel.Click += new System.EventHandler(this.BtnCpsCancel_Click);
            // 
            // serialTimer1
            // 
            this.serialTimer1.Tick += new System.EventHandler(this.SerialTimer1_Tick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(269, 65);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 14);
            this.label1.TabIndex = 4;
            this.label1.Text = "label1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(212, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 14);
            this.label2.TabIndex = 5;
            this.label2.Text = "完成进度:";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.flowLayoutPanel1.Controls.Add(this.pictureBox15);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 24);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 5, 5, 5);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(476, 26);
            this.flowLayoutPanel1.TabIndex = 55;
            // 
            // pictureBox15
            // 
            this.pictureBox15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox15.BackColor = System.Drawing.Color.Gainsboro;
            this.pictureBox15.Location = new System.Drawing.Point(0, 5);
            this.pictureBox15.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox15.Name = "pictureBox15";
            this.pictureBox15.Size = new System.Drawing.Size(1, 90);
            this.pictureBox15.TabIndex = 14;
            this.pictureBox15.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.Blue;
            this.pictureBox1.Location = new System.Drawing.Point(14, 26);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(13, 22);
            this.pictureBox1.TabIndex = 55;
            this.pictureBox1.TabStop = false;
            // 
            // spComForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 121);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCpsCancel);
            this.Controls.Add(this.btnCpsWrite);
            this.Controls.Add(this.btnCpsRead);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "spComForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SerialPortForm";
            this.Load += new System.EventHandler(this.spComForm_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCpsCancel;
        private System.IO.Ports.SerialPort serialPort1;
        public System.Windows.Forms.Button btnCpsRead;
        public System.Windows.Forms.Button btnCpsWrite;
        private System.Windows.Forms.Timer serialTimer1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.PictureBox pictureBox15;
        private System.Windows.Forms.PictureBox pictureBox1;
        #endregion
    }
}
