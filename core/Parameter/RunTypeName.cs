namespace CDSystem.Parameter
{
    /// <summary>
    /// The kind of run a result was restored from.
    /// </summary>
    public enum RunTypeName
    {
        Method,
        Manual
    }
}
