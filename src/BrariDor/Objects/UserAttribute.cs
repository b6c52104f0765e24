/*
 * A named attribute value attached to a spot, with ids and a schedule order. Changing the order
 * notifies subscribers through OnUpdateScheduleOrder. Clone produces a shallow copy.
 */
using System;

namespace BrariDor.Objects
{
    [Serializable]
    public class UserAttribute : ICloneable
    {
        private int id;
        private int attrvalId;

        private string name;
        private string attrValue;
        private int schOrder;

        public UserAttribute()
        {
        }

        public UserAttribute(int attr_id, string attr_name, string attr_value, int attrval_id = 0, int sch_order = 0)
        {
            Id = attr_id;
            Name = attr_name;
            Value = attr_value;
            AttrValId = attrval_id;
            SchOrder = sch_order;
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public int AttrValId
        {
            get { return attrvalId; }
            set { attrvalId = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Value
        {
            get { return attrValue; }
            set { attrValue = value; }
        }

        public int SchOrder
        {
            get { return schOrder; }
            set {
                // The event fires only on an actual change; assigning the current value again
                // raises nothing.
                if (schOrder != value)
                {
                    schOrder = value;
                    if (OnUpdateScheduleOrder != null)
                    {
                        OnUpdateScheduleOrder(this);
                    }
                }
            }
        }

        /// <summary>
        /// Handlers are excluded from serialization, so a deserialized instance starts with none
        /// subscribed.
        /// </summary>
        [field: NonSerialized]
        public event UpdateScheduleOrder OnUpdateScheduleOrder;

        public object Clone()
        {
            // MemberwiseClone also copies the event's delegate field, so the clone notifies the
            // same subscribers as the original.
            return this.MemberwiseClone();
        }
    }
}
