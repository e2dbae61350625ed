/*
 * Tests how WpfNotificationManager sorts providers by type and walks the providers of the chosen
 * type. Each test builds the provider array in unmanaged memory, as the host would, and a Host
 * window records the messages that are sent.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using WzWXF;
using Xunit;

public class WpfNotificationManagerTests
{
    private readonly Host _host = new();
    /// <summary>
    /// The address of each provider, in the order given, so the tests can match the lParam that
    /// SetupShareErrorInfo sends.
    /// </summary>
    private IntPtr[] _providers;

    // The host's part: providers of the given types, and the array of their addresses.
    private unsafe WpfNotificationManager Create(params NotificationProviderType[] types)
    {
        // Math.Max keeps both blocks at least one element large, so Create() with no types still
        // passes a real address.
        var providers = (IWzNotificationSvcProvider*)Marshal.AllocHGlobal(Math.Max(1, types.Length) * sizeof(IWzNotificationSvcProvider));
        var list = (IWzNotificationSvcProvider**)Marshal.AllocHGlobal(Math.Max(1, types.Length) * IntPtr.Size);
        _providers = new IntPtr[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            providers[i] = new IWzNotificationSvcProvider(types[i]);
            // list holds addresses, not the providers themselves, which matches how SetProviders
            // reads one pointer per entry.
            list[i] = &providers[i];
            _providers[i] = (IntPtr)list[i];
        }
        return new WpfNotificationManager(_host.Window, list, (uint)types.Length);
    }

    [Fact]
    public void ProvidersByType()
    {
        var manager = Create(NotificationProviderType.SM, NotificationProviderType.SM);
        Assert.True(manager.IsEnable());
        Assert.False(manager.CatchIMProviders());
        Assert.True(manager.CatchSocialMediaProviders());
    }

    [Fact]
    public void NoProviders()
    {
        var manager = Create();
        Assert.False(manager.IsEnable());
        Assert.False(manager.CatchSocialMediaProviders());
        Assert.False(manager.CatchIMProviders());
    }

    [Fact]
    public void WalkReportsEachProviderOfTheChosenTypeThenNone()
    {
        var manager = Create(NotificationProviderType.SM, NotificationProviderType.IM, NotificationProviderType.SM);
        manager.CatchSocialMediaProviders();
        manager.EnumProvidersReset();
        for (int i = 0; i < 2; i++)
        {
            Assert.True(manager.EnumProvider());
            manager.SetupShareErrorInfo();
        }
        Assert.False(manager.EnumProvider());
        manager.SetupShareErrorInfo();
        // The IM provider at index 1 is skipped. After the walk ends, SetupShareErrorInfo still
        // sends 9962, but with lParam 0.
        Assert.Equal([(9962, (long)_providers[0]), (9962, (long)_providers[2]), (9962, 0)], _host.Messages);
    }

    [Fact]
    public void NoTypeChosenWalksNothing()
    {
        var manager = Create(NotificationProviderType.SM);
        manager.EnumProvidersReset();
        // No Catch call has chosen a type, so even an SM provider is not walked.
        Assert.False(manager.EnumProvider());
    }

    [Fact]
    public void ShareSuccessCarriesTheChosenType()
    {
        var manager = Create(NotificationProviderType.IM);
        manager.CatchIMProviders();
        manager.ShareSucess();
        // The chosen type goes in the high word of wParam: IM is 2, and shift binds tighter than
        // |, so this is 9963 + 131072 = 141035.
        Assert.Equal([(9963 | 2 << 16, 0)], _host.Messages);
    }

    [Fact]
    public void TempFolderExists()
    {
        // A path is returned, and the directory exists, even when there are no providers.
        Assert.True(Directory.Exists(Create().GetTempFolderPath()));
    }
}
