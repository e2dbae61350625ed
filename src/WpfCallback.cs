/*
 * Forwards WPF pane events to a native parent window as WM_COMMAND messages, with a command ID in
 * wParam and the event data in lParam. The constructor stores the parent handle once, and every
 * method sends to it. Apart from the selection count, which is posted, every message uses blocking
 * SendMessage. Because of that, methods can return the window procedure's result, and marshalled
 * structures can be freed once the call returns. Flags and small values are packed into the 16-bit
 * halves of lParam.
 */
using System;

//for UnmanagedType
using System.Runtime.InteropServices;

// for UI::PreviewData
using CloudStoragePicker.WPFUI;

class WpfCallback : IWpfCallback
{
    public unsafe WpfCallback(IntPtr parent)
    {
        // The handle is kept as a raw pointer because both imports take void* window handles.
        parent_ = parent.ToPointer();
    }

    unsafe public void OnFilePaneMaximizeButton([MarshalAs(UnmanagedType.U1)] bool expand)
    {
        int param = expand ? 1 : 0;
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_FILEPANE_MAXIMIZE, param);
    }

    unsafe public void OnFilePaneDivideWidth([MarshalAs(UnmanagedType.U1)] bool divide)
    {
        int param = divide ? 1 : 0;
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_FILEPANE_DIVIDE, param);
    }

    unsafe public void OnFilePaneSelectionChanged(int selectedItemsCount)
    {
        // Posted rather than sent, so the call returns without waiting for the window. This works
        // because the count travels by value in lParam and needs no memory kept alive.
        NativeMethods.PostMessageW(parent_, WM_COMMAND, UWM_SELECTEDITEM, selectedItemsCount);
    }

    unsafe public void OnActionButtonStateChange(ActionPaneButtonID id, [MarshalAs(UnmanagedType.U1)] bool state)
    {
        int param = state ? 1 : 0;
        // The button ID goes in the high 16 bits and the state flag in the low 16 bits, so ID 3
        // with state true gives 0x00030001. The ushort cast truncates IDs above 0xFFFF.
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_BUTTIONSTATE_CHANGE, (uint)((ushort)id << 16) | (ushort)param);
    }

    unsafe public void PreviewHandlerPath(PreviewData previewData)
    {
        if(null == previewData)
        {
            // A null preview is still sent, with lParam 0 in place of a structure address.
            NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_GETPREVIEWHANDLER, 0);
            return;
        }

        // The structure is copied into a fresh unmanaged block whose address the window reads
        // during the call. fDeleteOld is false because the new block holds no earlier structure to
        // release.
        IntPtr ptrPreviewData = Marshal.AllocHGlobal(Marshal.SizeOf(previewData));
        Marshal.StructureToPtr(previewData, ptrPreviewData, false);
        // SendMessage returns only after the window has handled the message, so nothing reads the
        // block once it is freed below.
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_GETPREVIEWHANDLER, ptrPreviewData.ToInt64());

        // DestroyStructure releases any unmanaged memory that StructureToPtr made for fields such
        // as strings. It must run before FreeHGlobal because it reads the block.
        Marshal.DestroyStructure(ptrPreviewData, previewData.GetType());
        Marshal.FreeHGlobal(ptrPreviewData);
    }

    unsafe public void OnPreparePreviewFullData()
    {
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_REQUEST_PREVIEW_FULLDATA, 0);
    }

    unsafe public void OnSavePreviewChanges(PreviewSaveData saveData)
    {
        // Unlike PreviewHandlerPath, a null structure here sends no message at all.
        if(null != saveData)
        {
            IntPtr ptrSaveData = Marshal.AllocHGlobal(Marshal.SizeOf(saveData));
            Marshal.StructureToPtr(saveData, ptrSaveData, false);
            NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_SAVE_PREVIEW_CHANGES, ptrSaveData.ToInt64());

            Marshal.DestroyStructure(ptrSaveData, saveData.GetType());
            Marshal.FreeHGlobal(ptrSaveData);
        }
    }

    unsafe public void OnIgnorePreviewChanges()
    {
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_IGNORE_PREVIEW_CHANGES, 0);
    }

    unsafe public void OnActionPaneOpen()
    {
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_SETUP_OPTION_PANE, 0);
    }

    unsafe public void OnActionButtonClick(ActionPaneButtonID id)
    {
        // The button ID sits in the high word with a zero low word, so ID 5 gives 0x00050000.
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_ACTION_BUTTONEXECUTE, (uint)((ushort)id << 16));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool OnOptionButtonClick(ActionPaneButtonID id)
    {
        // Sends the same message as OnActionButtonClick, but returns true only when the window
        // procedure returns exactly 1.
        return NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_ACTION_BUTTONEXECUTE, (uint)((ushort)id << 16)) == 1;
    }

    unsafe public void OnActionEncryptionMethodChange(ActionPaneButtonID id, int state)
    {
        // The ushort cast keeps only the low 16 bits of state, so 0x10002 arrives as 2.
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_ACTION_BUTTONEXECUTE, (uint)((ushort)id << 16) | (ushort)state);
    }

    unsafe public int OnActionEncryptionMethodEnable()
    {
        // The 64-bit result is narrowed to int, which keeps only its low 32 bits.
        return (int)NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_ACTION_ENCRYPTIONMETHOD_CHECK, 0);
    }

    unsafe public void OnPaneTabStops(int wparam, int lparam)
    {
        // The caller supplies the command ID itself. Casting through uint makes negative values
        // positive, so an lparam of -1 arrives as 4294967295.
        NativeMethods.SendMessage(parent_, WM_COMMAND, (uint)wparam, (uint)lparam);
    }

    unsafe public void OnPaneGetOrientation()
    {
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_PANE_GETORIENTATION, 0);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool OnCreateDownloadList()
    {
        return NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_CREATEDOWNLOAD, 0) == 1;
    }

    unsafe public void OnPaneUpdateRibbonCloudStates()
    {
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_UPDATE_RIBBON_CLOUDSTATES, 0);
    }

    unsafe public void OnPaneUpdateRibbonSMStates()
    {
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_UPDATE_RIBBON_SMSTATES, 0);
    }

    unsafe public void OnPaneUpdateRibbonIMStates()
    {
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_UPDATE_RIBBON_IMSTATES, 0);
    }

    unsafe public void OnSetContextView([MarshalAs(UnmanagedType.U1)] bool isExpand, [MarshalAs(UnmanagedType.U1)] bool disableManageFilePanel)
    {
        int param = isExpand ? 1 : 0;
        // isExpand sets bit 0 and disableManageFilePanel sets bit 16, so both true gives 0x10001.
        param |= disableManageFilePanel ? 1 << 16 : 0;
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_SETCONTENTVIEW, param);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool OnPaneCheckNotificationRestrictions(int lparam)
    {
        return NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_CHECKNOTIFICATERESTRICTIONS, (uint)lparam) == 1;
    }

    unsafe public void OnActionLockQuavoTor([MarshalAs(UnmanagedType.U1)] bool isLock)
    {
        int param = isLock ? 1 : 0;
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_LOCKUNLOCKWINZIP, param);
    }

    unsafe public void OnActionGetNoftification()
    {
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_GETNOTIFIPROVIDERS, 0);
    }

    unsafe public void OnUndoExecute([MarshalAs(UnmanagedType.U1)] bool canUndo)
    {
        int param = canUndo ? 1 : 0;
        NativeMethods.SendMessage(parent_, WM_COMMAND, ID_CLOUD_ACTIONPANE_UNDO, param);
    }

    unsafe public void OnActionPreviewButton([MarshalAs(UnmanagedType.U1)] bool expand, int previewSourceType)
    {
        int param = expand ? 1 : 0;
        // The preview source type fills the high word and the expand flag the low word, so type 2
        // with expand true gives 0x00020001.
        NativeMethods.SendMessage(parent_, WM_COMMAND, ID_CLOUD_ACTIONPANE_PREVIEW, (uint)((ushort)previewSourceType << 16) | (ushort)param);
    }

    unsafe public void OnFilePaneSortColumnExecute(int sortColumn)
    {
        NativeMethods.SendMessage(parent_, WM_COMMAND, ID_CLOUD_SORTCOLUMN, sortColumn);
    }

    unsafe public void OnFilePaneSortAscendingExecute()
    {
        // Ascending and descending share one command ID and differ only in lParam, which is 1 here
        // and 0 in OnFilePaneSortyDescendingExecute.
        NativeMethods.SendMessage(parent_, WM_COMMAND, ID_CLOUD_SORT_ASCENDING, 1);
    }

    unsafe public void OnFilePaneSortyDescendingExecute()
    {
        NativeMethods.SendMessage(parent_, WM_COMMAND, ID_CLOUD_SORT_ASCENDING, 0);
    }

    unsafe public void OnActionPanePreviewSelectChange([MarshalAs(UnmanagedType.U1)] bool next)
    {
        int param = next ? 1 : 0;
        NativeMethods.SendMessage(parent_, WM_COMMAND, UWM_PREVIEW_GETSELECT, param);
    }

    /// <summary>
    /// WM_COMMAND is the standard Win32 command message. The ulong constants below travel in its
    /// wParam and are typed ulong to match the SendMessage import.
    /// </summary>
    private const uint WM_COMMAND = 0x0111;

    private const ulong UWM_GETPREVIEWHANDLER = 9896;
    private const ulong UWM_GETNOTIFIPROVIDERS = 9898;
    private const ulong UWM_UPDATE_RIBBON_CLOUDSTATES = 9923;
    private const ulong UWM_PANE_GETORIENTATION = 9924;
    private const ulong UWM_ACTION_ENCRYPTIONMETHOD_CHECK = 9938;
    private const ulong UWM_FILEPANE_MAXIMIZE = 9942;
    private const ulong UWM_FILEPANE_DIVIDE = 9946;
    private const ulong UWM_SELECTEDITEM = 9954;
    private const ulong UWM_CREATEDOWNLOAD = 9956;
    private const ulong UWM_UPDATE_RIBBON_SMSTATES = 9960;
    private const ulong UWM_UPDATE_RIBBON_IMSTATES = 9961;
    private const ulong UWM_LOCKUNLOCKWINZIP = 9966;
    private const ulong UWM_CHECKNOTIFICATERESTRICTIONS = 9969;
    private const ulong UWM_BUTTIONSTATE_CHANGE = 9971;
    private const ulong UWM_ACTION_BUTTONEXECUTE = 9973;
    private const ulong UWM_SETCONTENTVIEW = 9978;
    private const ulong ID_CLOUD_ACTIONPANE_UNDO = 12002;
    private const ulong ID_CLOUD_SORTCOLUMN = 12017;
    private const ulong ID_CLOUD_SORT_ASCENDING = 12019;
    private const ulong UWM_PREVIEW_GETSELECT = 12090;
    private const ulong UWM_IGNORE_PREVIEW_CHANGES = 12093;
    private const ulong UWM_SETUP_OPTION_PANE = 12094;
    private const ulong UWM_SAVE_PREVIEW_CHANGES = 12095;
    private const ulong UWM_REQUEST_PREVIEW_FULLDATA = 12096;
    private const ulong ID_CLOUD_ACTIONPANE_PREVIEW = 12098;

    unsafe private void* parent_ = null;
}
