/*
 * Holds the enum of screen ratio buckets that UIRootScale uses, and exposes the device's unique
 * identifier as UserId.
 */
using UnityEngine;

public static class Utils
{
    public enum ScreenProportions
    {
        p4X3=43,
        p16X9=169,
        p16X10=1610,
        p3X2=32,
        pOther=0
    }

    public static string UserId
    {
        get { return SystemInfo.deviceUniqueIdentifier; }
    }
}
