/*
 * Wraps the global-scope settings node from a plugin site so values can be read and written by
 * path.
 */
using Solrovan;
using Solrovan.Plugins;

namespace BrariDor
{
    public class ExternalSettings
    {
        private IValueContainer container;

        public ExternalSettings()
        {
        }

        /// <summary>
        /// Call this before SetValue or GetValue, because container stays null until then and those
        /// calls would throw.
        /// </summary>
        public void SetIValueContainer(IPluginSitePersist sitePersist)
        {
            container = sitePersist.GetSettingsNode(SettingsScope.GLOBAL);
        }

        public void SetValue(string path, object value)
        {
            container.SetValue(path, value);
        }

        public object GetValue(string path)
        {
            return container.GetValue(path);
        }
    }
}
