/// <summary>
/// Lists device models numbered 0 to 16, plus per-family fallback values.
/// </summary>
public enum DeviceModel
{
    Unknown, // 0
    iPhone, // 1
    iPhone3G, // 2
    iPhone3GS, // 3
    iPodTouch1Gen, // 4
    iPodTouch2Gen, // 5
    iPodTouch3Gen, // 6
    iPad1Gen, // 7
    iPhone4, // 8
    iPodTouch4Gen, // 9
    iPad2Gen, // 10
    iPhone4S, // 11
    iPad3Gen, // 12
    iPhone5, // 13
    iPodTouch5Gen, // 14
    iPadMini1Gen, // 15
    iPad4Gen, // 16
    /// <summary>
    /// Starts at 10001, so the two entries after it take 10002 and 10003.
    /// </summary>
    iPhoneUnknown = 10001,
    iPadUnknown,
    iPodTouchUnknown
}
