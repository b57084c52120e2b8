// iOS store stand-in (plain): the scripts only import the namespace; nothing in it is called.
namespace U3DXT.iOS.IAP
{
    internal class IAPStandIn
    {
    }
}
