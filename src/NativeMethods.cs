/*
 * Imports the Win32 SendMessageW and PostMessageW functions, taking raw pointer window handles and
 * 64-bit wParam and lParam values.
 */
using System.Runtime.InteropServices;

internal static class NativeMethods
{
    [DllImport("user32.dll", EntryPoint = "SendMessageW")]
    public static extern unsafe long SendMessage(void* hWnd, uint msg, ulong wParam, long lParam);

    [DllImport("user32.dll", EntryPoint = "PostMessageW")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern unsafe bool PostMessageW(void* hWnd, uint msg, ulong wParam, long lParam);
}
