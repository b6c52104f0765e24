using System;
using System.Collections.Generic;
using System.Linq;

using BrariDor.Objects;

namespace BrariDor.Objects
{
    /// <summary>
    /// Set of (AttributeName, AttributeType) pairs stored under one settings path: a count key plus
    /// one indexed sub-key per entry.
    /// </summary>
    public class MeltevanTypeAttrValues : ICloneable
    {
        public class MeltevanTypeAttrValue : ICloneable
        {
            public MeltevanTypeAttrValue() { }
            public string AttributeName { get; set; }
            public int AttributeType { get; set; }
            #region ICloneable Members

            public object Clone()
            {
                return new MeltevanTypeAttrValue()
                {
                    AttributeName = this.AttributeName,
                    AttributeType = this.AttributeType
                };
            }

            #endregion
        }

        private string _path;
        private string _attrCountName;
        private string _attrValueName;

        private List<MeltevanTypeAttrValue> _attrValues = new List<MeltevanTypeAttrValue>();

        public MeltevanTypeAttrValues(string path, string attr_count_name, string attr_value_name)
        {
            _path = path;
            _attrCountName = attr_count_name;
            _attrValueName = attr_value_name;
        }

        /// <summary>
        /// Appends to the current list without clearing it, so a second Load duplicates entries. A
        /// missing count key means no entries. A missing name or type leaves null or 0. A
        /// non-numeric value makes Convert throw.
        /// </summary>
        public void Load(string root_path, ExternalSettings settings)
        {
            Int32 attributes_count = 0;
            // With the TimeStretchAttrs names this reads
            // "root\TimeStretchAttrs\TimeStretchAttrsCount".
            object value_obj = settings.GetValue(String.Format("{0}\\{1}\\{2}", root_path, _path, _attrCountName));
            if (value_obj != null)
            {
                attributes_count = Convert.ToInt32(value_obj);
            }

            for (int i = 0; i < attributes_count; i++)
            {
                MeltevanTypeAttrValue attr = new MeltevanTypeAttrValue();

                // Entry i lives under "root\path\{valueName}_{i}", for example
                // "root\TimeStretchAttrs\TimeStretchAttr_0\AttributeName".
                value_obj = settings.GetValue(String.Format("{0}\\{1}\\{2}_{3}\\AttributeName",
                    root_path, _path, _attrValueName, i));
                if (value_obj != null)
                {
                    attr.AttributeName = Convert.ToString(value_obj);
                }

                value_obj = settings.GetValue(String.Format("{0}\\{1}\\{2}_{3}\\AttributeType",
                    root_path, _path, _attrValueName, i));
                if (value_obj != null)
                {
                    attr.AttributeType = Convert.ToInt32(value_obj);
                }

                _attrValues.Add(attr);
            }
        }

        /// <summary>
        /// Writes the count first and then entries 0 to Count-1. Higher-index keys left from an
        /// earlier, larger save are not deleted, but Load reads only up to the count, so they are
        /// ignored.
        /// </summary>
        public void Save(string root_path, ExternalSettings settings)
        {
            settings.SetValue(String.Format("{0}\\{1}\\{2}",
                root_path, _path, _attrCountName), _attrValues.Count);

            for (int i = 0; i < _attrValues.Count; i++)
            {
                settings.SetValue(String.Format("{0}\\{1}\\{2}_{3}\\AttributeName",
                    root_path, _path, _attrValueName, i), _attrValues[i].AttributeName);

                // The type is written as a string; Load turns it back into an int with
                // Convert.ToInt32.
                settings.SetValue(String.Format("{0}\\{1}\\{2}_{3}\\AttributeType",
                    root_path, _path, _attrValueName, i), _attrValues[i].AttributeType.ToString());
            }
        }

        /// <summary>
        /// The lookup lowercases the incoming name but not the stored one. Only lowercase stored
        /// names can match, and SetAttributeEnabled always stores lowercase.
        /// </summary>
        public bool IsAttributeEnabled(AttributeValue attr_val)
        {
            return _attrValues.Any(x => x.AttributeName == attr_val.Name.ToLower()
                && x.AttributeType == attr_val.ElemType);
        }

        /// <summary>
        /// Enabling an existing pair or disabling an absent one changes nothing, so this method
        /// never adds duplicates.
        /// </summary>
        public void SetAttributeEnabled(AttributeValue attr_val, bool enable)
        {
            var attribute_val = _attrValues.FirstOrDefault(x => x.AttributeName == attr_val.Name.ToLower()
                && x.AttributeType == attr_val.ElemType);
            if (attribute_val == null)
            {
                if (enable)
                {
                    attribute_val = new MeltevanTypeAttrValue();
                    attribute_val.AttributeName = attr_val.Name.ToLower();
                    attribute_val.AttributeType = attr_val.ElemType;
                    _attrValues.Add(attribute_val);
                }
            }
            else
            {
                if (!enable)
                    _attrValues.Remove(attribute_val);
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Deep copy: the clone gets its own list and element copies, so later changes to either
        /// side don't affect the other.
        /// </summary>
        public object Clone()
        {
            MeltevanTypeAttrValues clone = new MeltevanTypeAttrValues(_path, _attrCountName, _attrValueName);
            clone._attrValues = new List<MeltevanTypeAttrValue>();
            foreach (var element in _attrValues)
            {
                clone._attrValues.Add((MeltevanTypeAttrValue)element.Clone());
            }

            return clone;
        }

        #endregion
    }
    
    /// <summary>
    /// Time-stretch flags kept under the "TimeStretchAttrs" settings path.
    /// </summary>
    public class TimeStretchAttrs : ICloneable
    {
        private MeltevanTypeAttrValues _timeStretchAttr;

        public TimeStretchAttrs()
        {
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

        public void SetAttributeTimeStretched(AttributeValue attr_val, Boolean time_stretch_enable)
        {
            _timeStretchAttr.SetAttributeEnabled(attr_val, time_stretch_enable);
        }


        #region ICloneable Members

        public object Clone()
        {
            // The initializer replaces the empty set created by the constructor with a copy of
            // this one.
            return new TimeStretchAttrs()
            {
                _timeStretchAttr = (MeltevanTypeAttrValues)_timeStretchAttr.Clone()
            };
        }

        #endregion
    }

    /// <summary>
    /// Support-schedule flags kept under the "SupportScheduleAttrs" settings path; same storage
    /// rules as TimeStretchAttrs.
    /// </summary>
    public class SupportScheduleAttrs : ICloneable
    {
        private MeltevanTypeAttrValues _supportScheduleAttr;

        public SupportScheduleAttrs()
        {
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

        public void SetAttributeEnabled(AttributeValue attr_val, Boolean time_stretch_enable)
        {
            _supportScheduleAttr.SetAttributeEnabled(attr_val, time_stretch_enable);
        }

        #region ICloneable Members

        public object Clone()
        {
            return new SupportScheduleAttrs()
            {
                _supportScheduleAttr= (MeltevanTypeAttrValues)_supportScheduleAttr.Clone()
            };
        }

        #endregion
    }

    /// <summary>
    /// These extensions always use the global CmnExternalSettings.ExtSettings. StretchCalculator
    /// instead reads the TimeStretchAttrs of the Settings instance it is given.
    /// </summary>
    public static class SettingsHelper
    {
        public static bool IsAttributeTimeStretched(this AttributeValue attr_val)
        {
            return CmnExternalSettings.ExtSettings.TimeStretchAttrs.IsAttributeTimeStretched(attr_val);
        }

        public static void SetAttributeTimeStretched(this AttributeValue attr_val, Boolean time_stretch_enable)
        {
            CmnExternalSettings.ExtSettings.TimeStretchAttrs.SetAttributeTimeStretched(attr_val, time_stretch_enable);
        }

        public static bool IsAttributeEnableForSupportSchedule(this AttributeValue attr_val)
        {
            return CmnExternalSettings.ExtSettings.SupportScheduleAttrs.IsAttributeEnabled(attr_val);
        }

        /// <summary>
        /// Despite its name, time_stretch_enable here turns support-schedule use on or off.
        /// </summary>
        public static void EnableAttibuteForSupportSchedule(this AttributeValue attr_val, Boolean time_stretch_enable)
        {
            CmnExternalSettings.ExtSettings.SupportScheduleAttrs.SetAttributeEnabled(attr_val, time_stretch_enable);
        }
    }
}
