/*
 * Identifies filler clips in a block's XML and picks a filler type for a block.
 * RemoveAllMeltevanElems deletes ELEMs that carry the identifier comment or a user attribute named
 * Meltevan. GetBlockMeltevanType matches the block's ValStorage values against the configured
 * types, falling back to a type without an attribute.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace BrariDor.Objects
{
    public static class XmlHelper
    {       
        public static string MeltevanElemIdentifier = "MeltevanElemIdentifier";
        public static string MeltevanElemNodeName = "Meltevan";

        /// <summary>
        /// Each ELEM is removed from rootNode at most once, because the attribute loop stops at the
        /// first Meltevan name.
        /// </summary>
        public static void RemoveAllMeltevanElems(XmlNode rootNode, XmlNodeList existingElems)
        {
            foreach (XmlNode elem in existingElems)
            {
                if (elem == null)
                {
                    continue;
                }

                XmlNode commentNode = elem.SelectSingleNode("FONO_INFO/FONO_STRING_INFO/Comment");

                // An element counts as filler if it carries the identifier comment or has a user
                // attribute named Meltevan.
                if (commentNode != null && MeltevanElemIdentifier.Equals(commentNode.InnerText))
                {
                    rootNode.RemoveChild(elem);
                    continue;
                }

                foreach (XmlNode attrValue in elem.SelectNodes("UserAttribs/ELEM")) 
                {
                    if (attrValue == null)
                    {
                        continue;
                    }

                    XmlNode nameNode = attrValue.SelectSingleNode("Name");

                    if (MeltevanElemNodeName.Equals(nameNode.InnerText))
                    {
                        rootNode.RemoveChild(elem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Checks ValStorage children in document order and returns the first type whose
        /// UserBlockAttrib equals the child's text and whose media type matches. With the period
        /// rule on, the duration must lie in [TimePeriodBegin, TimePeriodEnd), so 20 fits 15–30 but
        /// 30 does not. Otherwise it returns a type with an empty attribute for the media type, or
        /// null.
        /// </summary>
        public static BlockMeltevanType GetBlockMeltevanType(List<BlockMeltevanType> elements, BlockMediaType currentBlockType, XmlNodeList valuesList, double needFillDuration, bool check_time_period_rule = true)
        {
            foreach (XmlNode valueList in valuesList)
            {
                if (valueList == null)
                {
                    continue;
                }

                foreach (XmlNode childrenNode in valueList.ChildNodes)
                {
                    BlockMeltevanType foundType = elements.Find(
                        meltevanType => meltevanType.UserBlockAttrib == childrenNode.InnerText &&
                                     meltevanType.BlockMediaType == currentBlockType &&
                                     (check_time_period_rule && meltevanType.EnableTimePeriodRule ? (meltevanType.TimePeriodBegin <= needFillDuration && needFillDuration < meltevanType.TimePeriodEnd) : true));

                    if (foundType != null)
                    {
                        return foundType;
                    }
                }
            }

            return elements.Find(meltevanType => string.IsNullOrEmpty(meltevanType.UserBlockAttrib) && meltevanType.BlockMediaType == currentBlockType);
        }
    }
}
