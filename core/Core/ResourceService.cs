using System.Resources;

namespace CDSystem.Core
{
    /// <summary>
    /// Reads the texts from Texts.resx, embedded in this assembly.
    /// </summary>
    public class ResourceService : IResourceService
    {
        private static readonly ResourceManager texts = new ResourceManager("CDSystem.Core.Texts", typeof(ResourceService).Assembly);

        /// <summary>
        /// The text for the key, or the key itself when there is none.
        /// </summary>
        public string GetString(string key)
        {
            return texts.GetString(key) ?? key;
        }
    }
}
