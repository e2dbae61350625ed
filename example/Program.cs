// The host's part: it owns the window procedure, creates the library's classes over it and calls them as the pane would.
using System;
using System.Runtime.InteropServices;
using CloudStoragePicker.WPFUI;
using WzWXF;

IntPtr providers = IntPtr.Zero;
// Stands in for the host window: the library sends WM_COMMAND through it, and this prints each
// message and answers it.
WindowProc procedure = (hWnd, msg, wParam, lParam) =>
{
    // Only WM_COMMAND (0x0111) is handled; any other message gets 0.
    if (msg != 0x0111)
        return 0;
    // The command id is the low 16 bits of wParam, and the high word carries extra data. For
    // example, ShareSucess with IM chosen sends 9963 | 2<<16, which gives id 9963 and high word 2.
    ulong id = wParam & 0xFFFF;
    string line = $"  WM_COMMAND id {id}, high word {wParam >> 16}, lParam 0x{lParam:X}";
    // For these two ids, lParam points at a block whose first field is the address of the UTF-16
    // path. An lParam of 0 is skipped.
    if ((id == 9896 || id == 12095) && lParam != 0)
        line += $", FilePath {Marshal.PtrToStringUni(Marshal.ReadIntPtr((IntPtr)lParam))}";
    if (id == 9962 && lParam != 0)
        line += $", provider #{(lParam - providers) / Marshal.SizeOf<IWzNotificationSvcProvider>()}";
    Console.WriteLine(line);
    // The boolean queries read the answer 1 as true.
    return 1;
};
// The function pointer is passed where the library expects the window. It does not keep the
// delegate alive, so GC.KeepAlive at the end is needed.
IntPtr window = Marshal.GetFunctionPointerForDelegate(procedure);

IWpfCallback callback = new WpfCallback(window);
Console.WriteLine("file pane layout");
callback.OnFilePaneMaximizeButton(true);
callback.OnFilePaneDivideWidth(false);
callback.OnSetContextView(true, true);
callback.OnPaneGetOrientation();
callback.OnPaneTabStops(9, 1);
Console.WriteLine("selection");
callback.OnFilePaneSelectionChanged(3);
callback.OnActionPanePreviewSelectChange(true);
Console.WriteLine("action pane buttons");
callback.OnActionPaneOpen();
// The button id goes in the high word of lParam and the state in the low, giving 0x30001.
callback.OnActionButtonStateChange((ActionPaneButtonID)3, true);
callback.OnActionButtonClick((ActionPaneButtonID)4);
Console.WriteLine($"  option handled: {callback.OnOptionButtonClick((ActionPaneButtonID)5)}");
callback.OnUndoExecute(true);
callback.OnActionLockQuavoTor(false);
callback.OnActionPreviewButton(true, 2);
Console.WriteLine("encryption method");
// Only the low word of the state survives, so lParam becomes (6<<16)|2 = 0x60002.
callback.OnActionEncryptionMethodChange((ActionPaneButtonID)6, 0x10002);
Console.WriteLine($"  host's answer: {callback.OnActionEncryptionMethodEnable()}");
Console.WriteLine("preview");
callback.PreviewHandlerPath(new PreviewData { FilePath = "/tmp/report.docx" });
callback.OnPreparePreviewFullData();
callback.OnSavePreviewChanges(new PreviewSaveData { FilePath = "/tmp/report-edited.docx" });
callback.OnIgnorePreviewChanges();
Console.WriteLine("sorting");
callback.OnFilePaneSortColumnExecute(2);
callback.OnFilePaneSortAscendingExecute();
callback.OnFilePaneSortyDescendingExecute();
Console.WriteLine("ribbon states");
callback.OnPaneUpdateRibbonCloudStates();
callback.OnPaneUpdateRibbonSMStates();
callback.OnPaneUpdateRibbonIMStates();
Console.WriteLine("download list");
Console.WriteLine($"  created: {callback.OnCreateDownloadList()}");
Console.WriteLine("notification checks");
Console.WriteLine($"  allowed: {callback.OnPaneCheckNotificationRestrictions(7)}");
callback.OnActionGetNoftification();

unsafe
{
    IWzNotificationSvcProvider* host = stackalloc IWzNotificationSvcProvider[]
    {
        new(NotificationProviderType.SM), new(NotificationProviderType.SM), new(NotificationProviderType.IM),
    };
    // This is set before any provider message is sent, so the window procedure can turn an address
    // into an index.
    providers = (IntPtr)host;
    // The manager gets an array of addresses, one pointer per entry, not the structs themselves:
    // two SM providers and one IM.
    IWzNotificationSvcProvider** list = stackalloc IWzNotificationSvcProvider*[] { &host[0], &host[1], &host[2] };
    IWpfNotificationManager manager = new WpfNotificationManager(window, list, 3);

    Console.WriteLine($"providers by type: any {manager.IsEnable()}");
    foreach (string type in new[] { "SM", "IM" })
    {
        // Choosing a type decides which providers the walk below visits: #0 and #1 for SM, and #2
        // for IM.
        bool any = type == "SM" ? manager.CatchSocialMediaProviders() : manager.CatchIMProviders();
        Console.WriteLine($"{type} chosen: any {any}");
        Console.WriteLine($"walk the {type} providers, a share error on each");
        // Reset before each walk. EnumProvider moves to the next provider of the chosen type and
        // returns false after the last one, so each SetupShareErrorInfo here sends 9962 with a
        // real address.
        manager.EnumProvidersReset();
        while (manager.EnumProvider())
            manager.SetupShareErrorInfo();
        Console.WriteLine($"{type} share success");
        manager.ShareSucess();
    }
    Console.WriteLine($"temp folder: {manager.GetTempFolderPath()}");
}
// Keeps the delegate reachable until every call through the window pointer is done.
GC.KeepAlive(procedure);

/// <summary>
/// The 64-bit wParam and lParam match what Host and the library pass.
/// </summary>
delegate long WindowProc(IntPtr hWnd, uint msg, ulong wParam, long lParam);
