/*
 * Serializable kinds of item attribute, with Undefined as the zero default value.
 */
using System;

namespace BrariDor.Objects
{
    [Serializable]
    public enum AttributeType
    {
        Undefined = 0,
        Commercial = 1,
        Jingle = 2,
        Music = 3,
        Programm = 4,
        News = 5
    }
}
