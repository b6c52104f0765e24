/*
 * Checks how the time-stretch settings change what the fill search picks for one block. The
 * Stretching helper turns stretching on, sets the limit, the mode and a 30 s minimum spot length,
 * and marks which attributes may stretch. Each test runs Fill.Run with those settings and with
 * default settings, then compares the runtimes of the spots it picked. For a 100 s block, one 95 s
 * spot stretched by 5.3 % passes a 10 % limit but fails a 3 % limit, where the exact 50 + 50 pair
 * is taken instead.
 */
using System.Linq;
using BrariDor.Objects;
using Xunit;

namespace MidaZa.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, never in parallel with each other.
    /// </summary>
    [Collection("Host")] // see AlgorithmTests
    public class StretchTests
    {
        private static Settings Stretching(int maxStretch, StretchMode mode, params AttributeValue[] stretched)
        {
            var settings = Fill.Settings();
            settings.EnableTimeStretch = true;
            settings.MaxStretchValue = maxStretch;
            settings.ElemMinRealtimeForStretch = 30;
            settings.SelectedStretchMode = mode;
            foreach (var attr in stretched)
                settings.TimeStretchAttrs.SetAttributeTimeStretched(attr, true);
            return settings;
        }

        [Fact]
        public void OneSpotThatStretchesIntoTheBlockBeatsTwoThatFitExactly()
        {
            var attr = Fill.Attr(1, Priority.Necessary, 2, 50, 95);
            var traffic = new AttributeValue { Id = 9, Name = "traffic", Order = 9 };

            var stretched = Fill.Run(Stretching(10, StretchMode.AllElements, attr), 100, TrafficCheck.TrafficInBlock, null, attr, traffic);
            Assert.Equal(new[] { 95.0 }, Fill.Runtimes(stretched));
            // Runtimes lists only the 95 s spot, while the last item of the result is the traffic
            // item asked for by TrafficInBlock.
            Assert.True(stretched.Last().IsTraffic);
            // 95 to 100 is 5.3 %: over a 3 % limit the exact pair is taken.
            Assert.Equal(new[] { 50.0, 50 }, Fill.Runtimes(Fill.Run(Stretching(3, StretchMode.AllElements, attr), 100, attr)));
            Assert.Equal(new[] { 50.0, 50 }, Fill.Runtimes(Fill.Run(Fill.Settings(), 100, attr)));
        }

        [Fact]
        public void OnlyEnabledAttributesWithLongEnoughSpotsAreStretched()
        {
            var attr = Fill.Attr(1, Priority.Necessary, 2, 50, 95);
            var other = Fill.Attr(2, Priority.Necessary, 2, 50, 95);

            // Stretching is enabled only for the other attribute, so attr keeps its plain 50 + 50
            // fill.
            Assert.Equal(new[] { 50.0, 50 }, Fill.Runtimes(Fill.Run(Stretching(10, StretchMode.AllElements, other), 100, attr)));

            var settings = Stretching(10, StretchMode.AllElements, attr);
            settings.ElemMinRealtimeForStretch = 96;
            Assert.Equal(new[] { 50.0, 50 }, Fill.Runtimes(Fill.Run(settings, 100, attr)));
        }

        [Fact]
        public void StretchModeDecidesHowTheGapIsShared()
        {
            // 40 + 60 to 105: shared, each grows 2.5 s (6.3 % and 4.2 %); all on the longest, 60
            // grows 8.3 %, over the 7 % limit, and the plain search gives 60 + 60.
            var attr = Fill.Attr(1, Priority.Necessary, 2, 40, 60);

            Assert.Equal(new[] { 40.0, 60 }, Fill.Runtimes(Fill.Run(Stretching(7, StretchMode.AllElements, attr), 105, attr)));
            Assert.Equal(new[] { 60.0, 60 }, Fill.Runtimes(Fill.Run(Stretching(7, StretchMode.MaxRealtimeElement, attr), 105, attr)));
        }

        [Fact]
        public void OptionalAttributesJoinWhenTheRequiredCannotStretchAlone()
        {
            // 40 alone cannot reach 100; 40 + 55 can (2.5 s each, 6.3 % and 4.5 %). The plain
            // search would take 40 + 70.
            var required = Fill.Attr(1, Priority.Necessary, 1, 40);
            // Unnecessary priority marks this as the optional attribute; it is stretched only
            // alongside the required one.
            var optional = Fill.Attr(2, Priority.Unnecessary, 1, 55, 70);

            Assert.Equal(new[] { 40.0, 55 }, Fill.Runtimes(Fill.Run(Stretching(7, StretchMode.AllElements, required, optional), 100, required, optional)));
            Assert.Equal(new[] { 40.0, 70 }, Fill.Runtimes(Fill.Run(Fill.Settings(), 100, required, optional)));
        }
    }
}
