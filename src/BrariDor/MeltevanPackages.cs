/*
 * Static holder for one shared SchedulePackManager; the class cannot be instantiated.
 */
using BrariDor.Objects;

namespace BrariDor
{
    public class MeltevanPackages
    {
        public static SchedulePackManager PackManager;

        private MeltevanPackages() { }
    }
}
