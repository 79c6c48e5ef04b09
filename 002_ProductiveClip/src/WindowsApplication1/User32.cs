/*
 * Declares P/Invoke entry points into user32.dll and kernel32.dll for clipboard-viewer chaining,
 * message sending, global hotkeys, caret display and Windows hooks. The class keeps no state, so
 * callers must pair each registration with its release: SetClipboardViewer with
 * ChangeClipboardChain, RegisterHotKey with UnregisterHotKey, SetWindowsHookEx with
 * UnhookWindowsHookEx.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace WindowsApplication1
{
    public class User32 {
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetClipboardViewer(IntPtr hWnd);
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        public static extern bool RegisterHotKey(IntPtr hWnd,int id,int keyModifiers,Keys vlc);
        [DllImport("user32.dll")]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);
        [DllImport("user32.dll")]
        public static extern long ShowCaret(IntPtr hwnd);
        [DllImport("user32.dll")]
        public static extern long HideCaret(IntPtr hwnd);
        /// <summary>
        /// Returns the hook handle as an int, which UnhookWindowsHookEx and CallNextHookEx take
        /// back; the HookProc delegate passed in must stay referenced while hooked, or the garbage
        /// collector may free it.
        /// </summary>
        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto)]
        public static extern int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);
        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto)]
        public static extern bool UnhookWindowsHookEx(int idHook);
        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto)]
        public static extern int CallNextHookEx(int idHook, int nCode, IntPtr wParam, IntPtr lParam);
        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string lpFileName);
    }
}
