/*
 * Serializable description of one Meltevan attribute: an id, a name, an AttributeType and its list
 * of AttributeValue entries. AttrType turns Type into a localized label with the same mapping as
 * Helper.AttributeTypeToString.
 */
using System;
using System.Collections.Generic;

namespace BrariDor.Objects
{
    [Serializable]
    public class MeltevanAttribute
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
        private AttributeType _type;

        public AttributeType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string AttrType
        {
            get
            {
                // Commercial, Jingle, Music, Programm and News each map to a resource string. Any
                // other value gives an empty string.
                switch (Type)
                {
                    case AttributeType.Commercial:
                        return global::MidaZa.Properties.Resources.Advertisment_Str;
                    case AttributeType.Jingle:
                        return global::MidaZa.Properties.Resources.Jingle_Str;
                    case AttributeType.Music:
                        return global::MidaZa.Properties.Resources.Music_Str;
                    case AttributeType.Programm:
                        return global::MidaZa.Properties.Resources.Issue_Str;
                    case AttributeType.News:
                        return global::MidaZa.Properties.Resources.News_Str;
                    default:
                        return String.Empty;
                }
            }
        }
        /// <summary>
        /// Starts as an empty list, so a new attribute can be given values without setting the list
        /// first.
        /// </summary>
        private List<AttributeValue> _attrValues = new List<AttributeValue>();

        public List<AttributeValue> AttributeValues
        {
            get { return _attrValues; }
            // The setter stores whatever list it is given, null included, as the new list.
            set 
            {
                if(_attrValues == null)
                {
                    _attrValues = new List<AttributeValue>();
                }
                _attrValues = value; 
            }
        }        
    }
}
