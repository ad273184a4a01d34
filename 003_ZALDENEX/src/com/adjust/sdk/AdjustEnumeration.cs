/*
 * Defines the Adjust environment and log-level settings.
 */
using UnityEngine;

namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Sandbox = 0,
        Production = 1
    }

    public enum AdjustLogLevel
    {
        /// <summary>
        /// Starts at 1, so default(AdjustLogLevel) is 0, which names no member.
        /// </summary>
        Verbose = 1,
        Debug = 2,
        Info = 3,
        Warn = 4,
        Error = 5,
        Assert = 6
    }
}
