namespace TallaRen.GalvoLor.Data
{
    /// <summary> Indicator type. </summary>
    [System.Serializable]
    public enum ReaderIndicatorType
    {
        /// <summary> green led. </summary>
        GreenLed,

        /// <summary>  red led. </summary>
        RedLed,

        /// <summary>  buzzer. </summary>
        Buzzer
    }
}
