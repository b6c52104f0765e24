/*
 * Element kinds numbered 0 through 8, marked obsolete so that any use is flagged as deprecated.
 */
using System;

namespace BrariDor.Objects
{
    [Obsolete("enum is deprecated")]
    public enum DercoElemType
    {
        Opener = 0,
        Promo = 1,
        In = 2,
        Traffic = 3,
        Out = 4,
        MeltevanSong = 5,
        Torti = 6,
        StationID = 7,
        Closer = 8
    }
}
