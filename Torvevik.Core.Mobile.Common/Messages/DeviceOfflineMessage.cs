/*
 * Empty marker message signalling that the device has gone offline.
 */
namespace Torvevik.Core.Mobile.Common.Messages
{
    public class DeviceOfflineMessage
    {
        #region Constructors

        public DeviceOfflineMessage()
        {
        }

        #endregion
    }
}
