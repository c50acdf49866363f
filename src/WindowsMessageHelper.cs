using System;
using System.Runtime.InteropServices;

namespace GmailForWin7
{
    /// <summary>
    /// Lets a second copy of the program pass a command line request on to the running window.
    /// </summary>
    public static class WindowsMessageHelper
    {
        private const int WM_APP = 0x8000;
        public const int CheckNowMsgId = WM_APP + 1;
        public const int ShowSettingsMsgId = WM_APP + 2;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "SendMessage")]
        private static extern IntPtr SendWindowMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public static void SendMessage(string windowTitle, int msgId)
        {
            IntPtr hWnd = FindWindow(null, windowTitle);
            if (IntPtr.Zero != hWnd)
            {
                SendWindowMessage(hWnd, msgId, IntPtr.Zero, IntPtr.Zero);
            }
        }
    }
}
