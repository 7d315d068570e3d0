namespace CDSystem.Parameter
{
    /// <summary>
    /// The signals a run records. A curve is named after its member, so every value is distinct.
    /// ChannelNameA, ChannelNameB, ChannelNameO and MethodName carry text.
    /// </summary>
    public enum SignalEnum
    {
        UV,
        UV3,
        RI,
        pH1,
        CO2,
        CO3,
        CO4,
        CHROMA1,
        STEP,
        STEP5,
        STEP6,
        AI1f,
        AI9f,
        DI1,
        DO1,
        ChannelNameA,
        ChannelNameB,
        ChannelNameO,
        MethodName
    }
}
