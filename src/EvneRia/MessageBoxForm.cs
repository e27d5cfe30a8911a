/*
 * Shows a one-button message dialog. The caller sets the static MsgString1 before the form loads.
 * Load shows it and sets MsgOnFlag to 1, and the button click resets the flag to 0 before closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvneRia
{
    public class MessageBoxForm : Form
    {
        public static String MsgString1;
        public static int MsgOnFlag;

        private IContainer components;
        private Button btnMsgBox;
        private Label lbMsgBox;

        public MessageBoxForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so it overrides the designer's ShowIcon = false.
            ShowIcon = true;
        }

        private void MessageBoxForm_Load(object sender, EventArgs e)
        {
            lbMsgBox.Text = MsgString1;

            // Column 0 of the language row holds the button caption.
            btnMsgBox.Text = MainForm.MsgCommon_ChEn[MainForm.LanguageNum, 0];

            MsgOnFlag = 1;
        }

        private void btnMsgBox_Click(object sender, EventArgs e)
        {
            MsgOnFlag = 0;
            // Mono ends a modal loop only on Close, not when the form is disposed.
            Close();
            // ControlBox is false, so this button is the dialog's only way to close.
            Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MessageBoxForm));
            btnMsgBox = new Button();
            lbMsgBox = new Label();
            SuspendLayout();
            // 
            // btnMsgBox
            // 
            btnMsgBox.Location = new Point(183, 78);
            btnMsgBox.Name = "btnMsgBox";
            btnMsgBox.Size = new Size(75, 23);
            btnMsgBox.TabIndex = 0;
            btnMsgBox.Text = "button1";
            btnMsgBox.UseVisualStyleBackColor = true;
            btnMsgBox.Click += new EventHandler(btnMsgBox_Click);
            // 
            // lbMsgBox
            // 
            lbMsgBox.AutoSize = true;
            lbMsgBox.Location = new Point(29, 27);
            lbMsgBox.Name = "lbMsgBox";
            lbMsgBox.Size = new Size(41, 12);
            lbMsgBox.TabIndex = 1;
            lbMsgBox.Text = "label1";
            // 
            // MessageBoxForm
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(279, 113);
            ControlBox = false;
            Controls.Add(lbMsgBox);
            Controls.Add(btnMsgBox);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "MessageBoxForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "TALLERIO";
            Load += new EventHandler(MessageBoxForm_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
