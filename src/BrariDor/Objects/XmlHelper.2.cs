using System.Collections.Generic;
using Digispot.AirSchedule;
using System.Xml;

namespace BrariDor.Objects
{
    public static class XmlHelper
    {
        public static string MeltevanElemIdentifier = "MeltevanElemIdentifier";
        public static string MeltevanElemNodeName = "Meltevan";

        public static void RemoveAllMeltevanElems(XmlNode rootNode, XmlNodeList existingElems)
        {
            foreach (XmlNode elemNode in existingElems)
            {
                if (elemNode != null)
                {
                    XmlNode commentNode = elemNode.SelectSingleNode(@"FONO_INFO/FONO_STRING_INFO/Comment");
                    if (commentNode != null && MeltevanElemIdentifier.Equals(commentNode.InnerText))
                    {
                        rootNode.RemoveChild(elemNode);
                        continue;
                    }

                    XmlNodeList attrValsList = elemNode.SelectNodes(@"UserAttribs/ELEM");
                    for (int i = 0; i != attrValsList.Count; i++)
                    {
                        XmlNode attribNode = attrValsList[i];
                        if (attribNode != null)
                        {
                            XmlNode attribNameNode = attribNode.SelectSingleNode(@"Name");
                            // An element is also treated as decoration when any of its user
                            // attributes is named Meltevan; break stops the loop after the node is
                            // removed.
                            if (MeltevanElemNodeName.Equals(attribNameNode.InnerText))
                            {
                                rootNode.RemoveChild(elemNode);
                                break;
                            }
                        }
                    }
                }
            }
        }

        public static BlockMeltevanType GetBlockMeltevanType(List<BlockMeltevanType> elements, BlockMediaType currentBlockType, XmlNodeList valuesList, double needFillDuration, bool check_time_period_rule = true)
        {
            foreach (XmlNode node in valuesList)
            {
                if (node != null)
                {
                    foreach (XmlNode childrenNode in node.ChildNodes)
                    {
                        BlockMeltevanType matchedType = elements.Find(
                            meltevanType => meltevanType.UserBlockAttrib == childrenNode.InnerText &&
                                meltevanType.BlockMediaType == currentBlockType &&
                                (check_time_period_rule && meltevanType.EnableTimePeriodRule ? meltevanType.TimePeriodBegin <= needFillDuration && needFillDuration < meltevanType.TimePeriodEnd : true)
                        );

                        if (matchedType != null)
                            return matchedType;
                    }
                }
            }
            // Fallback: the first type for this block media type with no user attribute; if there
            // is none, the result is null and the block is left unmodified.
            return elements.Find(meltevanType => string.IsNullOrEmpty(meltevanType.UserBlockAttrib) && meltevanType.BlockMediaType == currentBlockType);
        }
    }
}
