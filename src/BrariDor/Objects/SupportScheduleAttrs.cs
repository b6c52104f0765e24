/*
 * Wraps a MeltevanTypeAttrValues fixed to the support-schedule key names and passes loading,
 * saving, lookups and toggles straight through to it.
 */
using System;

namespace BrariDor.Objects
{
    public class SupportScheduleAttrs :
        ICloneable
    {
        private MeltevanTypeAttrValues _supportScheduleAttr;

        public SupportScheduleAttrs()
        {
            // These names set the stored layout, a SupportScheduleAttrsCount value plus
            // SupportScheduleAttr_{i} groups under SupportScheduleAttrs, so changing them stops
            // previously saved values from loading.
            _supportScheduleAttr = new MeltevanTypeAttrValues("SupportScheduleAttrs", "SupportScheduleAttrsCount", "SupportScheduleAttr");
        }

        public void Load(string root_path, ExternalSettings settings)
        {
            _supportScheduleAttr.Load(root_path, settings);
        }

        public void Save(string root_path, ExternalSettings settings)
        {
            _supportScheduleAttr.Save(root_path, settings);
        }

        public bool IsAttributeEnabled(AttributeValue attr_val)
        {
            return _supportScheduleAttr.IsAttributeEnabled(attr_val);
        }

        public void SetAttributeEnabled(AttributeValue attr_val, bool enable)
        {
            _supportScheduleAttr.SetAttributeEnabled(attr_val, enable);
        }

        public object Clone()
        {
            // The object initializer replaces the list built by the constructor with a deep copy
            // of this instance's list.
            return new SupportScheduleAttrs() { _supportScheduleAttr = (MeltevanTypeAttrValues)_supportScheduleAttr.Clone() };
        }

    }
}
