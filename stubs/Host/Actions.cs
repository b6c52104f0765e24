// Stand-in for the broadcast host's action (scheduled task) interfaces, property-grid helpers and
// localized attributes: only the members the plug-in calls. Not the host's code.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Resources;
using System.Collections.Generic;
using Solrovan.Plugins;

namespace Solrovan.Actions
{
    public interface IActionDescription
    {
        string Title { get; }
        string Description { get; }
    }

    public interface IAction
    {
        string UID { get; set; }
        bool CanDo(object target, object arguments);
        void Do(object target, object arguments);
        IActionDescription Info { get; }
    }

    public interface IActionWithArgs
    {
        ICloneable CreateArgObject();
    }

    public interface IProgressCallback
    {
        string Text { set; }
        int From { set; }
        int To { set; }
        int Position { set; }
    }

    public interface IProgressiveAction
    {
        void DoProgressive(object target, object arguments, IProgressCallback callback);
    }

    /// <summary>Passes progress on to the callback, which may be null.</summary>
    public class ProgressCallbackProxy : IProgressCallback
    {
        private readonly IProgressCallback callback;

        public ProgressCallbackProxy(IProgressCallback callback) { this.callback = callback; }

        public string Text { set { if (callback != null) callback.Text = value; } }
        public int From { set { if (callback != null) callback.From = value; } }
        public int To { set { if (callback != null) callback.To = value; } }
        public int Position { set { if (callback != null) callback.Position = value; } }
    }

    public class ActionResultException : Exception
    {
        public ActionResultException(string message) : base(message) { }
        public ActionResultException(string message, Exception inner) : base(message, inner) { }
    }
}

namespace D3API.Common.ValueContainer
{
    public interface ISerializeOptions
    {
    }

    public interface IVCSerializable
    {
        void SaveTo(IValueContainer dst, ISerializeOptions options);
    }

    public interface IVCDeserializable
    {
        void LoadFrom(IValueContainer src);
    }

    public static class VCLoader
    {
        /// <summary>The stored value, or the default where there is none.</summary>
        public static object Load(IValueContainer src, string name, object default_value)
        {
            return src.GetValue(name) ?? default_value;
        }
    }
}

namespace D3API.Common.GridEditors
{
    /// <summary>Shows a list of strings as comma-separated text in a property grid.</summary>
    public class CsvConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type source_type)
        {
            return source_type == typeof(string) || base.CanConvertFrom(context, source_type);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            var text = value as string;
            return text == null ? base.ConvertFrom(context, culture, value)
                : new List<string>(text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)).ConvertAll(x => x.Trim());
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destination_type)
        {
            return destination_type == typeof(string) && value is List<string> list ? string.Join(", ", list) : base.ConvertTo(context, culture, value, destination_type);
        }
    }

    /// <summary>Plain stand-in for the host's schedule picker of the property grid: edits as text.</summary>
    public class ScheduleSelector : UITypeEditor
    {
    }
}

namespace NetHelpers.Localized
{
    internal static class ResourceText
    {
        public static string Get(Type resources, string key)
        {
            var manager = resources.GetProperty("ResourceManager", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.GetValue(null) as ResourceManager;
            return manager?.GetString(key) ?? resources.GetProperty(key)?.GetValue(null) as string ?? key;
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private static readonly Dictionary<string, ResourceManager> managers = new Dictionary<string, ResourceManager>();
        private readonly Func<string> text;

        public LocalizedDisplayNameAttribute(string key, Type resources) { text = () => ResourceText.Get(resources, key); }

        public LocalizedDisplayNameAttribute(string key, string manager_name)
        {
            text = () => managers.TryGetValue(manager_name, out ResourceManager m) ? m.GetString(key) ?? key : key;
        }

        public static void SetResourceManager(string manager_name, ResourceManager manager) { managers[manager_name] = manager; }

        public override string DisplayName { get { return text(); } }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedCategoryAttribute : CategoryAttribute
    {
        private readonly Type resources;

        public LocalizedCategoryAttribute(string key, Type resources) : base(key) { this.resources = resources; }

        protected override string GetLocalizedString(string value) { return ResourceText.Get(resources, value); }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedHelpURIAttribute : Attribute
    {
        public LocalizedHelpURIAttribute(string key, Type resources) { URI = ResourceText.Get(resources, key); }
        public string URI { get; }
    }
}

namespace Solrovan.Helpers
{
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly Type resources;

        public LocalizedDescriptionAttribute(string key, Type resources) : base(key) { this.resources = resources; }

        public override string Description { get { return NetHelpers.Localized.ResourceText.Get(resources, DescriptionValue); } }
    }
}

namespace D3API.PropertyGrid
{
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private static readonly Dictionary<string, ResourceManager> managers = new Dictionary<string, ResourceManager>();
        private readonly string manager_name;

        public LocalizedDescriptionAttribute(string key, string manager_name) : base(key) { this.manager_name = manager_name; }

        public static void SetResourceManager(string manager_name, ResourceManager manager) { managers[manager_name] = manager; }

        public override string Description
        {
            get { return managers.TryGetValue(manager_name, out ResourceManager m) ? m.GetString(DescriptionValue) ?? DescriptionValue : DescriptionValue; }
        }
    }
}

namespace D3API.Common.Properties
{
    /// <summary>The host's common texts.</summary>
    public static class Resources
    {
        public static string txt_Category_Schedule_processing { get { return "Schedule processing"; } }
    }
}
