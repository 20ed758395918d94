namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums
{
    /// <summary>
    /// Every member has an explicit value, so order in this list does not change the numbers, and 0
    /// is unnamed.
    /// </summary>
    public enum PowerEvent : uint
    {
        /// <summary>
        /// System has been suspended.  Note:  if the system is in modern standby, we will never get this.
        /// </summary>
        PBT_APMSUSPEND = 4,
        /// <summary>
        /// System is resuming after being suspended.
        /// </summary>
        PBT_APMRESUMESUSPEND = 7,
        /// <summary>
        /// Power status has changed.
        /// </summary>
        PBT_APMPOWERSTATUSCHANGE = 0xA,
        /// <summary>
        /// Operation is resuming automatically after being suspended.
        /// </summary>
        PBT_APMRESUMEAUTOMATIC = 0x12,
        /// <summary>
        /// Power setting change event has been received.
        /// </summary>
        PBT_POWERSETTINGCHANGE = 0x8013,
        /// <summary>
        /// WM_POWERBROADCAST event was broadcast through IDeviceNotificationCallback with the system entering modern standby (this is a proxy for rgSuspend)
        /// </summary>
        PBT_SLEEP = 0xF04,
        /// <summary>
        /// WM_POWERBROADCAST event was broadcast as above with the system exiting modern standby (this is prxy for rgResume)
        /// </summary>
        PBT_WAKEUP = 0xF05,
        /// <summary>
        /// 0xF06 and 0xF07 continue the 0xF04 and 0xF05 run used by PBT_SLEEP and PBT_WAKEUP.
        /// </summary>
        PBT_MODERN_SLEEP = 0xF06,
        PBT_MODERN_WAKEUP = 0xF07,
    }
}
