/*
 * Starts the program: loads the log4net settings, sets up WinForms rendering, initializes
 * CookieCommon and runs the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace MILELOR.MainFrame
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            CookieCommon.Init();
            Application.Run(new xfrmMain());
        }
    }
}
