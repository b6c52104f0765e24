// Stand-in for the broadcast host's plug-in interfaces and its settings tree (value containers):
// only the members the plug-in calls. Not the host's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Solrovan.Plugins
{
    public enum SettingsScope
    {
        GLOBAL,
        SITE
    }

    public interface IValueContainer
    {
        object GetValue(string path);
        void SetValue(string path, object value);
        IValueContainer CreateNode(string name, string description);
    }

    /// <summary>
    /// A settings node: child nodes and typed values; paths separate nodes with '\'.
    /// Saved to and loaded from XML with each value's type, so a value keeps its type.
    /// </summary>
    public class ValueContainer : IValueContainer
    {
        private static readonly Type[] ValueTypes = { typeof(string), typeof(int), typeof(long), typeof(bool), typeof(double), typeof(decimal), typeof(DateTime) };
        private readonly Dictionary<string, ValueContainer> nodes = new Dictionary<string, ValueContainer>();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object GetValue(string path)
        {
            var node = Find(path, false, out string name);
            return node != null && node.values.TryGetValue(name, out object value) ? value : null;
        }

        public void SetValue(string path, object value)
        {
            var node = Find(path, true, out string name);
            if (value != null && !ValueTypes.Contains(value.GetType()))
                throw new ArgumentException("Unsupported settings value type " + value.GetType());
            node.values[name] = value;
        }

        public IValueContainer CreateNode(string name, string description)
        {
            return Find(name + "\\", true, out string unused);
        }

        private ValueContainer Find(string path, bool create, out string name)
        {
            var parts = path.Split('\\');
            var node = this;
            for (int i = 0; i < parts.Length - 1 && node != null; i++)
            {
                if (!node.nodes.TryGetValue(parts[i], out ValueContainer child) && create)
                    node.nodes[parts[i]] = child = new ValueContainer();
                node = child;
            }
            name = parts[parts.Length - 1];
            return node;
        }

        public void SaveFile(string file_name)
        {
            ToXml("settings").Save(file_name);
        }

        public static ValueContainer LoadFile(string file_name)
        {
            var root = new ValueContainer();
            if (File.Exists(file_name))
                root.FromXml(XElement.Load(file_name));
            return root;
        }

        private XElement ToXml(string name)
        {
            return new XElement("node", new XAttribute("name", name),
                values.Where(x => x.Value != null).Select(x => new XElement("value", new XAttribute("name", x.Key),
                    new XAttribute("type", x.Value.GetType().FullName), Convert.ToString(x.Value, CultureInfo.InvariantCulture))),
                nodes.Select(x => x.Value.ToXml(x.Key)));
        }

        private void FromXml(XElement element)
        {
            foreach (var value in element.Elements("value"))
                values[(string)value.Attribute("name")] = Convert.ChangeType(value.Value, Type.GetType((string)value.Attribute("type")), CultureInfo.InvariantCulture);
            foreach (var node in element.Elements("node"))
                (nodes[(string)node.Attribute("name")] = new ValueContainer()).FromXml(node);
        }
    }

    public interface IPluginSite
    {
    }

    public interface IPluginSitePersist : IPluginSite
    {
        IValueContainer GetSettingsNode(SettingsScope scope);
    }

    /// <summary>The host's site of one plug-in: its settings nodes live in the host's settings tree.</summary>
    public class PluginSite : IPluginSitePersist
    {
        private readonly string name;

        public PluginSite(string plugin_name) { name = plugin_name; }

        public IValueContainer GetSettingsNode(SettingsScope scope)
        {
            return Stubs.HostSettings.SettingsRoot.CreateNode(scope + "\\" + name, "");
        }
    }

    public interface IWindowPlugin
    {
        void SetSite(IPluginSite environment);
        bool CreateChildWnd(object parent_window);
        void SetWindowPosSize(int x, int y, int cx, int cy);
        void DestroyWindow();
    }

    public class BasePlugin
    {
    }

    public interface IActionExtender
    {
        IEnumerable<Actions.IAction> GetActionsFor(object any_object);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExtenderAttribute : Attribute
    {
        public ExtenderAttribute(string extension_point) { ExtensionPoint = extension_point; }
        public string ExtensionPoint { get; }
    }
}

namespace Solrovan.Helpers
{
    public static class WindowRelator
    {
        /// <summary>Puts the plug-in control into the host window whose handle (an int) it gets.</summary>
        public static void SetParent(Control control, object parent_window)
        {
            var parent = Control.FromHandle(new IntPtr(Convert.ToInt32(parent_window)));
            if (parent == null)
                throw new ArgumentException("No host window with handle " + parent_window);
            parent.Controls.Add(control);
        }
    }
}
