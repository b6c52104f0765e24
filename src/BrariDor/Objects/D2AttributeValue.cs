using System;

namespace BrariDor.Objects
{
    /// <summary>
    /// One value of a user attribute. Stored with the separation rules in the set file.
    /// </summary>
    [Serializable]
    public class D2AttributeValue : ICloneable
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
