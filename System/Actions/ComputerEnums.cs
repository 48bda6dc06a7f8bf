namespace BelveNex.Plugins.SystemPlugin.Actions
{
    /// <summary>When a hibernated or suspended computer wakes up: after a delay, or at a given time.</summary>
    public enum TimePickerType
    {
        Delay,
        Time,
        TimeDelay = Delay
    }

    /// <summary>How the clock is set: from an internet time server, or to a given date and time.</summary>
    public enum SetDateAndTimeType
    {
        InternetTime,
        SetTimeTo
    }
}
