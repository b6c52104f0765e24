/*
 * Serializable priority levels numbered 0 to 8, each naming whether an item is necessary and how
 * spots, in a block or in a group, are involved.
 */
using System;

namespace BrariDor.Objects
{
    [Serializable, Flags]
    public enum Priority
    {
        Unnecessary = 0,
        Necessary = 1,
        NecessaryWithSpots = 2,
        NecessaryWithoutSpots = 3,
        UnnecessaryWithSpots = 4,
        NecessaryWithSpotsInGroup = 5,
        UnnecessaryWithSpotsInGroup = 6,
        NecessaryWithSpotsInGroupAndWithoutSpotsInBlock = 7,
        NecessaryWithoutSpotsUnnecessaryWithSpots = 8
    }
}
