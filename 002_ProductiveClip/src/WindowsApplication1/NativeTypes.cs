using System;
namespace WindowsApplication1
{
    /// <summary>
    /// The hook callback SetWindowsHookEx takes.
    /// </summary>
    public delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);

    /// <summary>
    /// The window messages Form1.WndProc handles.
    /// </summary>
    enum Msgs
    {
        WM_DRAWCLIPBOARD = 0x0308,
        WM_CHANGECBCHAIN = 0x030D,
        WM_HOTKEY = 0x0312
    }
}
