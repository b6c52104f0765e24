using System;
using System.Collections.Generic;

namespace BrariDor.Objects
{
    /// <summary>
    /// One set of filler rules (a tab): the blocks it applies to and its attribute values.
    /// Serialized with BinaryFormatter into the schedule's set file.
    /// </summary>
    [Serializable]
    public class BlockMeltevanType : ICloneable
    {
        private List<AttributeValue> attributes = new List<AttributeValue>();

        public Guid BlockId { get; set; }

        public string MeltevanTypeName { get; set; }

        /// <summary>
        /// The block's user attribute value this set applies to; empty means every block of the type.
        /// </summary>
        public string UserBlockAttrib { get; set; }

        public BlockMediaType BlockMediaType { get; set; }

        /// <summary>
        /// A new set starts with the first content kind that the settings dialog offers.
        /// </summary>
        public AttributeType CommercialMediaType { get; set; } = AttributeType.Commercial;

        public bool EnableTimePeriodRule { get; set; }

        public double TimePeriodBegin { get; set; }

        public double TimePeriodEnd { get; set; }

        public List<AttributeValue> Attributes
        {
            get { return attributes; }
            set { attributes = value; }
        }

        /// <summary>
        /// Deep copy: each attribute value is cloned.
        /// </summary>
        public object Clone()
        {
            BlockMeltevanType clone = (BlockMeltevanType)MemberwiseClone();
            clone.attributes = Algorithm.CloneAttrList(attributes);
            return clone;
        }
    }
}
