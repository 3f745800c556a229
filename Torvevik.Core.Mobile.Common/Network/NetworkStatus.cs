/*
 * Whether the network is reachable, and if so over carrier data or Wi-Fi.
 */
namespace Torvevik.Core.Mobile.Common.Network
{
    public enum NetworkStatus
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaWiFiNetwork
    }
}
