using System.Drawing;
using System.Windows.Forms;

namespace TALLERIO
{
    /// <summary>
    /// What the three panels share: a fixed child window that fits, cascaded, in ChSetForm's Panel2.
    /// </summary>
    public class StorePanel : Form
    {
        protected StorePanel(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(774, 196);
        }
    }
}
