/*
 * Starting points backed by uint; None is 0 and the others take 1 to 3 in declaration order.
 */
namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums
{
    public enum MyHpStartingPoint : uint
    {
        None = 0,
        Main,
        Registration,
        SoftwareBundle,
    }
}
