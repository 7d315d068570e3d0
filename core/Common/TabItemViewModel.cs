namespace CDSystem.Common
{
    /// <summary>
    /// One tab of a tab control: its header text and its view. Both are set before the tab is shown.
    /// </summary>
    public class TabItemViewModel
    {
        public string Header { get; set; }
        public object Content { get; set; }
    }
}
