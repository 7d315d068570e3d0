namespace CDSystem.Parameter
{
    /// <summary>
    /// A peak found on a curve, as indexes into the curve's samples.
    /// </summary>
    public class Peak
    {
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
    }
}
