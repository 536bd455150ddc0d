// Stands in for UnityEngine.SocialPlatforms, only named in a using.
namespace UnityEngine.SocialPlatforms
{
    public static class SocialPlatformsStandIn { }
}
