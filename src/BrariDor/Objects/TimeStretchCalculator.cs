/*
 * Plans time stretching for the non-traffic elements of a block so that their summed runtime
 * reaches a target. HasCandidates is a quick check over attributes alone. Calculate finds the gap
 * between target and current runtime and splits it evenly over the eligible elements, or gives it
 * all to the longest one. CanFill runs Calculate and checks each share against the maximum stretch
 * percentage. GetPlanDuration turns one adjustment into a rounded integer duration.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrariDor.Objects
{
    /// <summary>
    /// One planned change: the element and the runtime it should have after stretching, as produced
    /// by Calculate.
    /// </summary>
    internal sealed class StretchAdjustment
    {
        public MeltevanElem Element;
        public double TargetRuntime;
    }

    internal static class StretchCalculator
    {
        /// <summary>
        /// Looks at attribute spots, not at a block's elements, so true does not promise that
        /// Calculate finds a candidate for a given list.
        /// </summary>
        public static bool HasCandidates(List<AttributeValue> attributes, Settings settings)
        {
            return settings.EnableTimeStretch
                && settings.MaxStretchValue > 0
                && attributes.Any(attr =>
                    !attr.IsTraffic
                    && settings.TimeStretchAttrs.IsAttributeTimeStretched(attr)
                    && attr.Spots.Any(elem =>
                        elem.RuntimeDuration > 0
                        && elem.RuntimeDuration >= settings.ElemMinRealtimeForStretch));
        }

        public static List<StretchAdjustment> Calculate(
            List<MeltevanElem> elements,
            List<AttributeValue> attributes,
            Settings settings,
            double targetRuntime)
        {
            var adjustments = new List<StretchAdjustment>();

            // Positive means lengthen, negative means shorten; for a target of 30 and elements of
            // 10 and 15, the delta is 5.
            double deltaToBlock = targetRuntime
                - elements.Where(x => !x.IsTraffic && x.Elem != null)
                    .Sum(x => x.Elem.RuntimeDuration);
            // Calculate does not look at MaxStretchValue; CanFill applies that limit afterwards.
            if (!settings.EnableTimeStretch || Math.Abs(deltaToBlock) <= settings.Precision)
            {
                return adjustments;
            }

            // Elements whose ElemTypeId matches no attribute are skipped, as are those below
            // ElemMinRealtimeForStretch.
            var candidates = elements.FindAll(element =>
            {
                if (element.IsTraffic || element.Elem == null)
                {
                    return false;
                }
                if (element.Elem.RuntimeDuration <= 0
                    || element.Elem.RuntimeDuration < settings.ElemMinRealtimeForStretch)
                {
                    return false;
                }

                var attribute = attributes.Find(x => x.Id == element.ElemTypeId);
                return attribute != null
                    && settings.TimeStretchAttrs.IsAttributeTimeStretched(attribute);
            });
            if (candidates.Count == 0)
            {
                return adjustments;
            }

            // Strict greater-than keeps the earlier element on ties.
            if (settings.SelectedStretchMode == StretchMode.MaxRealtimeElement)
            {
                var longest = candidates[0];
                foreach (var candidate in candidates)
                {
                    if (candidate.Elem.RuntimeDuration > longest.Elem.RuntimeDuration)
                    {
                        longest = candidate;
                    }
                }

                candidates = new List<MeltevanElem> { longest };
            }

            // The shares are not capped; a delta of 5 over two candidates moves 10 to 12.5 and 15
            // to 17.5.
            double timeToAdd = deltaToBlock / candidates.Count;
            foreach (var candidate in candidates)
            {
                adjustments.Add(new StretchAdjustment
                {
                    Element = candidate,
                    TargetRuntime = candidate.Elem.RuntimeDuration + timeToAdd
                });
            }

            return adjustments;
        }

        public static bool CanFill(
            List<MeltevanElem> elements,
            List<AttributeValue> attributes,
            Settings settings,
            double targetRuntime)
        {
            // Rejects targets that are not positive and finite, and blocks with no non-traffic
            // element carrying an Elem.
            if (targetRuntime <= 0 || double.IsNaN(targetRuntime) || double.IsInfinity(targetRuntime)
                || !elements.Any(x => !x.IsTraffic && x.Elem != null))
            {
                return false;
            }

            double currentRuntime = elements
                .Where(x => !x.IsTraffic && x.Elem != null)
                .Sum(x => x.Elem.RuntimeDuration);
            // A block already within precision counts as fillable even when stretching is off.
            if (Math.Abs(targetRuntime - currentRuntime) <= settings.Precision)
            {
                return true;
            }
            if (!settings.EnableTimeStretch || settings.MaxStretchValue <= 0)
            {
                return false;
            }

            var adjustments = Calculate(elements, attributes, settings, targetRuntime);
            if (adjustments.Count == 0)
            {
                return false;
            }

            // The change is a percentage of the original runtime, so 10 to 12.5 is 25% and fails
            // when MaxStretchValue is 20. The 1e-9 margin absorbs floating rounding at the limit,
            // and a zero Freq is refused because GetPlanDuration divides by it.
            foreach (var adjustment in adjustments)
            {
                double originalRuntime = adjustment.Element.Elem.RuntimeDuration;
                double stretchPercent = Math.Abs(adjustment.TargetRuntime - originalRuntime)
                    * 100.0 / originalRuntime;
                if (adjustment.TargetRuntime <= 0
                    || adjustment.Element.Elem.Freq == 0
                    || double.IsNaN(stretchPercent)
                    || double.IsInfinity(stretchPercent)
                    || stretchPercent > settings.MaxStretchValue + 1e-9)
                {
                    return false;
                }
            }

            return true;
        }

        public static int GetPlanDuration(StretchAdjustment adjustment)
        {
            var spot = adjustment.Element.Elem;
            // The start offsets are scaled by the same ratio as the runtime. For target 12,
            // runtime 10, StartThis plus StartNext of 4800 and Freq 48000: factor 1.2, and 12000 +
            // 1000 * 4800 / 48000 * 1.2 = 12120.
            double factor = adjustment.TargetRuntime / spot.RuntimeDuration;
            return (int)Math.Round(adjustment.TargetRuntime * 1000.0 + 1000
                * (spot.StartThis + spot.StartNext) / Convert.ToDouble(spot.Freq) * factor);
        }
    }
}
