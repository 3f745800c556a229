/*
 * Empty marker message signalling that the device is back online.
 */
namespace Torvevik.Core.Mobile.Common.Messages
{
    public class DeviceOnlineMessage
    {
        #region Constructors

        public DeviceOnlineMessage()
        {
        }

        #endregion
    }
}
