/*
 * Tracks native notification providers in two groups, SM and IM, and reports on them to a native
 * parent window through WM_COMMAND messages. A Catch method picks the group that enumeration,
 * lookup and ShareSucess then use. EnumProvidersReset followed by repeated EnumProvider calls
 * walks an index through that group, and SetupShareErrorInfo sends the provider at the current
 * index. The temp folder path is read once, in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using CloudStoragePicker.WPFUI;

partial class WpfNotificationManager : IWpfNotificationManager
{
    public unsafe WpfNotificationManager(IntPtr parent, WzWXF.IWzNotificationSvcProvider** pisp, UInt32 pNum)
    {
        _parent = parent.ToPointer();

        // Both counts start at zero before SetProviders runs with the native provider array and
        // its length.
        _numberOfSMProvider = 0;
        _numberOfIMProvider = 0;
        _singlefiletempfolder = System.IO.Path.GetTempPath();

        SetProviders(new IntPtr(pisp), (int)pNum);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool IsEnable()
    {
        return _numberOfSMProvider > 0 || _numberOfIMProvider > 0;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    public bool CatchSocialMediaProviders()
    {
        _catchNotificationType = WzWXF.NotificationProviderType.SM;

        return _numberOfSMProvider > 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool CatchIMProviders()
    {
        _catchNotificationType = WzWXF.NotificationProviderType.IM;

        return _numberOfIMProvider > 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool EnumProvidersReset()
    {
        _selectedIndex = -1;
        _savedSelectedIndex = -1;

        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool EnumProvider()
    {
        switch (_catchNotificationType)
        {
            case WzWXF.NotificationProviderType.SM:
                // The index is pre-incremented, so after a reset it goes from -1 to 0. With two
                // providers, the calls return true, true, then false, and the index keeps rising
                // on any further calls.
                return ++_selectedIndex < _numberOfSMProvider;
            case WzWXF.NotificationProviderType.IM:
                return ++_selectedIndex < _numberOfIMProvider;
        }

        // Any type other than SM or IM ends the walk without moving the index.
        return false;
    }

    unsafe public void SetupShareErrorInfo()
    {
        // An index outside the current group yields null, which is sent as lParam 0.
        WzWXF.IWzNotificationSvcProvider* isp = GetSelectedproviderFromList(_selectedIndex);

        NativeMethods.SendMessage(_parent, WM_COMMAND, WM_SETUP_SHARE_ERROR_INFO, (long)isp);
    }

    unsafe public void ShareSucess()
    {
        // The provider type is shifted into the high word of wParam, above the command ID in the
        // low word.
        NativeMethods.SendMessage(_parent, WM_COMMAND, WM_NOTIFICATIONSHARESUCCESS | (uint)((ushort)_catchNotificationType << 16), 0);
    }

    public string GetTempFolderPath()
    {
        return _singlefiletempfolder;
    }

    unsafe private WzWXF.IWzNotificationSvcProvider* GetSelectedproviderFromList(int index)
    {
        switch (_catchNotificationType)
        {
            case WzWXF.NotificationProviderType.SM:
                // The bounds come from the count fields, and the stored Int64 addresses are cast
                // back to interface pointers.
                if (index > -1 && index < _numberOfSMProvider)
                {
                    return (WzWXF.IWzNotificationSvcProvider*)_SMProviders[index];
                }
                return null;
            case WzWXF.NotificationProviderType.IM:
                if (index > -1 && index < _numberOfIMProvider)
                {
                    return (WzWXF.IWzNotificationSvcProvider*)_IMProviders[index];
                }
                return null;
        }

        return null;
    }

    private const uint WM_COMMAND = 0x0111;
    private const ulong WM_SETUP_SHARE_ERROR_INFO = 9962;
    private const ulong WM_NOTIFICATIONSHARESUCCESS = 9963;

    unsafe private void* _parent = null;

    private int _numberOfSMProvider;
    private readonly List<Int64> _SMProviders  = new List<Int64>();

    private int _numberOfIMProvider;
    private readonly List<Int64> _IMProviders = new List<Int64>();

    private WzWXF.NotificationProviderType _catchNotificationType;
    
    /// <summary>
    /// This starts at 0, so EnumProvidersReset must run first for enumeration to begin at index 0
    /// rather than 1.
    /// </summary>
    private int _selectedIndex = 0; // index will increase for each SM or IM
    private int _savedSelectedIndex;
    
    private bool _needshareurl;
    private string _singlefiletempfolder;
    private string _singlefilefullpath;
    private string _filename;
    private string _uri;
    private string _message;
}
