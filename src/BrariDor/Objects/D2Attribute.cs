/*
 * Serializable attribute with an id, a name and a list of values, which can be deep-copied and can
 * also stand for a title separator. Clone copies the scalar fields and clones each value, so edits
 * to a copy's list do not reach the original. CreateCustomSeparationAttrib builds the Title
 * separator with the id that AttributeExtension treats as Title.
 */
using System;
using System.Collections.Generic;

namespace BrariDor.Objects
{
    [Serializable]
    public class D2Attribute : ICloneable
    {
        private int _id;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private List<D2AttributeValue> _values;

        public List<D2AttributeValue> Values
        {
            get { return _values; }
            set { _values = value; }
        }

        #region ICloneable Members

        public object Clone()
        {
            // MemberwiseClone copies Id and Name. When _values is null the clone also has null
            // Values.
            D2Attribute d2Attribute = (D2Attribute)MemberwiseClone();
            if (_values != null)
            {
                d2Attribute.Values = new List<D2AttributeValue>();
                foreach (D2AttributeValue item in _values)
                {
                    d2Attribute.Values.Add((D2AttributeValue)item.Clone());
                }
            }
            return d2Attribute;
        }
        
        #endregion

        public static D2Attribute CreateCustomSeparationAttrib( CustomSeparation separation_type )
        {
            // Any kind other than Title yields an empty attribute: Id 0, null Name and null
            // Values.
            if (separation_type == CustomSeparation.Title)
            {
                return new D2Attribute() { Id = AttributeExtension.TITLE_SEPARATION_ID, Name = global::MidaZa.Properties.Resources.TitleSeparation_Str };
            }

            return new D2Attribute();
        }
    }
}
