namespace CDSystem.Core
{
    /// <summary>
    /// The texts of menus and tabs, by key.
    /// </summary>
    public interface IResourceService
    {
        string GetString(string key);
    }
}
