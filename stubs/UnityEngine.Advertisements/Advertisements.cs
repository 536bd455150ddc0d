// Stands in for Unity Ads (UnityEngine.Advertisements), only named in a using.
namespace UnityEngine.Advertisements
{
    public static class AdvertisementsStandIn { }
}
