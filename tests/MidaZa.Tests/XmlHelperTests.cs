/*
 * Tests for XmlHelper on XML fragments built in memory. One test checks which ELEM children
 * RemoveAllMeltevanElems deletes from a block. The other checks how GetBlockMeltevanType picks a
 * set by media type, ValStorage values and time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BrariDor.Objects;
using Xunit;

namespace MidaZa.Tests
{
    public class XmlHelperTests
    {
        /// <summary>
        /// Returns the root element, so each test works on its own document.
        /// </summary>
        private static XmlNode Node(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        [Fact]
        public void OldFillerIsRemovedAndOtherElementsStay()
        {
            // Gets removed because of its FONO_STRING_INFO comment; linked gets removed because a
            // user attribute's Name is Meltevan.
            const string marked = "<ELEM><ID>{0}</ID><FONO_INFO><FONO_STRING_INFO><Comment>MeltevanElemIdentifier</Comment></FONO_STRING_INFO></FONO_INFO></ELEM>";
            const string linked = "<ELEM><ID>{0}</ID><UserAttribs><ELEM><Name>Category</Name></ELEM><ELEM><Name>Meltevan</Name></ELEM></UserAttribs></ELEM>";
            // Stays because Meltevan appears only as a Value and the comment is other text, so
            // neither marker matches.
            const string plain = "<ELEM><ID>{0}</ID><FONO_INFO><FONO_STRING_INFO><Comment>note</Comment></FONO_STRING_INFO></FONO_INFO>"
                + "<UserAttribs><ELEM><Name>Category</Name><Value>Meltevan</Value></ELEM></UserAttribs></ELEM>";
            var block = Node("<root><Time>0</Time>" + string.Format(marked, 1) + string.Format(linked, 2) + string.Format(plain, 3)
                + string.Format(marked, 4) + string.Format(linked, 5) + "</root>");

            XmlHelper.RemoveAllMeltevanElems(block, block.SelectNodes("ELEM"));

            // Only ID 3 survives, so elements are removed from the whole list, including repeated
            // and non-adjacent ones (IDs 1, 2, 4, 5).
            Assert.Equal(new[] { "3" }, block.SelectNodes("ELEM").Cast<XmlNode>().Select(x => x["ID"].InnerText));
            Assert.NotNull(block["Time"]);
        }

        [Fact]
        public void BlockGetsTheSetOfItsFirstMatchingValueElseTheSetWithoutValue()
        {
            var morning = new BlockMeltevanType { UserBlockAttrib = "Morning", BlockMediaType = BlockMediaType.MUSIC };
            var drive = new BlockMeltevanType { UserBlockAttrib = "Drive", BlockMediaType = BlockMediaType.MUSIC, EnableTimePeriodRule = true, TimePeriodBegin = 30, TimePeriodEnd = 60 };
            var plain = new BlockMeltevanType { UserBlockAttrib = "", BlockMediaType = BlockMediaType.MUSIC };
            var news = new BlockMeltevanType { UserBlockAttrib = "Drive", BlockMediaType = BlockMediaType.NEWS };
            var sets = new List<BlockMeltevanType> { morning, drive, plain, news };
            // Values are checked in document order: Other matches no set, so Drive is tried before
            // Morning.
            var values = Node("<root><ValStorage><v>Other</v><v>Drive</v><v>Morning</v></ValStorage></root>").SelectNodes("ValStorage");
            var none = Node("<root/>").SelectNodes("ValStorage");

            Assert.Same(drive, XmlHelper.GetBlockMeltevanType(sets, BlockMediaType.MUSIC, values, 30));
            // The time period takes its begin but not its end.
            Assert.Same(morning, XmlHelper.GetBlockMeltevanType(sets, BlockMediaType.MUSIC, values, 60));
            // With false as the last argument, drive is returned at 60 even though its period ends
            // there.
            Assert.Same(drive, XmlHelper.GetBlockMeltevanType(sets, BlockMediaType.MUSIC, values, 60, false));
            Assert.Same(news, XmlHelper.GetBlockMeltevanType(sets, BlockMediaType.NEWS, values, 60));
            // With no ValStorage, the set with an empty UserBlockAttrib is chosen.
            Assert.Same(plain, XmlHelper.GetBlockMeltevanType(sets, BlockMediaType.MUSIC, none, 30));
            // A media type with no set gives null.
            Assert.Null(XmlHelper.GetBlockMeltevanType(sets, BlockMediaType.COMMERCIALS, values, 30));
        }
    }
}
