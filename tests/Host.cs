/*
 * A fake window for the tests: a managed delegate whose function pointer stands in for the window
 * handle, recording each call and returning Answer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

delegate long WindowProc(IntPtr hWnd, uint msg, ulong wParam, long lParam);

// A test window: records each WM_COMMAND (and the FilePath behind 9896 and 12095) and answers Answer.
sealed class Host
{
    public readonly List<(ulong, long)> Messages = new();
    public readonly List<string> FilePaths = new();
    public long Answer = 1;
    public readonly IntPtr Window;
    /// <summary>
    /// Kept in a field so the delegate stays reachable while the library calls through Window.
    /// </summary>
    private readonly WindowProc _procedure;

    public Host()
    {
        _procedure = (hWnd, msg, wParam, lParam) =>
        {
            if (msg == 0x0111)
                Messages.Add((wParam, lParam));
            // lParam is read as the address of a block whose first field points at a UTF-16 path.
            if ((wParam == 9896 || wParam == 12095) && lParam != 0)
                FilePaths.Add(Marshal.PtrToStringUni(Marshal.ReadIntPtr((IntPtr)lParam)));
            return Answer;
        };
        Window = Marshal.GetFunctionPointerForDelegate(_procedure);
    }
}
