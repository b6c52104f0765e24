/*
 * Tracks, for one spot duration, the highest schedule order handed out among spots of that
 * duration.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrariDor.Objects
{
    public class SpotBlockMaxValue : ICloneable
    {
        public double BlockDuration;

        public int MaxValue;

        public SpotBlockMaxValue() {
        }

        public void UpdateMaxValue(List<SpotElem> elems)
        {
            if (elems.Count <= 1) {
                MaxValue = 0;
            }
            // Sorting reorders the caller's list in place. The last element after
            // SortElemByPlayedCount supplies both the duration and the starting MaxValue.
            elems.Sort(new SortElemByPlayedCount());
            BlockDuration = elems[elems.Count - 1].RuntimeDuration;
            MaxValue = elems[elems.Count - 1].SchOrderAttribute.SchOrder;
        }

        public void ResetElements(List<SpotElem> elems)
        {
            int i = 0;
            // Renumbers in sorted order from 0, so three elements get 0, 1, 2 and MaxValue becomes
            // 3.
            elems.Sort(new SortElemByPlayedCount());
            foreach (SpotElem elem in elems)
            {
                elem.SchOrderAttribute.SchOrder = i++;
            }
            MaxValue = i;
        }

        public object Clone()
        {
            SpotBlockMaxValue res = new SpotBlockMaxValue();
            res.BlockDuration = this.BlockDuration;
            res.MaxValue = this.MaxValue;
            return res;
        }
    }
}
