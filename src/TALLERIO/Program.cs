/*
 * Entry point: it picks a message language from the current culture, then uses a named system
 * mutex so that only the first running copy opens MainForm, while any later launch shows a notice
 * and exits.
 */
using System;
using System.Globalization;
namespace TALLERIO
{
    static class Program
    {
        private static int LanguageNum;//0:EN,1:CH...

        public const string MutexId = "TALLERIO.yourcompany.yourapp";
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Any Chinese culture, whatever its region, gives 1; in this class the value only
            // chooses the text of the notice below.
            if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "zh")
            {
                LanguageNum = 1;
            }
            else
            {
                LanguageNum = 0;
            }

            // isNewInstance is true only when this call created the named mutex. The using block
            // holds the mutex for the whole of Application.Run, so copies started in the meantime
            // find it already existing.
            using (var mutex = new System.Threading.Mutex(true, MutexId, out bool isNewInstance))
            {
                if (isNewInstance)
                {
                    System.Windows.Forms.Application.EnableVisualStyles();
                    System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                    System.Windows.Forms.Application.Run(new EvneRia.MainForm());
                }
                else
                {
                    // 弹出提示消息
                    System.Windows.Forms.MessageBox.Show(LanguageNum == 0 ? "An instance of the application is already running." : "应用程序已经在运行。",
                                                         LanguageNum == 0 ? "Application Running" : "应用程序运行",
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
        }
    }
}
