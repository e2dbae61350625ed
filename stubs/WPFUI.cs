// Stand-in for the WPF pane's assembly (CloudStoragePicker.WPFUI): the interfaces it calls and the data it hands over.
using System.Runtime.InteropServices;

namespace CloudStoragePicker.WPFUI
{
    public enum ActionPaneButtonID
    {
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class PreviewData
    {
        public string FilePath;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class PreviewSaveData
    {
        public string FilePath;
    }

    public interface IWpfCallback
    {
        void OnFilePaneMaximizeButton(bool expand);
        void OnFilePaneDivideWidth(bool divide);
        void OnFilePaneSelectionChanged(int selectedItemsCount);
        void OnActionButtonStateChange(ActionPaneButtonID id, bool state);
        void PreviewHandlerPath(PreviewData previewData);
        void OnPreparePreviewFullData();
        void OnSavePreviewChanges(PreviewSaveData saveData);
        void OnIgnorePreviewChanges();
        void OnActionPaneOpen();
        void OnActionButtonClick(ActionPaneButtonID id);
        bool OnOptionButtonClick(ActionPaneButtonID id);
        void OnActionEncryptionMethodChange(ActionPaneButtonID id, int state);
        int OnActionEncryptionMethodEnable();
        void OnPaneTabStops(int wparam, int lparam);
        void OnPaneGetOrientation();
        bool OnCreateDownloadList();
        void OnPaneUpdateRibbonCloudStates();
        void OnPaneUpdateRibbonSMStates();
        void OnPaneUpdateRibbonIMStates();
        void OnSetContextView(bool isExpand, bool disableManageFilePanel);
        bool OnPaneCheckNotificationRestrictions(int lparam);
        void OnActionLockQuavoTor(bool isLock);
        void OnActionGetNoftification();
        void OnUndoExecute(bool canUndo);
        void OnActionPreviewButton(bool expand, int previewSourceType);
        void OnFilePaneSortColumnExecute(int sortColumn);
        void OnFilePaneSortAscendingExecute();
        void OnFilePaneSortyDescendingExecute();
        void OnActionPanePreviewSelectChange(bool next);
    }

    public interface IWpfNotificationManager
    {
        bool IsEnable();
        bool CatchSocialMediaProviders();
        bool CatchIMProviders();
        bool EnumProvidersReset();
        bool EnumProvider();
        void SetupShareErrorInfo();
        void ShareSucess();
        string GetTempFolderPath();
    }
}
