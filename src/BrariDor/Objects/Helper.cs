/*
 * Static helpers for Meltevan attribute lists. One fills each AttributeValue with order and spot
 * data from MeltevanDbAccessor, one deep-copies block type lists, and one turns an AttributeType
 * into its localized label.
 */
using System.Collections.Generic;
using BrariDor.DataAccess;

namespace BrariDor.Objects
{
    public class Helper
    {
        public Helper()
        {
        }

        public static void ApplyDataToAttributes(List<AttributeValue> attributes, MeltevanDbAccessor dbAccessor)
        {
            // Order is numbered from 1 in list order. For three items it gives 1, 2 and 3.
            int order = 1;
            foreach (AttributeValue item in attributes)
            {
                item.Order = order++;
                // Spots is assigned before UpdateBlocksMaxValue runs on the same item.
                item.Spots = dbAccessor.GetSpots(item);
                item.UpdateBlocksMaxValue();
            }
        }

        public static void ApplyDataToAttributes(List<BlockMeltevanType> attributes, MeltevanDbAccessor dbAccessor)
        {
            // Each block type gets its own call, so numbering restarts at 1 for every block type's
            // list.
            foreach (BlockMeltevanType item in attributes)
            {
                ApplyDataToAttributes(item.Attributes, dbAccessor);
            }
        }

        /// <summary>
        /// Returns a new list of cloned entries, so changing it leaves the source list and its
        /// items unchanged.
        /// </summary>
        public static List<BlockMeltevanType> CloneAttributeValues(List<BlockMeltevanType> clonableValues)
        {
            List<BlockMeltevanType> clonedValues = new List<BlockMeltevanType>();
            foreach (BlockMeltevanType item in clonableValues)
            {
                clonedValues.Add((BlockMeltevanType)item.Clone());
            }
            return clonedValues; 
        }
        
        /// <summary>
        /// Matches MeltevanAttribute.AttrType; keep the two in step.
        /// </summary>
        public static string AttributeTypeToString( AttributeType attrType )
        {
            switch( attrType )
            {
                case AttributeType.Commercial:
                    return global::MidaZa.Properties.Resources.Advertisment_Str;
                case AttributeType.Jingle:
                    return global::MidaZa.Properties.Resources.Jingle_Str;
                case AttributeType.Music:
                    return global::MidaZa.Properties.Resources.Music_Str;
                case AttributeType.Programm:
                    return global::MidaZa.Properties.Resources.Issue_Str;
                case AttributeType.News:
                    return global::MidaZa.Properties.Resources.News_Str;
                default:
                    // Types without a case get an empty label rather than an exception.
                    return "";
            }
        }
    }
}
