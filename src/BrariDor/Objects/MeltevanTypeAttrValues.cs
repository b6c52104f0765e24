/*
 * Keeps a list of attribute name and element type pairs that marks which attributes are switched
 * on, and persists it through ExternalSettings under backslash-joined keys built from a root path
 * and the three names given to the constructor. Load reads a count key and then one name key and
 * one type key per index, and Save writes the same layout back. Lookups and toggles match on the
 * lowercased attribute name together with ElemType. Clone copies each entry, so the copy can
 * change without touching the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrariDor.Objects
{
    public class MeltevanTypeAttrValues :
        ICloneable
    {
        /// <summary>
        /// One stored pair; Clone copies both properties into a new instance.
        /// </summary>
        public class MeltevanTypeAttrValue :
            ICloneable
        {
            public string AttributeName { get; set; }
            public int AttributeType { get; set; }

            public MeltevanTypeAttrValue()
            {
            }

            public object Clone()
            {
                return new MeltevanTypeAttrValue() { AttributeName = AttributeName, AttributeType = AttributeType };
            }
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

        public void Load(string root_path, ExternalSettings settings)
        {
            // A missing count key leaves the count at 0, so no entries are read.
            var attr_count = 0;
            var attr_count_obj = settings.GetValue(String.Format("{0}\\{1}\\{2}", root_path, _path, _attrCountName));
            if (attr_count_obj != null)
            {
                attr_count = Convert.ToInt32(attr_count_obj);
            }

            // Each entry is appended to the current list, and a missing name or type key leaves
            // that property null or 0.
            for (var i = 0; i < attr_count; i++)
            {
                var attr_val = new MeltevanTypeAttrValue();
                // For example, with path "TimeStretchAttrs" and value name "TimeStretchAttr",
                // entry 2 under root R is read from
                // R\TimeStretchAttrs\TimeStretchAttr_2\AttributeName.
                var attr_name_obj = settings.GetValue(String.Format("{0}\\{1}\\{2}_{3}\\AttributeName", root_path, _path, _attrValueName, i));
                if (attr_name_obj != null)
                {
                    attr_val.AttributeName = Convert.ToString(attr_name_obj);
                }

                var attr_type_obj = settings.GetValue(String.Format("{0}\\{1}\\{2}_{3}\\AttributeType", root_path, _path, _attrValueName, i));
                if (attr_type_obj != null)
                {
                    attr_val.AttributeType = Convert.ToInt32(attr_type_obj);
                }

                _attrValues.Add(attr_val);
            }
        }

        public void Save(string root_path, ExternalSettings settings)
        {
            // The count is written first so Load knows how many indexed entries to read; the type
            // is written as a string, which Load turns back into a number with Convert.ToInt32.
            settings.SetValue(String.Format("{0}\\{1}\\{2}", root_path, _path, _attrCountName), _attrValues.Count);
            for (var i = 0; i < _attrValues.Count; i++)
            {
                settings.SetValue(String.Format("{0}\\{1}\\{2}_{3}\\AttributeName", root_path, _path, _attrValueName, i), _attrValues[i].AttributeName);
                settings.SetValue(String.Format("{0}\\{1}\\{2}_{3}\\AttributeType", root_path, _path, _attrValueName, i), _attrValues[i].AttributeType.ToString());
            }
        }

        public bool IsAttributeEnabled(AttributeValue attr_val)
        {
            // The stored name is compared with the lowercased attribute name using case-sensitive
            // string equality, so a stored name containing capitals never matches.
            return _attrValues.Any(x => x.AttributeName == attr_val.Name.ToLower() && x.AttributeType == attr_val.ElemType);
        }

        public void SetAttributeEnabled(AttributeValue attr_val, bool enable)
        {
            // Only the first match is found or removed, and an entry is added only when none
            // matches, so this method on its own never creates duplicates; enabling a pair that is
            // already present, or disabling one that is absent, changes nothing.
            var val = _attrValues.FirstOrDefault(x => x.AttributeName == attr_val.Name.ToLower() && x.AttributeType == attr_val.ElemType);

            if(val == null)
            {
                if (enable)
                {
                    val = new MeltevanTypeAttrValue();
                    val.AttributeName = attr_val.Name.ToLower();
                    val.AttributeType = attr_val.ElemType;

                    _attrValues.Add(val);
                }
            }
            else
            {
                if (!enable)
                {
                    _attrValues.Remove(val);
                }
            }
        }

        public object Clone()
        {
            // The constructor already makes an empty list; the entries are then cloned one by one
            // so the copy shares no items with this instance.
            MeltevanTypeAttrValues clone = new MeltevanTypeAttrValues(_path, _attrCountName, _attrValueName);
            clone._attrValues = new List<MeltevanTypeAttrValue>();

            foreach(var attr in _attrValues)
            {
                clone._attrValues.Add((MeltevanTypeAttrValue)attr.Clone());
            }

            return clone;
        }
    }
}
