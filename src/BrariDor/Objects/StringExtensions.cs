/*
 * Adds a substring test with a chosen StringComparison, using IndexOf.
 */
using System;

namespace BrariDor.Objects
{
    public static class StringExtensions
    {
        public static bool Contains( this string source, string check, StringComparison comp ) {
            return source.IndexOf( check , comp) >= 0;
        }
    }
}
