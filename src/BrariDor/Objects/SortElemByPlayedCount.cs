using System.Collections.Generic;

namespace BrariDor.Objects
{
    /// <summary>
    /// Orders spots by their schedule order, ascending: the least played first. A spot without a
    /// schedule-order attribute counts as 0.
    /// </summary>
    public class SortElemByPlayedCount : IComparer<SpotElem>
    {
        public int Compare(SpotElem x, SpotElem y)
        {
            return PlayedCount(x).CompareTo(PlayedCount(y));
        }

        private static int PlayedCount(SpotElem elem)
        {
            return elem.SchOrderAttribute == null ? 0 : elem.SchOrderAttribute.SchOrder;
        }
    }
}
