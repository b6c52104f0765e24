/*
 * Describes one attribute value used in scheduling: identity, ordering, priority, selection type,
 * category lists, separation rules and the spots carrying it. It also keeps per-schedule counters
 * keyed by spot duration, in SpotBlockMaxValue objects. UpdateBlocksMaxValue builds those counters
 * from the current Spots, under the key -1. GetMaxBlockValue then hands out the next number for a
 * spot's duration, and ResetMaxBlockValue renumbers a group. Spots should therefore be assigned
 * before UpdateBlocksMaxValue runs, and that must run before the counters are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrariDor.Objects
{
    [Serializable]
    public class AttributeValue: IComparable, ICloneable
    {
        public const string TrafficAttrValue = "traffic";
        private int id;
        private int processOrder;
        private int order = 1;
        private string name;
        private int maxCount = 1;
        /// <summary>
        /// Public field backing ElemType; writing it directly and through the property have the
        /// same effect.
        /// </summary>
        public int elemType = 0;
        private Priority currentPriority;
        private SelectType selType;

        /// <summary>
        /// Runtime-only flag; it is not serialized and Clone does not copy it, so a clone starts
        /// with false.
        /// </summary>
        [NonSerialized]
        private bool isAttributeExists = false;

        /// <summary>
        /// Spots are not serialized, so a deserialized instance does not carry them and must be
        /// given spots again.
        /// </summary>
        [NonSerialized]
        private List<SpotElem> spots = new List<SpotElem>();
        
        /// <summary>
        /// Counters per schedule key, each list holding one SpotBlockMaxValue per shared duration;
        /// not serialized and rebuilt by UpdateBlocksMaxValue.
        /// </summary>
        [NonSerialized]
        private Dictionary<int, List<SpotBlockMaxValue>> blocksMaxValueBySchedule = new Dictionary<int, List<SpotBlockMaxValue>>();
        
        private List<AttributeSeparationRule> separationRules = new List<AttributeSeparationRule>();
        private Dictionary<AttributeType, List<string>> categoryMap = new Dictionary<AttributeType, List<string>>();

        public AttributeValue()
        {

        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public int ProcessOrder
        {
            get { return processOrder; }
            set { processOrder = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int ElemType
        {
            get { return elemType; }
            set { elemType = value; }
        }

        public int Order
        {
            get { return order; }
            set { order = value; }
        }

        public Priority CurrentPriority
        {
            get { return currentPriority; }
            set { currentPriority = value; }
        }

        public string Category
        {
            // Joins values within one category key with "; " and separates keys with ", ", e.g.
            // {A: [x, y], B: [z]} gives "x; y, z". A key whose list is empty while res is still
            // empty adds no separator.
            get {
                string res = string.Empty;
                foreach (KeyValuePair<AttributeType, List<string>> pair in CategoryMap) {
                    if (!string.IsNullOrEmpty(res)) {
                        res += ", ";
                    }
                    res += string.Join("; ", pair.Value.ToArray());
                }
                return res;
            }
        }

        public SelectType SelType
        {
            get { return selType; }
            set { selType = value; }
        }

        public int MaxCount
        {
            get { return maxCount; }
            set { maxCount = value; }
        }

        public double MinDuration
        {
            get {
                // Returns 0 with no spots; otherwise the RuntimeDuration of the first spot in the
                // order the Spots setter sorted them.
                if (spots.Count == 0)
                {
                    return 0;
                }

                return spots[0].RuntimeDuration;
            }
        }

        public string MinFormatDuration
        {
            get
            {
                return MinDuration.ToString();
            }
        }

        public double MaxDuration
        {
            get
            {
                // Mirror of MinDuration using the last spot. Both depend on the list still being
                // in sorted order, which later Add calls on Spots do not maintain.
                if (spots.Count == 0)
                {
                    return 0;
                }

                return spots[spots.Count - 1].RuntimeDuration;
            }
        }

        public string MaxFormatDuration
        {
            get
            {
                return MaxDuration.ToString();
            }
        }

        public List<SpotElem> Spots
        {
            get { return spots; }
            set
            {
                // The assigned list itself is kept and sorted in place, so the caller's list is
                // reordered too.
                spots = value;
                spots.Sort();
                
                
            }
        }

        public Dictionary<AttributeType, List<string>> CategoryMap
        {
            get { return categoryMap; }
            set { categoryMap = value; }
        }

        public List<AttributeSeparationRule> Rules
        {
            get { return separationRules; }
            set { separationRules = value; }
        }

        public bool IsTraffic
        {
            // Case-insensitive comparison with TrafficAttrValue; a null or empty name is never
            // traffic.
            get { return !String.IsNullOrEmpty(name) && name.ToLower() == TrafficAttrValue; }
        }

        public bool TimeStretchEnable
        {
            get
            {
                // This flag and SupportScheduleEnable are stored through SettingsHelper, not in a
                // field here, so Clone does not copy them.
                return SettingsHelper.IsAttributeTimeStretched(this);
            }

            set
            {
                SettingsHelper.SetAttributeTimeStretched(this, value);
            }
        }

        public bool SupportScheduleEnable
        {
            get
            {
                return SettingsHelper.IsAttributeEnableForSupportSchedule(this);
            }

            set {
                SettingsHelper.EnableAttibuteForSupportSchedule(this, value);
            }
        }

        public Dictionary<int, List<SpotBlockMaxValue>> BlocksMaxValueBySchedule
        {
            get { return blocksMaxValueBySchedule; }
            set { blocksMaxValueBySchedule = value; }
        }

        public bool IsAttributeExists {
            get { return this.isAttributeExists; }
            set { this.isAttributeExists = value; }
        }

        public int CompareTo(object obj)
        {
            // Orders attribute values by Order alone. Comparing with anything other than an
            // AttributeValue fails in the cast.
            AttributeValue attr = (AttributeValue)obj;
            return this.Order.CompareTo(attr.Order);
        }


        public object Clone()
        {
            // Deep copy: category lists, separation rules, spots and block counters are all new
            // objects. Each spot is cloned and added after the empty Spots list is set, so the
            // clone keeps the source's spot order.
            AttributeValue res = new AttributeValue();
            res.Id = this.id;
            res.ProcessOrder = this.processOrder;
            res.Name = this.name;
            res.CurrentPriority = this.CurrentPriority;
            res.ElemType = this.elemType;
            res.Order = this.order;
            res.SelType = this.selType;
            res.MaxCount = this.maxCount;
            res.CategoryMap = new Dictionary<AttributeType,List<string>>();
            if (this.CategoryMap != null)
            {
                foreach (KeyValuePair<AttributeType, List<string>> pair in this.CategoryMap)
                {
                    List<string> list = new List<string>();
                    foreach (string st in pair.Value)
                    {
                        list.Add(st);
                    }
                    res.CategoryMap[pair.Key] = list;
                }
            }
            res.Rules = new List<AttributeSeparationRule>();
            if (this.separationRules != null)
            {
                foreach (AttributeSeparationRule rule in this.separationRules)
                {
                    res.Rules.Add((AttributeSeparationRule)rule.Clone());
                }
            }

            res.Spots = new List<SpotElem>();
            if (this.spots != null)
            {
                foreach (SpotElem elem in this.spots)
                {
                    res.Spots.Add((SpotElem)elem.Clone());
                }
            }

            res.BlocksMaxValueBySchedule = new Dictionary<int, List<SpotBlockMaxValue>>();
            if (BlocksMaxValueBySchedule != null)
            {
                foreach (KeyValuePair<int, List<SpotBlockMaxValue>> kvp in BlocksMaxValueBySchedule)
                {
                    List<SpotBlockMaxValue> list = new List<SpotBlockMaxValue>();

                    foreach (SpotBlockMaxValue max_value in kvp.Value)
                    {
                        list.Add((SpotBlockMaxValue)max_value.Clone());
                    }
                    res.BlocksMaxValueBySchedule[kvp.Key] = list;
                }
            }
            return res;
        }

        public void UpdateBlocksMaxValue()
        {
            if (blocksMaxValueBySchedule == null)
            {
                blocksMaxValueBySchedule = new Dictionary<int, List<SpotBlockMaxValue>>();
            }

            // Clearing drops every schedule key, not only -1, so counters stored under other keys
            // are lost on each rebuild.
            blocksMaxValueBySchedule.Clear();

            List<SpotBlockMaxValue> BlockMaxValue = new List<SpotBlockMaxValue>();
            Dictionary<double, int> durationCount = new Dictionary<double, int>();

            // Counts spots per exact RuntimeDuration value, e.g. durations 30, 30, 15 give {30: 2,
            // 15: 1}.
            foreach (SpotElem elem in this.spots)
            {
                if (!durationCount.ContainsKey(elem.RuntimeDuration))
                {
                    durationCount.Add(elem.RuntimeDuration, 0);
                }
                durationCount[elem.RuntimeDuration]++;
            }

            foreach (KeyValuePair<double, int> kvp in durationCount)
            {
                // Only durations shared by at least two spots get a counter; in the example above
                // only 30 does, built from the two 30-second spots.
                if (kvp.Value != 1)
                {
                    SpotBlockMaxValue max_value = new SpotBlockMaxValue();
                    max_value.UpdateMaxValue(spots.FindAll(delegate(SpotElem elem)
                                                            {
                                                                return elem.RuntimeDuration == kvp.Key;
                                                            }));
                    BlockMaxValue.Add(max_value);
                }
            }

            // With no shared durations nothing is stored, so GetMaxBlockValue for -1 returns 0.
            if (BlockMaxValue.Count == 0)
            {
                return;
            }
            blocksMaxValueBySchedule.Add(-1, BlockMaxValue);
        }


        /// <summary>
        /// Returns 0 when the schedule key is absent, its list is empty, or no counter matches the
        /// element's duration.
        /// </summary>
        public int GetMaxBlockValue(int schedule, SpotElem elem)
        {
            if (!blocksMaxValueBySchedule.ContainsKey(schedule)) 
            {
                return 0;
            }
            List<SpotBlockMaxValue> list = blocksMaxValueBySchedule[schedule];

            if (list.Count == 0)
            {
                return 0;
            }

            SpotBlockMaxValue max_value = list.Find(delegate(SpotBlockMaxValue value)
                                                    {
                                                        return value.BlockDuration == elem.RuntimeDuration;
                                                    });
            if (max_value == null)
            {
                return 0;
            }
            // Pre-increments and stores the counter, so each call hands out the next number: a
            // MaxValue of 3 returns 4 and leaves 4 for the next caller.
            return ++max_value.MaxValue;
        }

        /// <summary>
        /// Unlike GetMaxBlockValue, the schedule key must already exist; the dictionary indexer
        /// throws KeyNotFoundException otherwise.
        /// </summary>
        public void ResetMaxBlockValue(int schedule, List<SpotElem> elems)
        {
            List<SpotBlockMaxValue> list = blocksMaxValueBySchedule[schedule];
            if (list.Count == 0)
            {
                return;
            }

            if (elems.Count == 0)
            {
                return;
            }
            SpotBlockMaxValue max_value = list.Find(delegate(SpotBlockMaxValue value)
            {
                // The counter is chosen by the first element's duration, so elems is expected to
                // hold spots of one duration.
                return value.BlockDuration == elems[0].RuntimeDuration;
            });
            if (max_value == null)
            {
                return;
            }

            max_value.ResetElements(elems);
        }
    }
}
