/*
 * Maps D2Attribute and UserAttribute objects to a CustomSeparation kind using only their Id. An Id
 * equal to TITLE_SEPARATION_ID (-1) gives Title, and any other Id gives Attribute. Both public
 * overloads forward to one private check.
 */
using System;

namespace BrariDor.Objects
{
    public static class AttributeExtension
    {
        public const int TITLE_SEPARATION_ID = -1;

        public static CustomSeparation GetSeparationType( this D2Attribute attr )
        {
            return GetSeparationType( attr.Id );
        }

        public static CustomSeparation GetSeparationType(this UserAttribute attr)
        {
            return GetSeparationType(attr.Id);
        }

        private static CustomSeparation GetSeparationType(int id)
        {
            if (id == TITLE_SEPARATION_ID)
            {
                return CustomSeparation.Title;
            }

            return CustomSeparation.Attribute;
        }
    }
}
