// Stand-in for the Unity Ads service (outside service; a plain stand-in that only logs, see README).
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        // There is no ad network here, so an ad is always ready.
        public static bool IsReady() => true;

        public static void Show() { Debug.Log("Advertisement: an ad was shown"); }
    }
}
