/*
 * Checks the WM_COMMAND traffic that each WpfCallback method sends to the Host window. Every test
 * makes a few calls, then compares the recorded (wParam, lParam) pairs in call order, and for
 * queries also the value built from the window's answer. Packed arguments appear in lParam, one
 * value in the high word and one in the low.
 */
using CloudStoragePicker.WPFUI;
using Xunit;

public class WpfCallbackTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with an empty Messages list
    /// and Answer set to 1.
    /// </summary>
    private readonly Host _host = new();
    private readonly WpfCallback _callback;

    public WpfCallbackTests()
    {
        _callback = new WpfCallback(_host.Window);
    }

    [Fact]
    public void FilePaneLayout()
    {
        _callback.OnFilePaneMaximizeButton(true);
        _callback.OnFilePaneDivideWidth(false);
        _callback.OnSetContextView(false, true);
        _callback.OnPaneGetOrientation();
        _callback.OnPaneTabStops(77, 5);
        // SetContextView(false, true) puts disableManageFilePanel in the high word: 1<<16 | 0 =
        // 0x10000. OnPaneTabStops sends its first argument as wParam itself, so 77 shows up as the
        // id.
        Assert.Equal([(9942, 1), (9946, 0), (9978, 0x10000), (9924, 0), (77, 5)], _host.Messages);
    }

    [Fact]
    public void Selection()
    {
        _callback.OnFilePaneSelectionChanged(4);
        _callback.OnActionPanePreviewSelectChange(false);
        Assert.Equal([(9954, 4), (12090, 0)], _host.Messages);
    }

    [Fact]
    public void ActionPaneButtons()
    {
        _callback.OnActionPaneOpen();
        _callback.OnActionButtonStateChange((ActionPaneButtonID)3, true);
        _callback.OnActionButtonClick((ActionPaneButtonID)4);
        Assert.True(_callback.OnOptionButtonClick((ActionPaneButtonID)5));
        _callback.OnUndoExecute(false);
        _callback.OnActionLockQuavoTor(true);
        _callback.OnActionPreviewButton(true, 2);
        // Button ids go in the high word and flags in the low: (3<<16)|1 = 0x30001 for the state
        // change, and (2<<16)|1 = 0x20001 for preview source 2 expanded. The option click uses the
        // same id, 9973, as the plain click.
        Assert.Equal([(12094, 0), (9971, 0x30001), (9973, 0x40000), (9973, 0x50000), (12002, 0), (9966, 1), (12098, 0x20001)],
            _host.Messages);
    }

    [Fact]
    public void EncryptionMethod()
    {
        _host.Answer = 7;
        _callback.OnActionEncryptionMethodChange((ActionPaneButtonID)6, 0x10002);
        Assert.Equal(7, _callback.OnActionEncryptionMethodEnable());
        // Only the low word of 0x10002 survives: (6<<16)|2 = 0x60002. The enable query returns the
        // window's answer, 7, unchanged.
        Assert.Equal([(9973, 0x60002), (9938, 0)], _host.Messages);
    }

    [Fact]
    public void Preview()
    {
        _callback.PreviewHandlerPath(new PreviewData { FilePath = "/tmp/a.txt" });
        _callback.OnPreparePreviewFullData();
        _callback.OnSavePreviewChanges(new PreviewSaveData { FilePath = "/tmp/b.txt" });
        _callback.OnIgnorePreviewChanges();
        Assert.Equal(["/tmp/a.txt", "/tmp/b.txt"], _host.FilePaths);
        // Only the ids are compared here. 12096 and 12093 carry no path, so FilePaths holds just
        // the two strings.
        Assert.Equal([9896UL, 12096, 12095, 12093], _host.Messages.ConvertAll(m => m.Item1));
    }

    [Fact]
    public void NullPreviewSendsZeroAndNullSaveSendsNothing()
    {
        _callback.PreviewHandlerPath(null);
        _callback.OnSavePreviewChanges(null);
        // A null preview still goes out, with lParam 0, while a null save sends no message at all.
        Assert.Equal([(9896, 0)], _host.Messages);
    }

    [Fact]
    public void Sorting()
    {
        _callback.OnFilePaneSortColumnExecute(3);
        _callback.OnFilePaneSortAscendingExecute();
        _callback.OnFilePaneSortyDescendingExecute();
        // Both sort directions use id 12019: lParam 1 means ascending and 0 means descending.
        Assert.Equal([(12017, 3), (12019, 1), (12019, 0)], _host.Messages);
    }

    [Fact]
    public void RibbonStates()
    {
        _callback.OnPaneUpdateRibbonCloudStates();
        _callback.OnPaneUpdateRibbonSMStates();
        _callback.OnPaneUpdateRibbonIMStates();
        Assert.Equal([(9923, 0), (9960, 0), (9961, 0)], _host.Messages);
    }

    [Fact]
    public void DownloadList()
    {
        Assert.True(_callback.OnCreateDownloadList());
        Assert.Equal([(9956, 0)], _host.Messages);
    }

    [Fact]
    public void NotificationChecks()
    {
        Assert.True(_callback.OnPaneCheckNotificationRestrictions(9));
        _callback.OnActionGetNoftification();
        Assert.Equal([(9969, 9), (9898, 0)], _host.Messages);
    }

    [Fact]
    public void AnswersOtherThanOneAreFalse()
    {
        _host.Answer = 2;
        Assert.False(_callback.OnOptionButtonClick((ActionPaneButtonID)5));
        Assert.False(_callback.OnCreateDownloadList());
        // With the answer 2, each boolean query reads false. The other tests answer 1 and see
        // true.
        Assert.False(_callback.OnPaneCheckNotificationRestrictions(9));
    }
}
