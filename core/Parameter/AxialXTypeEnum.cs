namespace CDSystem.Parameter
{
    /// <summary>
    /// The X basis. The chart sets one name of a group and switches on another, so each group shares its value:
    /// 0 is time, 1 is volume and 2 is column volume.
    /// </summary>
    public enum AxialXTypeEnum
    {
        Time = 0,
        Time0 = Time,
        BaseOnTime = Time,
        Volume = 1,
        Rentation = Volume,
        Volume1 = Volume,
        BaseOnVolume = Volume,
        ColumnVolume = 2,
        CV = ColumnVolume,
        CV2 = ColumnVolume,
        BaseOnCV = ColumnVolume
    }
}
