using System.Xml.Serialization;

namespace CDSystem.Parameter
{
    /// <summary>
    /// The X basis. The chart sets one name of a group and switches on another, so each group shares its value:
    /// 0 is time, 1 is volume and 2 is column volume. XML names only the first of each group, as one value
    /// may have only one name there.
    /// </summary>
    public enum AxialXTypeEnum
    {
        Time = 0,
        [XmlIgnore] Time0 = Time,
        [XmlIgnore] BaseOnTime = Time,
        Volume = 1,
        [XmlIgnore] Rentation = Volume,
        [XmlIgnore] Volume1 = Volume,
        [XmlIgnore] BaseOnVolume = Volume,
        ColumnVolume = 2,
        [XmlIgnore] CV = ColumnVolume,
        [XmlIgnore] CV2 = ColumnVolume,
        [XmlIgnore] BaseOnCV = ColumnVolume
    }
}
