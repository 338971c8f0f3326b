/*
 * Declares the user32 calls that find a top-level window by class name or title and send it a
 * WM_COPYDATA message carrying a COPYDATASTRUCT; SendMessage waits until the target window has
 * handled the message.
 */
using System;
using System.Runtime.InteropServices;

namespace GALDALIA.FenraRen.Plugin.PInvoke
{
    public class Win32
    {
        public const int WM_COPYDATA = 0x004A;

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref COPYDATASTRUCT lParam);
    }
}
