/// <summary>
/// Seconds per minute, hour and day as ulong constants, with conversions that floor by integer
/// division, so ToHour(7199) is 1. ToDateTime passes the value to UnixTimeHelper.GetDateTimeJST.
/// </summary>
public class UnixTimeUtil
{
    // こぴぺミス予防にstaticをupper_spaceに
    public const ulong UNIX_MIN_SEC = 60;
    public const ulong UNIX_HOUR_SEC = UNIX_MIN_SEC * 60;
    public const ulong UNIX_DAY_SEC = UNIX_HOUR_SEC * 24;
    public static ulong ToDay(ulong unixTime) { return unixTime / UNIX_DAY_SEC; }
    public static ulong ToHour(ulong unixTime) { return unixTime / UNIX_HOUR_SEC; }
    public static ulong ToMin(ulong unixTime) { return unixTime / UNIX_MIN_SEC; }

    public static System.DateTime ToDateTime(ulong unixTime) { System.DateTime date = ZALDENEX.UnixTimeHelper.GetDateTimeJST(unixTime); return date; }
}
