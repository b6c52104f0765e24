/*
 * Tests of BlockInfoManager, which loads an XML schedule of timed blocks with their spots. It
 * answers whether a candidate spot breaks an attribute separation rule against spots in blocks
 * near a named block. The file also tests how Algorithm uses those answers. Songs carry Artist and
 * optional Mood values and are serialized into ELEM children of block elements inside a Schedule
 * document. Separated makes an attribute value with one rule on Artist, and Around supplies an
 * empty noon MUSIC block with neighbours at 12:10, 12:11 and 11:55 (NEWS).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using BrariDor.Objects;
using MidaZa.Objects;
using Solrovan.Sys;
using Xunit;

namespace MidaZa.Tests
{
    [Collection("Host")] // see AlgorithmTests
    public class BlockInfoManagerTests
    {
        // A spot of the schedule (no MELTEVAN link) with an Artist value, and a Mood value when given.
        private static SpotElem Song(int id, string artist, string name = null, string mood = null)
        {
            // 30000 samples at 1000 Hz make every song 30 seconds, matching the 30 and 60 second
            // targets below. AttrValId is offset by id so each value is distinct.
            var item = new MediaItem { Id = id, Name = name ?? "song" + id, Freq = 1000, Samples = 30000 };
            item.UserAttributes.Add(new MediaUserAttribute { Id = 3, Name = "Artist", Value = artist, AttrValId = 30 + id });
            if (mood != null)
                item.UserAttributes.Add(new MediaUserAttribute { Id = 4, Name = "Mood", Value = mood, AttrValId = 40 + id });
            // Without a Meltevan link these songs count as ordinary schedule spots, unlike the
            // filler in OldFillerOfHandledBlocksNoLongerCounts.
            return new SpotElem(item);
        }

        private static XElement Block(string file, BlockMediaType type, string time, params SpotElem[] spots)
        {
            // Time is stored as whole milliseconds since midnight. Each spot's own XML is reparsed
            // and renamed ELEM so the manager reads it as a block element.
            return new XElement("root", new XElement("FileName", file), new XElement("Type", (int)type),
                new XElement("Time", (int)TimeSpan.Parse(time).TotalMilliseconds), new XElement("Size", 180000), new XElement("CurId", 1),
                spots.Select(x => { var e = XElement.Parse(x.ToXmlStr()); e.Name = "ELEM"; return e; }));
        }

        private static BlockInfoManager Manager(List<BlockMeltevanType> handled, params XElement[] blocks)
        {
            var doc = new XmlDocument();
            // The handled block types passed to Load decide which filler is dropped while reading.
            doc.LoadXml(new XElement("Schedule", new XAttribute("Date", "2026-03-02"), blocks).ToString());
            var manager = new BlockInfoManager();
            manager.Load(doc, handled);
            return manager;
        }

        private static AttributeValue Separated(int minutes, BlockMediaType blocks, params string[] values)
        {
            // RelativeTime is the window in minutes and Blocks a mask of media types the rule
            // looks at. The listed values narrow which Artist values count; with none listed, any
            // shared value conflicts.
            var rule = new AttributeSeparationRule { IsActive = true, RelativeTime = minutes, Blocks = (int)blocks };
            rule.Attributes.Add(new D2Attribute { Id = 3, Name = "Artist", Values = values.Select(x => new D2AttributeValue { Name = x }).ToList() });
            return new AttributeValue { Id = 1, Name = "v1", Rules = new List<AttributeSeparationRule> { rule } };
        }

        private static BlockInfoManager Around()
        {
            // Calls below pass "noon" against the file name "NOON" and still find the block. An
            // unknown name finds no conflict.
            return Manager(null,
                Block("NOON", BlockMediaType.MUSIC, "12:00:00"),
                Block("m1210", BlockMediaType.MUSIC, "12:10:00", Song(1, "X")),
                Block("m1211", BlockMediaType.MUSIC, "12:11:00", Song(2, "Y")),
                Block("n1155", BlockMediaType.NEWS, "11:55:00", Song(3, "Z", "Jingle")));
        }

        [Fact]
        public void SpotSharingAnAttributeWithASpotOfABlockInTheWindowConflicts()
        {
            var manager = Around();
            var attr = Separated(10, BlockMediaType.MUSIC | BlockMediaType.COMMERCIALS);
            var conflict = new RuleConflictData();

            // The 12:10 block lies inside the 10-minute window and holds Artist X. So the check
            // fails and fills the conflict data with that block's time, spot 1 and value X.
            Assert.False(manager.CheckElemAttribute(attr, Song(10, "X"), "noon", conflict));
            Assert.Equal(TimeSpan.Parse("12:10:00"), conflict.BlockTime);
            Assert.Equal(1, conflict.RemoteConflictSpot.SpotId);
            Assert.Equal("X", conflict.ConflictAttribs.Single().Value);

            // 12:11 is past the window, news is not among the rule's blocks.
            Assert.True(manager.CheckElemAttribute(attr, Song(11, "Y"), "noon"));
            Assert.True(manager.CheckElemAttribute(attr, Song(12, "Z"), "noon"));
            // With a NEWS rule the 11:55 block, 5 minutes before noon, conflicts on Z, so the
            // window reaches both before and after the block.
            Assert.False(manager.CheckElemAttribute(Separated(10, BlockMediaType.NEWS), Song(12, "Z"), "noon"));
            Assert.True(manager.CheckElemAttribute(attr, Song(13, "X"), "unknown"));
        }

        [Fact]
        public void OnlyActiveRulesWithATimeAndTheirListedValuesCount()
        {
            var manager = Around();
            var listed = Separated(10, BlockMediaType.MUSIC, "Q");
            // Only Q is listed, so the shared X no longer conflicts until X is listed too.
            Assert.True(manager.CheckElemAttribute(listed, Song(10, "X"), "noon"));
            Assert.False(manager.CheckElemAttribute(Separated(10, BlockMediaType.MUSIC, "Q", "X"), Song(10, "X"), "noon"));
            // A listed value counts under the rule's attribute only, not under another one.
            var moods = Manager(null, Block("NOON", BlockMediaType.MUSIC, "12:00:00"), Block("m1205", BlockMediaType.MUSIC, "12:05:00", Song(1, "Y", mood: "X")));
            // The 12:05 song has Mood X but Artist Y. A rule on Artist listing X therefore finds
            // no conflict.
            Assert.True(moods.CheckElemAttribute(Separated(10, BlockMediaType.MUSIC, "X"), Song(10, "Q", mood: "X"), "noon"));

            var inactive = Separated(10, BlockMediaType.MUSIC);
            inactive.Rules[0].IsActive = false;
            Assert.True(manager.CheckElemAttribute(inactive, Song(10, "X"), "noon"));

            // A window of 0 minutes disables the rule.
            Assert.True(manager.CheckElemAttribute(Separated(0, BlockMediaType.MUSIC), Song(10, "X"), "noon"));
        }

        [Fact]
        public void TitleSeparationComparesSpotNames()
        {
            var manager = Around();
            var attr = Separated(10, BlockMediaType.NEWS);
            // The Title separation compares spot names, so the 11:55 news spot named Jingle
            // conflicts by name regardless of artist.
            attr.Rules[0].Attributes[0] = D2Attribute.CreateCustomSeparationAttrib(CustomSeparation.Title);

            Assert.False(manager.CheckElemAttribute(attr, Song(20, "other", "Jingle"), "noon"));
            Assert.True(manager.CheckElemAttribute(attr, Song(21, "other", "Song"), "noon"));
        }

        [Fact]
        public void OldFillerOfHandledBlocksNoLongerCounts()
        {
            var handled = new List<BlockMeltevanType> { new BlockMeltevanType { BlockMediaType = BlockMediaType.MUSIC } };
            var filler = Fill.Spot(5, 30, "v1", 1, 0, new MediaUserAttribute { Id = 3, Name = "Artist", Value = "F" });
            var manager = Manager(handled,
                Block("noon", BlockMediaType.MUSIC, "12:00:00"),
                Block("m1205", BlockMediaType.MUSIC, "12:05:00", filler),
                Block("n1205", BlockMediaType.NEWS, "12:06:00", filler));

            // MUSIC is handled, so the filler in the 12:05 MUSIC block is dropped on load. The
            // copy in the 12:06 NEWS block stays, and only a NEWS rule sees Artist F.
            Assert.Empty(manager[TimeSpan.Parse("12:05:00")].SpotElems);
            Assert.Single(manager[TimeSpan.Parse("12:06:00")].SpotElems);
            Assert.True(manager.CheckElemAttribute(Separated(10, BlockMediaType.MUSIC), Song(10, "F"), "noon"));
            Assert.False(manager.CheckElemAttribute(Separated(10, BlockMediaType.NEWS), Song(10, "F"), "noon"));
        }

        [Fact]
        public void LoadingKeepsTheRootAttributesAndReloadingFollowsTheStartTime()
        {
            var doc = new XmlDocument();
            doc.LoadXml(new XElement("Schedule", new XAttribute("Date", "2026-03-02"), new XAttribute("Station", "1"),
                Block("m1200", BlockMediaType.MUSIC, "12:00:00", Song(1, "X")), Block("m1210", BlockMediaType.MUSIC, "12:10:00", Song(2, "Y"))).ToString());
            var manager = new BlockInfoManager();
            manager.Load(doc, null);

            // Load leaves both root attributes on the document's own root element.
            Assert.Equal(2, doc.DocumentElement.Attributes.Count);
            Assert.All(doc.DocumentElement.Attributes.Cast<XmlAttribute>(), x => Assert.Same(doc.DocumentElement, x.OwnerElement));
            Assert.All(manager.BlocksInfo, x => Assert.Single(x.SpotElems));

            // Root attributes are not child nodes, so index 1 is the second block, m1210.
            var block = doc.DocumentElement.ChildNodes[1];
            block.SelectSingleNode("Time").InnerText = ((int)TimeSpan.Parse("12:20:00").TotalMilliseconds).ToString();
            // Reload reads the block's new Time. The entry moves from 12:10 to 12:20 and keeps its
            // file name.
            manager.Reload(doc, block);
            Assert.Null(manager[TimeSpan.Parse("12:10:00")]);
            Assert.Equal("m1210", manager[TimeSpan.Parse("12:20:00")].FileName);
        }

        private static Algorithm Algorithm(Settings settings, BlockInfoManager manager, out BlockMeltevanType type, params AttributeValue[] attrs)
        {
            type = new BlockMeltevanType { BlockMediaType = BlockMediaType.MUSIC, Attributes = attrs.ToList() };
            var algorithm = new Algorithm(settings, DateTime.Today, new List<BlockMeltevanType> { type }) { BlockInfoManager = manager };
            algorithm.OnEvent += m => { };
            return algorithm;
        }

        [Fact]
        public void AlgorithmLeavesOutConflictingSpots()
        {
            var attr = Separated(10, BlockMediaType.MUSIC);
            attr.CurrentPriority = Priority.Necessary;
            // Songs 10 and 12 share Artist X with the 12:10 block. Only song 11 is free, and one
            // 30-second song fills the target of 30.
            attr.Spots = new List<SpotElem> { Song(10, "X"), Song(11, "Q"), Song(12, "X") };

            var result = Algorithm(Fill.Settings(), Around(), out var type, attr)
                .GetFillingBlockElements("noon", TimeSpan.FromHours(12), 30, TrafficCheck.NonTraffic, type);

            Assert.Equal(11, result.Single().Elem.SpotId);
            // Conflicting spots are left out of the result but stay in the attribute's Spots.
            Assert.Equal(3, attr.Spots.Count);
        }

        [Fact]
        public void AutomaticRunNeverAsksTheOperator()
        {
            var settings = Fill.Settings();
            settings.ShowAttributeSeparationWarning = true;
            var attr = Separated(10, BlockMediaType.MUSIC);
            attr.CurrentPriority = Priority.Necessary;
            attr.Spots = new List<SpotElem> { Song(10, "X") };
            var type = new BlockMeltevanType { Attributes = new List<AttributeValue> { attr, Fill.Attr(2, Priority.Necessary, 1, 30) } };
            // The fourth constructor argument is true here. Even with
            // ShowAttributeSeparationWarning set, the warning event is not raised; the conflicting
            // value yields nothing and spot 200 of the second value is the only result.
            var algorithm = new Algorithm(settings, DateTime.Today, new List<BlockMeltevanType> { type }, true) { BlockInfoManager = Around() };
            algorithm.OnEvent += m => { };
            bool asked = false;
            algorithm.OnSeparationWarning += data => { asked = true; data.SetResult(UIWarningResults.SkipBlock); };

            var result = algorithm.GetFillingBlockElements("noon", TimeSpan.FromHours(12), 60, TrafficCheck.NonTraffic, type);

            Assert.False(asked);
            Assert.Equal(200, result.Single().Elem.SpotId);
        }

        [Theory]
        [InlineData(UIWarningResults.SkipBlock, new int[0])]
        [InlineData(UIWarningResults.AddSelectedElement, new[] { 12, 200 })]
        [InlineData(UIWarningResults.SkipElement, new[] { 200 })]
        public void OperatorDecidesWhenEverySpotConflicts(UIWarningResults answer, int[] expected)
        {
            var settings = Fill.Settings();
            settings.ShowAttributeSeparationWarning = true;
            var attr = Separated(10, BlockMediaType.MUSIC);
            attr.CurrentPriority = Priority.Necessary;
            attr.Spots = new List<SpotElem> { Song(10, "X"), Song(12, "X") };
            var algorithm = Algorithm(settings, Around(), out var type, attr, Fill.Attr(2, Priority.Necessary, 1, 30));
            UIWarningData asked = null;
            // The handler answers every warning and names Conflicts[1].LocalConflictSpot, song 12,
            // as the selected spot.
            algorithm.OnSeparationWarning += data => { asked = data; data.SetResult(answer, data.Conflicts[1].LocalConflictSpot); };

            var result = algorithm.GetFillingBlockElements("noon", TimeSpan.FromHours(12), 60, TrafficCheck.NonTraffic, type);

            Assert.Equal(2, asked.Conflicts.Count);
            // Both songs conflict, so the warning lists two. SkipBlock empties the result,
            // AddSelectedElement keeps song 12 beside spot 200, and SkipElement keeps only spot
            // 200.
            Assert.Equal(expected, result.Select(x => x.Elem.SpotId).OrderBy(x => x));
        }
    }
}
