namespace CDSystem.Core
{
    public static class XamlHeper
    {
        /// <summary>
        /// The visual style name that dialogs are given (SkinStorage.SetVisualStyle); the host may set it.
        /// </summary>
        public static string ThemeStyle { get; set; } = "Default";
    }
}
