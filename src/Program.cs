/*
 * Runs GmailMain in the first launched process only; any later launch starts no window and just
 * forwards its command-line request through WindowsMessageHelper.
 */
using System;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using GmailForWin7.Properties;

namespace GmailForWin7
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main( string[] args )
        {
            // createdNew is true only when no other process already has a mutex of this name, and
            // the first instance holds it while Application.Run lasts.
            Mutex mutex = new Mutex( true, "GmailForWin7", out bool createdNew );
            using (mutex)
            {
                if (createdNew)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new GmailMain());
                }
                else
                {
                    HandleCmdLineArgs(args);
                }
            }

        }

        public static void HandleCmdLineArgs(string[] args)
        {
            if (args.Length >= 1)
            {
                // Only the first argument is examined; unrecognised values or no arguments send
                // nothing.
                switch (args[0])
                {
                    case "CheckNow":
                        WindowsMessageHelper.SendMessage(GmailMain.FormTitle, WindowsMessageHelper.CheckNowMsgId);
                        break;
                    case "Settings":
                        WindowsMessageHelper.SendMessage(GmailMain.FormTitle, WindowsMessageHelper.ShowSettingsMsgId);
                        break;
                }
            }
        }


    }
}
