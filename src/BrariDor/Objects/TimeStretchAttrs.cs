/*
 * Wraps a MeltevanTypeAttrValues fixed to the time-stretch key names and passes loading, saving,
 * lookups and toggles straight through to it.
 */
using System;

namespace BrariDor.Objects
{
    public class TimeStretchAttrs :
        ICloneable
    {
        private MeltevanTypeAttrValues _timeStretchAttr;

        public TimeStretchAttrs()
        {
            // These names set the stored layout, a TimeStretchAttrsCount value plus
            // TimeStretchAttr_{i} groups under TimeStretchAttrs, so changing them stops previously
            // saved values from loading.
            _timeStretchAttr = new MeltevanTypeAttrValues("TimeStretchAttrs", "TimeStretchAttrsCount", "TimeStretchAttr");
        }

        public void Load(string root_path, ExternalSettings settings)
        {
            _timeStretchAttr.Load(root_path, settings);
        }

        public void Save(string root_path, ExternalSettings settings)
        {
            _timeStretchAttr.Save(root_path, settings);
        }

        public bool IsAttributeTimeStretched(AttributeValue attr_val)
        {
            return _timeStretchAttr.IsAttributeEnabled(attr_val);
        }

        public void SetAttributeTimeStretched(AttributeValue attr_val, bool time_stretch_enable)
        {
            _timeStretchAttr.SetAttributeEnabled(attr_val, time_stretch_enable);
        }

        public object Clone()
        {
            // The object initializer replaces the list built by the constructor with a deep copy
            // of this instance's list.
            return new TimeStretchAttrs() { _timeStretchAttr = (MeltevanTypeAttrValues)_timeStretchAttr.Clone() };
        }

    }
}
