// Stand-in for the host's native framework (WzWXF): only the provider type that the library asks for.
namespace WzWXF
{
    public enum NotificationProviderType
    {
        SM = 1,
        IM = 2,
    }

    public struct IWzNotificationSvcProvider
    {
        private readonly NotificationProviderType _type;

        public IWzNotificationSvcProvider(NotificationProviderType type)
        {
            _type = type;
        }

        public NotificationProviderType GetProviderType()
        {
            return _type;
        }
    }
}
