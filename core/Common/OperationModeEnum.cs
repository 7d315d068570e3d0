namespace CDSystem.Common.Model
{
    /// <summary>
    /// How a result is being used: recorded by an automatic run, or only viewed.
    /// </summary>
    public enum OperationModeEnum
    {
        Automatic,
        View
    }
}
