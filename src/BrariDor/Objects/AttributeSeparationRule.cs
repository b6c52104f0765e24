/*
 * Holds one separation rule, a block count, a relative time, an active flag and a list of
 * D2Attribute entries, and turns a spot element's user attributes into the subset this rule
 * applies to. CheckedAttribs walks the rule's attributes in list order and collects matching
 * UserAttribute objects from the element. Title-type attributes yield an attribute built from the
 * spot name instead. Clone gives a copy whose attribute list can change without touching the
 * source.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrariDor.Objects
{
    [Serializable]
    public class AttributeSeparationRule: ICloneable
    {
        public AttributeSeparationRule()
        {
            Blocks = 0;
            RelativeTime = 0;
            Attributes = new List<D2Attribute>();
            IsActive = false;
        }

        public int Blocks
        {
            get;
            set;
        }

        public int RelativeTime
        {
            get;
            set;
        }

        public List<D2Attribute> Attributes
        {
            get;
            set;
        }

        public bool IsActive
        {
            get;
            set;
        }

        /// <summary>
        /// Result order follows Attributes, and an attribute listed twice contributes twice;
        /// elements lacking a named attribute simply add nothing for it.
        /// </summary>
        public List<UserAttribute> CheckedAttribs(SpotElem elem)
        {
            List<UserAttribute> res = new List<UserAttribute>();
            List<UserAttribute> elemAttribs = elem.UserAttributes;
            foreach (D2Attribute attrib in Attributes)
            {
                // A Title attribute is emitted whatever the element carries, with the element's
                // SpotName as its value.
                if (attrib.GetSeparationType() == CustomSeparation.Title)
                {
                    res.Add(new UserAttribute(attrib.Id, attrib.Name, elem.SpotName));
                    continue;
                }
                if (elemAttribs.Exists(x => x.Name == attrib.Name))
                {
                    List<UserAttribute> valuesAttribs = new List<UserAttribute>();
                    
                    // An attribute with no listed values accepts every element attribute of that
                    // name, e.g. two "Genre" entries both pass.
                    if (attrib.Values.Count == 0)
                    {
                        valuesAttribs.AddRange(elemAttribs.Where(x => x.Name == attrib.Name));
                    }
                    else
                    {
                        // Otherwise only element attributes whose Value equals the Name of one of
                        // the rule's values are kept; none matching adds nothing.
                        valuesAttribs = elemAttribs.FindAll(user_attrib => user_attrib.Name == attrib.Name && attrib.Values.Exists(x => x.Name == user_attrib.Value));
                        if (valuesAttribs.Count == 0) continue;
                    }

                    res.AddRange(valuesAttribs);
                }
            }

            return res;
        }

        /// <summary>
        /// MemberwiseClone copies the scalar properties; the attribute list is then rebuilt from
        /// per-item clones so the copy shares no D2Attribute with this rule.
        /// </summary>
        public object Clone()
        {
            AttributeSeparationRule res = (AttributeSeparationRule)MemberwiseClone();
            if (Attributes != null)
            {
                List<D2Attribute> atribs = new List<D2Attribute>();
                foreach (D2Attribute atrib in Attributes)
                {
                    atribs.Add((D2Attribute)atrib.Clone());
                }
                res.Attributes = atribs;
            }
            return res;
        }
    }
}
