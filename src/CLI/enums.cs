/*
 * Defines the option sets used by scripts, fullwave settings and log entries. No member has an
 * explicit value, so each set is numbered from zero and its first member is the default for a
 * field of that type.
 */
namespace CLI
{
    public enum EInputSignalLevel
    {
        RhoLevel,
        IpLevel
    }

    public enum ENoiseRejection
    {
        Standard,
        Lowpass40,
        Lowpass256,
        Off
    }

    public enum ENotch
    {
        Reject50Hz,
        Reject60Hz
    }

    /// <summary>
    /// This option is chosen per script through Script.SendToFtpOption.
    /// </summary>
    public enum ESendToFtpOption
    {
        LastDataFile,
        LastFullwaveFile
    }

    public enum ETypeOfFullwaveStart
    {
        Rx100,
        Rx50,
        TxRx100,
        TxRx50
    }

    /// <summary>
    /// The thirteen members are numbered 0 to 12, so StopMonitoring is 12.
    /// </summary>
    public enum ETypeOfScript
    {
        StartSequenceAcq,
        StartAcq,
        FullwaveRecord,
        FullwaveSequence,
        WakeUpOnTime,
        WakeUpOnDay,
        SleepFor,
        GoBackToLine,
        SendAnEmail,
        ForceMemoryTransfer,
        LoadFromFtpServer,
        ExploreFromPcByWifi,
        StopMonitoring
    }

    public enum ETypeReg
    {
        VabRegulated,
        IabRegulated,
        SetFixedVab,
        SetFixedIab,
        ExternalDc
    }

    public enum EVabV
    {
        Volt12,
        Volt25,
        Volt50,
        Volt100,
        Volt200,
        Volt400,
        Volt800,
        /// <summary>
        /// vMax is the eighth member, so its value is 7.
        /// </summary>
        vMax
    }

    /// <summary>
    /// Each log entry returned by Logger.pop_log carries one of these values together with its time
    /// and message.
    /// </summary>
    public enum SeverityLogger
    {
        Success,
        Info,
        Warning,
        Debug,
        Error,
        Event,
        Timer,
        File
    }
}
