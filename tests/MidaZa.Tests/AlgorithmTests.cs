/*
 * Tests of the block-filling algorithm. Fill turns runtimes into spots linked to attribute values
 * that have a priority and a MaxCount. It then runs Algorithm.GetFillingBlockElements for a single
 * MUSIC block type at noon and returns the chosen runtimes sorted. Each test sets a target length
 * in seconds and checks the pick under different conditions: precision, priorities, traffic flags,
 * full blocks, enumeration mode, attribute ordering, and the SchOrder counters that rotate spots
 * of equal runtime. Messages raised through OnEvent are collected when a list is passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrariDor.Objects;
using Solrovan.Sys;
using Xunit;

namespace MidaZa.Tests
{
    /// <summary>Builds spots, attribute values and runs of the filling algorithm for the tests.</summary>
    internal static class Fill
    {
        /// <summary>A spot of the given runtime (s), linked to the MELTEVAN value with the schedule order.</summary>
        public static SpotElem Spot(int id, double seconds, string value = "v", int attrValId = 0, int schOrder = 0, params MediaUserAttribute[] more)
        {
            // Samples is seconds times the 1000 Hz Freq, so a spot made with 20 reads back as
            // RuntimeDuration 20.0. Fractions below a millisecond are cut off by the long cast.
            var item = new MediaItem { Id = id, Name = "spot" + id, FileName = "spot" + id + ".wav", Freq = 1000, Samples = (long)(seconds * 1000) };
            // This Meltevan attribute (Id 2) ties the spot to its attribute value through
            // AttrValId. Its SchOrder is the counter that the rotation test reads and writes
            // through SchOrderAttribute.
            item.UserAttributes.Add(new MediaUserAttribute { Id = 2, Name = "Meltevan", Value = value, AttrValId = attrValId, SchOrder = schOrder });
            // Extra attributes, such as the Artist value BlockInfoManagerTests gives a filler
            // spot, travel with the item.
            item.UserAttributes.AddRange(more);
            return new SpotElem(item, value);
        }

        /// <summary>An attribute value whose spots have the given runtimes; spot ids are id * 100 + n.</summary>
        public static AttributeValue Attr(int id, Priority priority, int maxCount, params double[] seconds)
        {
            // Spots carry the value's own name and id. A value with id 2 and one runtime gets spot
            // id 200, which BlockInfoManagerTests expects as its fallback spot.
            var name = "v" + id;
            return new AttributeValue
            {
                Id = id, Name = name, Order = id, CurrentPriority = priority, MaxCount = maxCount,
                Spots = seconds.Select((s, n) => Spot(id * 100 + n, s, name, id)).ToList()
            };
        }

        /// <summary>
        /// Precision is the gap to the target that still counts as filled; see
        /// PrecisionDecidesWhetherTheRequiredSumIsEnough.
        /// </summary>
        public static Settings Settings(double precision = 0.5)
        {
            return new Settings(null) { Precision = precision };
        }

        /// <summary>
        /// Builds a single MUSIC block type from attrs and fills block "block" at 12:00 to target
        /// seconds. Constructing Algorithm also reorders type.Attributes, as
        /// InitOrdersAttributesByTheChosenOrder shows.
        /// </summary>
        public static List<MeltevanElem> Run(Settings settings, double target, TrafficCheck traffic, List<string> messages, params AttributeValue[] attrs)
        {
            var type = new BlockMeltevanType { BlockMediaType = BlockMediaType.MUSIC, Attributes = attrs.ToList() };
            var algorithm = new Algorithm(settings, DateTime.Today, new List<BlockMeltevanType> { type });
            // A null list simply drops the messages.
            algorithm.OnEvent += m => messages?.Add(m);
            return algorithm.GetFillingBlockElements("block", TimeSpan.FromHours(12), target, traffic, type);
        }

        public static List<MeltevanElem> Run(Settings settings, double target, params AttributeValue[] attrs)
        {
            return Run(settings, target, TrafficCheck.NonTraffic, null, attrs);
        }

        /// <summary>The chosen runtimes, ascending; the traffic entry has none.</summary>
        public static double[] Runtimes(List<MeltevanElem> elems)
        {
            // The traffic entry has a null Elem and is skipped. Sorting makes the assertions
            // independent of the order the algorithm returns.
            return elems.Where(x => x.Elem != null).Select(x => x.Elem.RuntimeDuration).OrderBy(x => x).ToArray();
        }
    }

    [Collection("Host")] // new Settings replaces the shared CmnExternalSettings.ExtSettings that open windows use
    public class AlgorithmTests
    {
        [Fact]
        public void RequiredAttributesGiveOneSpotEachSummingToTheBlock()
        {
            var messages = new List<string>();
            // Target 45 with one spot each from {10, 20, 40} and {7, 25}. The pairs give 17, 35,
            // 27, 45, 47 and 65, and only 20 + 25 hits 45 exactly. So the optional 45-second value
            // is never needed, and exactly one message is raised.
            var result = Fill.Run(Fill.Settings(), 45, TrafficCheck.NonTraffic, messages,
                Fill.Attr(1, Priority.Necessary, 1, 10, 20, 40),
                Fill.Attr(2, Priority.Necessary, 1, 7, 25),
                Fill.Attr(3, Priority.Unnecessary, 1, 45));

            Assert.Equal(new[] { 20.0, 25 }, Fill.Runtimes(result));
            Assert.Equal(new[] { 1, 2 }, result.Select(x => x.ElemTypeId).OrderBy(x => x));
            Assert.Single(messages);
        }

        [Fact]
        public void RepeatCopiesLetAnAttributeGiveUpToMaxCountSpots()
        {
            // A single 20-second spot with MaxCount 3 is used three times to reach 60. With
            // MaxCount 1 it is used once and 40 seconds stay empty.
            Assert.Equal(new[] { 20.0, 20, 20 }, Fill.Runtimes(Fill.Run(Fill.Settings(), 60, Fill.Attr(1, Priority.Necessary, 3, 20))));
            Assert.Equal(new[] { 20.0 }, Fill.Runtimes(Fill.Run(Fill.Settings(), 60, Fill.Attr(1, Priority.Necessary, 1, 20))));
        }

        [Fact]
        public void OptionalAttributesMakeUpWhatTheRequiredLeave()
        {
            // The required 30 leaves 25. The optional 25 closes it exactly, while 10, 12 or 10 +
            // 12 = 22 would not.
            var result = Fill.Run(Fill.Settings(), 55,
                Fill.Attr(1, Priority.Necessary, 1, 30),
                Fill.Attr(2, Priority.Unnecessary, 1, 10, 25),
                Fill.Attr(3, Priority.Unnecessary, 1, 12));

            Assert.Equal(new[] { 25.0, 30 }, Fill.Runtimes(result));
        }

        [Fact]
        public void OptionalRepeatCopiesAreTriedLast()
        {
            // Only a second copy of the optional 20-second spot reaches 40.
            var result = Fill.Run(Fill.Settings(), 40, Fill.Attr(1, Priority.Unnecessary, 2, 20));

            Assert.Equal(new[] { 20.0, 20 }, Fill.Runtimes(result));
        }

        [Fact]
        public void PrecisionDecidesWhetherTheRequiredSumIsEnough()
        {
            var required = Fill.Attr(1, Priority.Necessary, 1, 58);
            var optional = Fill.Attr(2, Priority.Unnecessary, 1, 2);

            // With precision 2 the gap |60 − 58| = 2 is within tolerance, so the optional spot is
            // not added. With 0.5 the gap is too large and the 2-second spot brings the sum to 60.
            Assert.Equal(new[] { 58.0 }, Fill.Runtimes(Fill.Run(Fill.Settings(2), 60, required, optional)));
            Assert.Equal(new[] { 2.0, 58 }, Fill.Runtimes(Fill.Run(Fill.Settings(0.5), 60, required, optional)));
        }

        [Fact]
        public void NothingFitsGivesTheClosestVariant()
        {
            var messages = new List<string>();
            // Nothing reaches 100 exactly: 30 gives 70 short, 30 + 50 gives 20 short, and 30 + 80
            // gives 10 over. The smallest distance wins, and one message reports it.
            var result = Fill.Run(Fill.Settings(), 100, TrafficCheck.NonTraffic, messages,
                Fill.Attr(1, Priority.Necessary, 1, 30),
                Fill.Attr(2, Priority.Unnecessary, 1, 50, 80));

            Assert.Equal(new[] { 30.0, 80 }, Fill.Runtimes(result));
            Assert.Single(messages);
        }

        [Fact]
        public void TrafficEntryWithoutSpotEndsTheListOnlyWhenTheBlockHasTraffic()
        {
            // The traffic value holds a real 30-second spot, yet it never appears among the
            // runtimes. After the runs its Spots list is empty.
            var traffic = new AttributeValue { Id = 9, Name = "Traffic", Order = 9, CurrentPriority = Priority.Necessary,
                Spots = new List<SpotElem> { Fill.Spot(900, 30, "Traffic", 9) } };
            var required = Fill.Attr(1, Priority.Necessary, 1, 30);
            var optional = Fill.Attr(2, Priority.Unnecessary, 1, 20);

            // Filled by the required, by the optional, and the closest when nothing fits.
            foreach (var target in new[] { 30, 50, 100 })
            {
                // Targets 30, 50 and 100 give sums of 30, 50 and 50. Every result ends with a
                // single traffic entry without an Elem, carrying the traffic value's id 9.
                var result = Fill.Run(Fill.Settings(), target, TrafficCheck.TrafficInBlock, null, required, optional, traffic);
                Assert.Single(result, x => x.IsTraffic);
                Assert.True(result.Last().IsTraffic);
                Assert.Null(result.Last().Elem);
                Assert.Equal(9, result.Last().ElemTypeId);
                Assert.Equal(Math.Min(target, 50), Fill.Runtimes(result).Sum());
            }
            Assert.Empty(traffic.Spots);

            // ProcessAsTraffic also ends the list with the traffic entry, while NonTraffic adds
            // none.
            Assert.True(Fill.Run(Fill.Settings(), 30, TrafficCheck.ProcessAsTraffic, null, required, traffic).Last().IsTraffic);
            Assert.DoesNotContain(Fill.Run(Fill.Settings(), 30, TrafficCheck.NonTraffic, null, required, traffic), x => x.IsTraffic);
        }

        [Fact]
        public void ConditionalPrioritiesFollowTheTrafficFlags()
        {
            var withSpots = Fill.Attr(1, Priority.NecessaryWithSpots, 1, 10);
            var withoutSpots = Fill.Attr(2, Priority.NecessaryWithoutSpots, 1, 20);
            var inGroup = Fill.Attr(3, Priority.NecessaryWithSpotsInGroup, 1, 40);
            var switching = Fill.Attr(4, Priority.NecessaryWithoutSpotsUnnecessaryWithSpots, 1, 80);

            // Without traffic only NecessaryWithoutSpots (20) and the switching value (80) are
            // required, giving 20 + 80 = 100.
            Assert.Equal(new[] { 20.0, 80 }, Fill.Runtimes(Fill.Run(Fill.Settings(), 100, TrafficCheck.NonTraffic, null, withSpots, withoutSpots, inGroup, switching)));
            // With traffic in block and group, NecessaryWithSpots (10) and
            // NecessaryWithSpotsInGroup (40) are required and already give 50. The switching
            // value, now optional, is not needed.
            Assert.Equal(new[] { 10.0, 40 }, Fill.Runtimes(Fill.Run(Fill.Settings(), 50, TrafficCheck.TrafficInBlock | TrafficCheck.TrafficInGroup, null, withSpots, withoutSpots, inGroup, switching)));
            // With traffic in the block the last one becomes optional and fills the gap.
            Assert.Equal(new[] { 10.0, 80 }, Fill.Runtimes(Fill.Run(Fill.Settings(), 90, TrafficCheck.TrafficInBlock, null, withSpots, withoutSpots, inGroup, switching)));
        }

        [Fact]
        public void FullBlockIsLeftAloneUnlessFilledBlocksAreProcessed()
        {
            var messages = new List<string>();
            var required = Fill.Attr(1, Priority.Necessary, 1, 10);

            // Target 0 means the block is full. The result is empty and one message is raised.
            Assert.Empty(Fill.Run(Fill.Settings(), 0, TrafficCheck.NonTraffic, messages, required));
            Assert.Single(messages);

            var settings = Fill.Settings();
            settings.ProcessFilledBlocks = true;
            // With ProcessFilledBlocks the required 10-second spot is added even though the target
            // is 0.
            Assert.Equal(new[] { 10.0 }, Fill.Runtimes(Fill.Run(settings, 0, required)));
        }

        [Fact]
        public void BinaryEnumerationAlsoFindsAnExactFill()
        {
            var settings = Fill.Settings();
            settings.HandleType = HandleType.BinaryHandle;

            // Several pairs reach 70, for example 20 + 50 and 40 + 30, so only the sum is checked.
            var result = Fill.Run(settings, 70,
                Fill.Attr(1, Priority.Necessary, 1, 10, 20, 30, 40),
                Fill.Attr(2, Priority.Necessary, 1, 5, 15, 30, 50));

            Assert.Equal(70, Fill.Runtimes(result).Sum());
        }

        [Fact]
        public void InitOrdersAttributesByTheChosenOrder()
        {
            var first = Fill.Attr(1, Priority.Necessary, 1, 10);
            var second = Fill.Attr(2, Priority.Necessary, 1, 10);
            // Order equals the id, so Order and ProcessOrder rank the two values opposite ways.
            first.ProcessOrder = 2;
            second.ProcessOrder = 1;
            var type = new BlockMeltevanType { Attributes = new List<AttributeValue> { second, first } };
            var settings = Fill.Settings();

            // The constructor sorts type.Attributes in place. By default it sorts by Order,
            // putting first (Order 1) in front; with OrderType.ProcessOrder, second (ProcessOrder
            // 1) comes first.
            new Algorithm(settings, DateTime.Today, new List<BlockMeltevanType> { type });
            Assert.Same(first, type.Attributes[0]);

            settings.Order = OrderType.ProcessOrder;
            new Algorithm(settings, DateTime.Today, new List<BlockMeltevanType> { type });
            Assert.Same(second, type.Attributes[0]);
        }

        [Fact]
        public void UpperRotationTakesTheLeastPlayedSpotOfARuntimeInTurn()
        {
            // Three 30-second spots start with SchOrder 4, 2 and 3. The 20-second spot (SchOrder
            // 7) is outside the rotation the loop runs.
            var attr = new AttributeValue { Id = 5, Name = "v", Spots = new List<SpotElem>
            {
                Fill.Spot(1, 30, "v", 5, 4), Fill.Spot(2, 30, "v", 5, 2), Fill.Spot(3, 30, "v", 5, 3), Fill.Spot(4, 20, "v", 5, 7)
            } };
            attr.UpdateBlocksMaxValue();

            var played = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                var spots = attr.Spots.Where(x => x.RuntimeDuration == 30).ToList();
                spots.Sort(new SortElemByPlayedCount());
                // The sort puts the lowest SchOrder first. Giving the picked spot
                // GetMaxBlockValue's result sends it to the back. The expected sequence traces
                // this: spot 2 (2), then spot 3 (3), then spot 1 (4), then spot 2 again.
                spots[0].SchOrderAttribute.SchOrder = attr.GetMaxBlockValue(-1, spots[0]);
                played.Add(spots[0].SpotId);
            }

            Assert.Equal(new[] { 2, 3, 1, 2 }, played);
            Assert.Equal(0, attr.GetMaxBlockValue(-1, attr.Spots[0]));
            Assert.Equal(0, attr.GetMaxBlockValue(7, attr.Spots[1]));

            var thirty = attr.Spots.Where(x => x.RuntimeDuration == 30).ToList();
            // The reset renumbers the list from 0 while keeping the last rotation order: spot 3,
            // spot 1, spot 2. It also reorders the passed list to match.
            attr.ResetMaxBlockValue(-1, thirty);
            Assert.Equal(new[] { 0, 1, 2 }, thirty.Select(x => x.SchOrderAttribute.SchOrder));
            Assert.Equal(new[] { 3, 1, 2 }, thirty.Select(x => x.SpotId));
            Assert.True(attr.GetMaxBlockValue(-1, thirty[0]) > 2);
        }
    }
}
