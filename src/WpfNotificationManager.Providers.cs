/*
 * Sorts the host's providers by type. Each of the pNum entries at pisp is read as an address, the
 * provider there is asked its type, and the address joins the SM or IM list, whose counter rises
 * with it.
 */
using System;
using System.Runtime.InteropServices;

partial class WpfNotificationManager
{
    unsafe private void SetProviders(IntPtr pisp, int pNum)
    {
        for (int i = 0; i < pNum; i++)
        {
            // Each entry of the host's array is the address of one provider.
            IntPtr provider = Marshal.ReadIntPtr(pisp, i * IntPtr.Size);

            // A provider of any other type joins neither list.
            switch (((WzWXF.IWzNotificationSvcProvider*)provider)->GetProviderType())
            {
                case WzWXF.NotificationProviderType.SM:
                    _SMProviders.Add(provider.ToInt64());
                    _numberOfSMProvider++;
                    break;
                case WzWXF.NotificationProviderType.IM:
                    _IMProviders.Add(provider.ToInt64());
                    _numberOfIMProvider++;
                    break;
            }
        }
    }
}
