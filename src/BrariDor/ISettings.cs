/*
 * Contract for settings holders that commit pending changes through SaveChanges.
 */
using BrariDor.Objects;

namespace BrariDor
{
    public interface ISettings
    {
        void SaveChanges();
    }
}
