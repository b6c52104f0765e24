using BrariDor.Objects;

namespace BrariDor.Forms
{
    /// <summary>
    /// This returns true when the pack's name clashes with another pack's.
    /// </summary>
    public delegate bool CheckPackName(SchedulePack pack);
}
