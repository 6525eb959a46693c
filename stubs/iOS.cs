// Stand-in for Unity's UnityEngine.iOS.DeviceGeneration (engine stand-in; see README).
namespace UnityEngine.iOS
{
    public enum DeviceGeneration
    {
        Unknown, iPhone4, iPhone4S, iPhone5, iPhone5S, iPhone6, iPhone6Plus,
        iPadMini1Gen, iPad2Gen, iPad3Gen, iPad4Gen, iPadAir1, iPadAir2
    }
}
