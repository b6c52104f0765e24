/*
 * Chooses, for one schedule block, a set of spots whose summed runtime comes as close as it can to
 * a target duration, taking at most one spot from each attribute's list. GetFillingBlockElements
 * drives the work. It deep-copies the block type's attributes, drops some by priority and traffic
 * flags, and runs rule checks that may prompt the operator. It then tries a stretch variant, the
 * required attributes alone, the required ones with extra copies of multi-count attributes, and
 * finally subsets of the optional attributes paired with each required sum. The CalcAnySum
 * routines enumerate candidate sums recursively into a list that BinarySearchNearPrecision probes
 * for a match within Settings.Precision. Init must run first, usedRangeFlag carries trimming state
 * between enumerations on one instance, and outcomes are reported through OnEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MidaZa.Properties;
using MidaZa.Objects;
using System.Web.UI;

namespace BrariDor.Objects
{
    /// <summary>
    /// Values for the current call, such as BlockFileName, are kept in fields and overwritten by
    /// each GetFillingBlockElements call.
    /// </summary>
    public class Algorithm
    {
        /// <summary>
        /// Holds the list passed to Init by reference, and Init sorts and edits the attributes of
        /// its types in place.
        /// </summary>
        private List<BlockMeltevanType> MeltevanElements;             // Target meltevan elements
        private Settings AlgSettings;
        /// <summary>
        /// Starts as the current date and time; Init replaces it with the date part only, which is
        /// what MagRule receives.
        /// </summary>
        private DateTime ScheduleDate = DateTime.Now;
        /// <summary>
        /// When left null, UpdateAttributeValuesByRules skips all rule checks and keeps every spot.
        /// </summary>
        public BlockInfoManager BlockInfoManager { get; set; }
        /// <summary>
        /// When true, conflicting spots are removed without raising OnSeparationWarning or waiting
        /// for an operator choice.
        /// </summary>
        private bool IsAutomatic;
        /// <summary>
        /// Set at the start of each GetFillingBlockElements call and passed to every rule check
        /// made during that call.
        /// </summary>
        private string BlockFileName;
        /// <summary>
        /// Bit set shared by the enumeration routines. Bit usedRangeFirst records that the upper
        /// part of an oversized result list was cut, and usedRangeSecond that the lower part was
        /// cut. Once both bits are set, the enumeration stops. The value persists between calls on
        /// this instance.
        /// </summary>
        private int usedRangeFlag;
        /// <summary>
        /// Bit values 1 and 2 for usedRangeFlag; they must stay distinct single bits for the AND
        /// tests in the enumerations to work.
        /// </summary>
        private int usedRangeFirst = 1;
        private int usedRangeSecond = 2;

        /// <summary>
        /// Receives formatted progress and result strings. Several paths raise it without a null
        /// check, so a handler must be attached before GetFillingBlockElements or
        /// SendMeltevanProcEvent runs.
        /// </summary>
        public event MeltevanEventHandler OnEvent;
        /// <summary>
        /// After raising this, UpdateAttributeValuesByRules calls WaitForResults on the same data
        /// object and then reads WarningResult from it.
        /// </summary>
        public event MeltevanSeparationWarning OnSeparationWarning;

        /// <summary>
        /// Leaves AlgSettings null as well, and every filling path reads it.
        /// </summary>
        public Algorithm()
        {
            IsAutomatic = false;
        }

        /// <summary>
        /// Stores the mode and runs Init at once, so the instance is ready to fill blocks.
        /// </summary>
        public Algorithm(Settings settings, DateTime schedule_date, List<BlockMeltevanType> elements, bool is_automatic = false)
        {
            IsAutomatic = is_automatic;
            Init(settings, schedule_date, elements);
        }

        /// <summary>
        /// Sorts each type's attributes and clears the traffic attribute's spots in place on the
        /// caller's objects. Must run before GetFillingBlockElements, since the parameterless
        /// constructor leaves MeltevanElements unset.
        /// </summary>
        public void Init(Settings settings, DateTime schedule_date, List<BlockMeltevanType> elements)
        {
            AlgSettings = settings;
            ScheduleDate = schedule_date.Date;
            MeltevanElements = elements;

            foreach (BlockMeltevanType type in MeltevanElements)
            {
                // Both sorts work in place on the caller's attribute lists. List.Sort is not
                // stable, so attributes with equal ProcessOrder may end up in any order.
                if (AlgSettings.Order == OrderType.ProcessOrder)
                {
                    type.Attributes.Sort(
                        delegate (AttributeValue left, AttributeValue right)
                        {
                            return left.ProcessOrder.CompareTo(right.ProcessOrder);
                        }
                        );
                }
                else
                {
                    type.Attributes.Sort();
                }
                
                // Find returns only the first attribute flagged IsTraffic, so only that
                // attribute's spots are cleared.
                AttributeValue traffic_attr = type.Attributes.Find(delegate(AttributeValue attrValue) { return attrValue.IsTraffic; });
                if (traffic_attr != null)
                {
                    // With no spots, the traffic attribute never adds runtime to any sum.
                    traffic_attr.Spots.Clear();
                }
            }
        }

        /// <summary>
        /// Returns the list given to Init itself, not a copy.
        /// </summary>
        public List<BlockMeltevanType> Elements { get { return MeltevanElements; } }

        // DeepCopy
        public static List<AttributeValue> CloneAttrList(List<AttributeValue> source)
        {
            List<AttributeValue> result = new List<AttributeValue>();
            foreach (AttributeValue attr in source)
            {
                result.Add(attr.Clone() as AttributeValue);
            }
            return result;
        }
        // ShalowCopy
        public static List<AttributeValue> CopyAttrList(List<AttributeValue> source)
        {
            List<AttributeValue> result = new List<AttributeValue>();
            foreach (AttributeValue attr in source)
            {
                result.Add(attr);
            }
            return result;
        }

        /// <summary>
        /// FindStretchVariant appends these copies as extra spot lists so that one attribute can
        /// supply up to MaxCount spots.
        /// </summary>
        static List<MeltevanElem> CloneMeltevanList(List<MeltevanElem> source)
        {
            List<MeltevanElem> result = new List<MeltevanElem>();
            foreach (MeltevanElem elem in source)
            {
                result.Add(elem.Clone() as MeltevanElem);
            }
            return result;
        }
        
        /// <summary>
        /// Sums the runtime of the MeltevanElem stored in each Pair's Second field, rounded to
        /// whole units. Math.Round uses banker's rounding, so a runtime of 2.5 counts as 2 and 3.5
        /// counts as 4.
        /// </summary>
        double GetAmount(Dictionary<int, Pair> items)
        {
            double Result = 0;
            foreach (var pair in items)
            {
                MeltevanElem elem = pair.Value.Second as MeltevanElem;
                Result += Math.Round(elem.Elem.RuntimeDuration, 0);
            }
            return Result;
        }
        /// <summary>
        /// Gives the same rounded sum for a plain list, so totals compared against the target are
        /// whole numbers even when runtimes are fractional.
        /// </summary>
        double GetAmount(List<MeltevanElem> items)
        {
            double Result = 0;
            foreach (MeltevanElem elem in items)
            {
                //если у элемента есть спот
                if (elem.Elem != null)
                {
                    Result += Math.Round(elem.Elem.RuntimeDuration, 0);
                }
            }
            return Result;
        }
        /// <summary> 
        /// Поиск в п оцелевом списке(elemsList) ближайшего значения 
        /// </summary>
        private int GetNearestIndex(List<MeltevanElem> items, double searchedItem)
        {
            int N = items.Count - 1;
            if (N < 0)
            {
                return -1;
            }
            if (items.Count == 1)
            {
                return N;
            }
            // A target at or above the largest runtime selects the last element at once; this
            // check also ends each recursion into a right half.
            if (items[N].Elem.RuntimeDuration <= searchedItem)
            {
                return N;
            }

            //Начало поиска
            if (items[N].Elem.RuntimeDuration > searchedItem)
            {
                N = items.Count / 2;
            }

            if (items[N].Elem.RuntimeDuration > searchedItem)
            {
                // The left half leaves out the middle element, which is too long.
                return GetNearestIndex(items.GetRange(0, N), searchedItem);
            }
            else if (items[N].Elem.RuntimeDuration < searchedItem)
            {
                // The right half keeps the middle element as its index 0, so the recursive result
                // is shifted by N. For 10, 20, 30, 40 and target 35, the right half 30, 40 yields
                // 0, which gives index 2.
                int NN = GetNearestIndex(items.GetRange(N, items.Count - N), searchedItem);
                return NN + N;
            }
            return N;
        }
        /// <summary>
        /// Builds one spot list for each non-traffic attribute that has spots, wrapping every spot
        /// with its attribute's order, id and selection data. Attributes without spots are skipped,
        /// so an outer index is a position among the qualifying attributes, not in the input list.
        /// Each attribute's Spots list is sorted in place, and inner indexes refer to that sorted
        /// order.
        /// </summary>
        private List<List<MeltevanElem>> GetMeltevanElemsFromAttrsList(List<AttributeValue> meltevanElements)
        {
            List<List<MeltevanElem>> formedElems = new List<List<MeltevanElem>>();
            foreach (AttributeValue attribute in meltevanElements)
            {
                if (!attribute.IsTraffic && attribute.Spots.Count != 0)
                {
                    attribute.Spots.Sort();
                    List<MeltevanElem> list = new List<MeltevanElem>();

                    foreach (SpotElem spot in attribute.Spots)
                    {
                        list.Add(new MeltevanElem(attribute.Order, attribute.ProcessOrder, attribute.Id, attribute.IsTraffic, attribute.SelType, spot));
                    }
                    formedElems.Add(list);
                }
            }
            return formedElems;
        }

        /// <summary>
        /// Picks one spot per list greedily, then moves the picks step by step toward
        /// toFillDurations, and returns one element for each list that has spots, in list order.
        /// </summary>
        private List<MeltevanElem> GetMeltevanElems(List<AttributeValue> meltevanElements, double toFillDurations)
        {
            List<List<MeltevanElem>> formedElems = GetMeltevanElemsFromAttrsList(meltevanElements);
            
            Dictionary<int, Pair> result = new Dictionary<int, Pair>();

            double durationToFill = toFillDurations;
            Double formedSumm = 0;

            for (int i = 0; i != formedElems.Count; ++i)
            {
                List<MeltevanElem> list = formedElems[i];
                if (list == null || list.Count == 0)
                {
                    continue;
                }

                // First pass: each list gets a share of the duration still open. With target 60
                // and three lists, the first share is 20. If an 18 is picked, the second share is
                // (60-18)/2 = 21, and the third list gets whatever is left.
                double avDur = 0;
                if (formedSumm == 0)
                {
                    avDur = durationToFill / formedElems.Count;
                }
                else
                {
                    //сколько осталось заполнить минус то сколько уже заполнили делить на количество оставшихся не обработанных элементов
                    int remainingLists = formedElems.Count - i;
                    remainingLists = remainingLists == 0 ? 1 : remainingLists;
                    avDur = (durationToFill - formedSumm) / remainingLists;
                }
                
                // Takes the longest spot that fits the share, or the shortest one when none fits;
                // formedSumm adds the unrounded runtime.
                int index = GetNearestIndex(list, avDur);

                formedSumm += list[index].Elem.RuntimeDuration;
                    
                // Keys are list indexes, so each list contributes at most one element.
                if (!result.ContainsKey(i))
                {
                    result.Add(i, new Pair(index, list[index])); 
                }
            }
            
            // Second pass: up to Count rounds, each visiting every list once, so a pick can move
            // at most Count positions. GetAmount is recomputed before each visit, and the inner
            // loop ends as soon as the rounded total equals the target.
            for (int i = 0; i != formedElems.Count; ++i)
            {
                for (int k = 0; k != formedElems.Count; ++k)
                {
                    double formedAmount = GetAmount(result);
                    
                    if (durationToFill == formedAmount)
                    {
                        break;
                    }
                    if (result.ContainsKey(k))
                    {
                        // Pair is a class, so changing First and Second here changes the entry
                        // inside result, and the next GetAmount(result) already sees the trial
                        // pick.
                        Pair indAndMeltevan = result[k];

                        int index = (int)indAndMeltevan.First;
                        MeltevanElem meltevanElem = (MeltevanElem)indAndMeltevan.Second;

                        // Under the target: try the next longer spot and keep it if the new total
                        // is at least as close, otherwise restore the old pick. With target 60,
                        // total 55 and a step from 20 to 24, the new total 59 is closer and stays.
                        if (durationToFill > formedAmount && index < formedElems[k].Count - 1)
                        {
                            indAndMeltevan.First = index + 1;
                            indAndMeltevan.Second = formedElems[k][index + 1];

                            if(Math.Abs(durationToFill - formedAmount) < Math.Abs(durationToFill - GetAmount(result)))
                            {
                                indAndMeltevan.First = index;
                                indAndMeltevan.Second = meltevanElem;
                            }
                        }
                        else if (durationToFill < formedAmount && index > 0)
                        {
                            // Over the target: the same trial with the next shorter spot, undone
                            // when the total moves further away.
                            indAndMeltevan.First = index - 1;
                            indAndMeltevan.Second = formedElems[k][index - 1];

                            if(Math.Abs(durationToFill - formedAmount) < Math.Abs(durationToFill - GetAmount(result)))
                            {
                                indAndMeltevan.First = index;
                                indAndMeltevan.Second = meltevanElem;
                            }
                        }
                    }
                }
            }

            List<MeltevanElem> meltevanList = new List<MeltevanElem>();
            foreach (var meltevanElem in result)
            {
                meltevanList.Add((MeltevanElem)meltevanElem.Value.Second);
            }
            return meltevanList;
        }
        
        /// <summary>
        /// Tries the required attributes together with each subset of the optional ones and returns
        /// true at the first variant within Precision. Otherwise formedMeltevanElems ends as the
        /// closest variant, with ties going to fewer elements; its incoming content is the baseline
        /// to beat.
        /// </summary>
        private bool GetFromDifferentElems(List<AttributeValue> meltevanElements, List<AttributeValue> allUnnecessaryElems, double toFillDurations, ref List<MeltevanElem> formedMeltevanElems)
        {
            // CombineList turns these indexes into every non-empty subset. With no optional
            // attributes there are no variants, and the method returns false with
            // formedMeltevanElems left as given.
            List<int> indexes = new List<int>();

            for (int i = 0; i < allUnnecessaryElems.Count; ++i)
            {
                indexes.Add(i);
            }
            List<List<int>> variations = new List<List<int>>();
            CombineList(indexes, ref variations);

            foreach (var iList in variations)
            {
                // Each variant starts from a fresh copy of the required list, so subsets do not
                // build on each other.
                List<AttributeValue> list = new List<AttributeValue>(meltevanElements);
                foreach (int index in iList)
                {
                    list.Add(allUnnecessaryElems[index]);
                }

                List<MeltevanElem> variant = GetMeltevanElems(list, toFillDurations);
                double amountDurDiff = Math.Abs(toFillDurations - GetAmount(variant));

                // A variant within Precision ends the search at once, even if a later subset would
                // come closer.
                if (amountDurDiff <= AlgSettings.Precision)
                {
                    formedMeltevanElems = variant;
                    return true;
                }

                // Compares against the best result so far; at equal distance, the variant with
                // fewer elements wins.
                double formedDurDiff = Math.Abs(toFillDurations - GetAmount(formedMeltevanElems));

                if (formedDurDiff > amountDurDiff)
                {
                    formedMeltevanElems = variant;
                }
                else if (formedDurDiff == amountDurDiff)
                {
                    if (formedMeltevanElems.Count > variant.Count)
                    {
                        formedMeltevanElems = variant;
                    }
                }
            }
            return false;
        }

        
        /// <summary>
        /// Reports one block's outcome. Within Precision of the target the block counts as filled;
        /// short of it, partially filled with the shortfall; over it, filled with overflow, where
        /// diff is negative. Convert.ToInt32 rounds each value to the nearest integer, ties to
        /// even. With target 60, sum 55 and Precision 2, diff 5 gives the partial message. OnEvent
        /// is raised directly, so a handler is required.
        /// </summary>
        public void SendMeltevanProcEvent(TimeSpan blockTime, double toFillDurations, double meltevanElemsSum)
        {            
            double diff = toFillDurations - meltevanElemsSum;
            if(Math.Abs(diff) <= AlgSettings.Precision)
            {
                OnEvent(String.Format(Resources.BlockFilled_Str, blockTime.ToString(), Convert.ToInt32(meltevanElemsSum), Convert.ToInt32(toFillDurations)));
            }
            else if(diff > 0)
            {
                OnEvent(String.Format(Resources.BlockPartialFilled_Str, blockTime.ToString(), Convert.ToInt32(meltevanElemsSum),
                Convert.ToInt32(toFillDurations), Convert.ToInt32(diff)));
            }
            else if(diff < 0)
            {
                OnEvent(String.Format(Resources.BlockFilledWithOverflow_Str, blockTime.ToString(), Convert.ToInt32(meltevanElemsSum),
                Convert.ToInt32(toFillDurations), Convert.ToInt32(diff)));
            }
        }

        /// <summary>
        /// Counts an attribute as optional when its priority is Unnecessary, or is one of the
        /// conditional priorities whose traffic flag is set in trafficCheck, and it still has at
        /// least one spot. UnnecessaryWithSpots, for example, is optional only when TrafficInBlock
        /// is set, and an attribute with no spots is never optional.
        /// </summary>
        public bool IsUnnessesarySpot(AttributeValue attrValue, TrafficCheck trafficCheck)
        {
            return (attrValue.CurrentPriority == Priority.Unnecessary ||
                    (trafficCheck.HasFlag(TrafficCheck.TrafficInBlock) && attrValue.CurrentPriority == Priority.UnnecessaryWithSpots) ||
                    (trafficCheck.HasFlag(TrafficCheck.TrafficInGroup) && attrValue.CurrentPriority == Priority.UnnecessaryWithSpotsInGroup) ||
                    (trafficCheck.HasFlag(TrafficCheck.TrafficInBlock) && attrValue.CurrentPriority == Priority.NecessaryWithoutSpotsUnnecessaryWithSpots)
                   ) && attrValue.Spots.Count > 0;
        }
        //алгоритм
        public List<MeltevanElem> GetFillingBlockElements(string blockFileName, TimeSpan blockTime, double toFillDurations, TrafficCheck trafficCheck, 
                                                        BlockMeltevanType meltevanType)
        {
            // Kept for the rule checks in this call. The steps run in order: a stretch variant,
            // required attributes alone, required attributes with extra copies, then every subset
            // of optional attributes with and without extra copies. The method returns at the
            // first result within Precision, and otherwise returns the closest one found.
            BlockFileName = blockFileName;

            HandleType selectedHandleType = AlgSettings.HandleType;

            List<MeltevanElem> formedElems = new List<MeltevanElem>();

            // True when the block is already full or overfull. Without ProcessFilledBlocks, such
            // blocks end just below with an event. With it they go on, skip the stretch step, and
            // accept the required result as it is.
            bool nothingToFill = toFillDurations <= 0 || Math.Abs(toFillDurations) <= AlgSettings.Precision;

            if (!AlgSettings.ProcessFilledBlocks)
            {
                if(toFillDurations <= 0)
                {
                    if (OnEvent != null)
                    {
                        OnEvent(String.Format(Resources.BlockOverflow_Str, blockTime.ToString()));
                    }
                    return formedElems;
                }
                if(Math.Abs(toFillDurations) <= AlgSettings.Precision)
                {
                    if (OnEvent != null)
                    {
                        OnEvent(Resources.CanNotBlockFilling_Str);
                    }
                    return formedElems;
                }
            }


            // An empty type list or a missing type ends the call with an empty result.
            if (MeltevanElements.Count == 0)
            {
                OnEvent(String.Format(Resources.MeltevanElemNotFound_Str, blockTime.ToString()));
                return formedElems;
            }

            if(meltevanType == null)
            {
                OnEvent(String.Format(Resources.UserAttrNotFound_Str, String.Empty, blockTime.ToString()));
                return formedElems;
            }

            // Works on a deep copy so that rotation rules, priority filtering and spot removal
            // never touch meltevanType's own attributes.
            List<AttributeValue> meltevanElements = CloneAttrList(meltevanType.Attributes);

            if (AlgSettings.EnableMagDateLimitRule)
            {
                MagRule magRule = new MagRule();
                magRule.CheckItemsWithRotationRules(ScheduleDate, blockTime, meltevanElements);
            }

            // remove necessary elements without spots
            meltevanElements.RemoveAll(delegate (AttributeValue attrValue) 
                                    { return trafficCheck.HasFlag(TrafficCheck.TrafficInBlock) 
                                    && attrValue.CurrentPriority == Priority.NecessaryWithoutSpots; } );

            // remove necessary elements with spots and unnecessary if traffic not in block
            meltevanElements.RemoveAll(delegate (AttributeValue attrValue)
                        { return !trafficCheck.HasFlag(TrafficCheck.TrafficInBlock) 
                        && (attrValue.CurrentPriority == Priority.NecessaryWithSpots 
                        || attrValue.CurrentPriority == Priority.UnnecessaryWithSpots); });
            // remove necessary elements with spots in group and unnecessary if traffic not in group
            meltevanElements.RemoveAll(delegate (AttributeValue attrValue)
                        { return !trafficCheck.HasFlag(TrafficCheck.TrafficInGroup) 
                        && (attrValue.CurrentPriority == Priority.NecessaryWithSpotsInGroup 
                        || attrValue.CurrentPriority == Priority.UnnecessaryWithSpotsInGroup); });
            // remove necessary elements with spots on group and wihtout in block
            meltevanElements.RemoveAll(delegate (AttributeValue attrValue)
                        { return (!trafficCheck.HasFlag(TrafficCheck.TrafficInGroup) 
                        || trafficCheck.HasFlag(TrafficCheck.TrafficInBlock)) 
                        && attrValue.CurrentPriority == Priority.NecessaryWithSpotsInGroupAndWithoutSpotsInBlock; });

            //если траффик не учитывается то не обрабатываем
            meltevanElements.RemoveAll(delegate (AttributeValue attrValue)
                        { return !trafficCheck.HasFlag(TrafficCheck.TrafficInBlock) && attrValue.IsTraffic && !trafficCheck.HasFlag(TrafficCheck.ProcessAsTraffic); });

            // Non-traffic attributes with no spots left cannot add runtime and are dropped. The
            // traffic attribute stays even without spots, because it is found and appended to the
            // result later.
            meltevanElements.RemoveAll(delegate (AttributeValue attrValue)
                        { return attrValue.Spots.Count == 0 && !attrValue.IsTraffic; });

            // A second copy: the rule check trims spots in available only, while meltevanElements
            // keeps all spots for the optional-attribute stage, which runs its own rule check.
            List<AttributeValue> available = CloneAttrList(meltevanElements);

            // A false result means the operator chose to skip the block in a separation warning.
            if (!UpdateAttributeValuesByRules(blockTime, available))
            {
                if (OnEvent != null)
                {
                    OnEvent(String.Format(Resources.NotHandleCurrentBlock_Str, blockTime.ToString()));
                }
                return formedElems;
            }

            // Only this attribute's order, ids and selection type are used.
            // GetMeltevanElemsFromAttrsList skips traffic attributes, so this attribute never
            // supplies spots to a sum.
            AttributeValue trafficAttr = meltevanElements.Find(delegate (AttributeValue attrValue) { return attrValue.IsTraffic; });

            // The stretch step runs only while duration is left to fill and StretchCalculator
            // reports candidates; a null result falls through to the sum search.
            if (!nothingToFill && StretchCalculator.HasCandidates(available, AlgSettings))
            {
                List<MeltevanElem> stretchedElems = GetStretchFillingElements(available, toFillDurations, trafficCheck);
                if (stretchedElems != null)
                {
                    if (trafficAttr != null)
                    {
                        // The traffic element is built without a spot and placed after the stretch
                        // picks.
                        stretchedElems.Add(new MeltevanElem(trafficAttr.Order, trafficAttr.ProcessOrder, trafficAttr.Id, trafficAttr.IsTraffic, trafficAttr.SelType));
                    }

                    SendMeltevanProcEvent(blockTime, toFillDurations, GetAmount(stretchedElems));

                    return stretchedElems;
                }
            }

            // remove unnecessary elements with spots
            available.RemoveAll(delegate (AttributeValue attrValue) { return IsUnnessesarySpot(attrValue, trafficCheck); });

            // Builds one spot list for each remaining required attribute that has spots.
            List<List<MeltevanElem>> necessaryList = GetMeltevanElemsFromAttrsList(available);

            // Extra clones of required attributes whose MaxCount is above 1, used below if the
            // required attributes alone cannot reach the target.
            List<AttributeValue> additionElems = GetAdditionElems(available);

            List<MeltevanVariant> necessarySummList = new List<MeltevanVariant>();

            // Enumerates spot combinations from the required lists; with FullHandle these include
            // variants that skip some lists.
            CalcAnySum(selectedHandleType, necessaryList, ref necessarySummList, 0, new MeltevanVariant(), toFillDurations);

            necessarySummList.Sort();
            // Keeps only variants that took a spot from every required list.
            // BinarySearchNearPrecision then treats the sorted list as ascending by ElemsSumm.
            necessarySummList.RemoveAll(x => x.ElemsIndexes.Count < necessaryList.Count);

            Double necessarySum = 0;
            int necessarySumIndex = 0;

            List<MeltevanElem> necessaryFormedElems = new List<MeltevanElem>();

            // necessarySumIndex receives the lower-bound position, 0 or the last index when the
            // target lies outside the range of sums, and -1 when no variant is left.
            bool isSumFilled = BinarySearchNearPrecision(necessarySummList, toFillDurations, ref necessarySumIndex);

            if (necessarySumIndex != -1)
            {
                necessaryFormedElems = GetFormedElems(necessaryList, necessarySummList[necessarySumIndex]);
                necessarySum = necessarySummList[necessarySumIndex].ElemsSumm;
                // With no extra copies to try, a required set that reaches or passes the target
                // counts as filled, even when it overflows by more than Precision.
                if(!isSumFilled && additionElems.Count == 0)
                {
                    isSumFilled = toFillDurations - necessarySum <= 0;
                }
            }
            // nothingToFill gets here only when ProcessFilledBlocks is set; the closest required
            // set, possibly empty, is then returned as it is.
            if (isSumFilled || nothingToFill)
            {
                if (trafficAttr != null)
                {
                    necessaryFormedElems.Add(new MeltevanElem(trafficAttr.Order, trafficAttr.ProcessOrder, trafficAttr.Id, trafficAttr.IsTraffic, trafficAttr.SelType));
                }
                SendMeltevanProcEvent(blockTime, toFillDurations, necessarySum);
                return necessaryFormedElems;
            }
            
            // if we are here then no variant to fill present
            if (additionElems.Count > 0)
            {
                // Extra copies are added one at a time and stay added, so the n-th try includes
                // the first n copies, and the first try within Precision is returned.
                // necessaryList and necessarySummList are rebuilt together, which keeps the
                // variant indexes valid for GetFormedElems after the loop.
                foreach (AttributeValue additionElem in additionElems)
                {
                    available.Add(additionElem);

                    necessaryList = GetMeltevanElemsFromAttrsList(available);
                    necessarySummList.Clear();
                    CalcAnySum(selectedHandleType, necessaryList, ref necessarySummList, 0, new MeltevanVariant(), toFillDurations);

                    necessarySummList.Sort();
                    necessarySummList.RemoveAll(x => x.ElemsIndexes.Count < necessaryList.Count);

                    necessarySum = 0;
                    necessarySumIndex = 0;

                    isSumFilled = BinarySearchNearPrecision(necessarySummList, toFillDurations, ref necessarySumIndex);
                    if (necessarySumIndex != -1)
                    {
                        necessarySum = necessarySummList[necessarySumIndex].ElemsSumm;
                        necessaryFormedElems = GetFormedElems(necessaryList, necessarySummList[necessarySumIndex]);
                    }
                    if (isSumFilled)
                    {
                        if (trafficAttr != null)
                        {
                            necessaryFormedElems.Add(new MeltevanElem(trafficAttr.Order, trafficAttr.ProcessOrder, trafficAttr.Id, trafficAttr.IsTraffic, trafficAttr.SelType));
                        }
                        SendMeltevanProcEvent(blockTime, toFillDurations, necessarySum);
                        return necessaryFormedElems;
                    }
                }
            }
            
            // An empty variant with sum 0 lets the optional sums be matched against the whole
            // target when no required set exists.
            if (necessarySummList.Count == 0)
            {
                necessarySummList.Add(new MeltevanVariant());
            }

            // Optional attributes come from meltevanElements, still holding spots that the first rule
            // check removed from available. They get a rule check of their own, which can prompt
            // the operator again.
            List<AttributeValue> unnecessaryElems = meltevanElements.FindAll(x => IsUnnessesarySpot(x, trafficCheck));
            unnecessaryElems.Sort();

            if (!UpdateAttributeValuesByRules(blockTime, unnecessaryElems))
            {
                if (OnEvent != null)
                {
                    OnEvent(String.Format(Resources.NotHandleCurrentBlock_Str, blockTime.ToString()));
                }
                return formedElems;
            }

            // Every non-empty subset of optional attributes is tried, which for n attributes means
            // 2^n - 1 subsets, each enumerated in full.
            List<int> indexes = new List<int>();
            for (int i = 0; i < unnecessaryElems.Count; ++i)
            {
                indexes.Add(i);
            }
            List<List<int>> variations = new List<List<int>>();
            CombineList(indexes, ref variations);

            List<MeltevanElem> unnecessaryFormedElems = new List<MeltevanElem>();
            foreach (var iList in variations)
            {
                List<AttributeValue> list = new List<AttributeValue>();
                foreach (int index in iList)
                {
                    list.Add(unnecessaryElems[index]);
                }

                List<List<MeltevanElem>> unnecessaryList = GetMeltevanElemsFromAttrsList(list);

                List<MeltevanVariant> unnecessarySummList = new List<MeltevanVariant>();

                CalcAnySum(selectedHandleType, unnecessaryList, ref unnecessarySummList, 0, new MeltevanVariant(), toFillDurations);
                unnecessarySummList.Sort();
                // For each required variant, searches the optional sums for the remaining duration
                // and joins the two picks.
                foreach(MeltevanVariant summ in necessarySummList)
                { 
                    // Rounding keeps the remainder a whole number, like the rounded totals, and
                    // the out index is reused by every search.
                    isSumFilled = BinarySearchNearPrecision(unnecessarySummList, Math.Round(toFillDurations - summ.ElemsSumm), ref necessarySumIndex);
                    if (necessarySumIndex != -1)
                    {
                        List<MeltevanElem> result = GetFormedElems(unnecessaryList, unnecessarySummList[necessarySumIndex]);
                        result.AddRange(GetFormedElems(necessaryList, summ));

                        double listSumm = Math.Abs(toFillDurations - GetAmount(result));
                        double meltevanSumDiff = Math.Abs(toFillDurations - GetAmount(unnecessaryFormedElems));

                        // Keeps the combination closest to the target, with ties going to fewer
                        // elements. Under ProcessFilledBlocks, a combination is also taken when
                        // nothing is held yet, even if it is farther off than the empty list. For
                        // target 10, a 25-unit combination differs by 15, more than the empty
                        // list's 10, and is still kept.
                        if (listSumm < meltevanSumDiff)
                        {
                            unnecessaryFormedElems = result;
                        }
                        else if (listSumm == meltevanSumDiff)
                        {
                            if (unnecessaryFormedElems.Count > result.Count)
                            {
                                unnecessaryFormedElems = result;
                            }
                        } else if (AlgSettings.ProcessFilledBlocks && unnecessaryFormedElems.Count == 0)
                        {
                            unnecessaryFormedElems = result;
                        }
                    }
                    // isSumFilled comes from the last search; when it is set, the best combination
                    // so far is returned with the traffic element appended.
                    if (isSumFilled)
                    {
                        if (trafficAttr != null)
                        {
                            unnecessaryFormedElems.Add(new MeltevanElem(trafficAttr.Order, trafficAttr.ProcessOrder, trafficAttr.Id, trafficAttr.IsTraffic, trafficAttr.SelType));
                        }
                        // send block meltevan event
                        SendMeltevanProcEvent(blockTime, toFillDurations, GetAmount(unnecessaryFormedElems));
                        return unnecessaryFormedElems;
                    }
                }
            }
            
            // select nearest if greater then all
            if (unnecessaryFormedElems.Count > 0)
            {
                // Ties go to the required-only result.
                formedElems = Math.Abs(toFillDurations - GetAmount(unnecessaryFormedElems)) < Math.Abs(toFillDurations - GetAmount(necessaryFormedElems))
                    ? unnecessaryFormedElems : necessaryFormedElems;
            }
            else
            {
                formedElems = necessaryFormedElems;
            }

            // try to add addition elems in elements
            List<AttributeValue> unnecessaryWithAdditionElems = GetAdditionElems(unnecessaryElems);
            if (unnecessaryWithAdditionElems != null && unnecessaryWithAdditionElems.Count > 0)
            {
                unnecessaryElems.AddRange(unnecessaryWithAdditionElems);

                unnecessaryElems.Sort();
                indexes = new List<int>();
                for (int i = 0; i < unnecessaryElems.Count; ++i)
                {
                    indexes.Add(i);
                }
                variations = new List<List<int>>();
                CombineList(indexes, ref variations);
                List<MeltevanElem> unnecessaryWithAdditionFormedElems = new List<MeltevanElem>();
                foreach (var iList in variations)
                {
                    List<AttributeValue> list = new List<AttributeValue>();
                    foreach (int index in iList)
                    {
                        list.Add(unnecessaryElems[index]);
                    }

                   List<List<MeltevanElem>> unnecessaryList = GetMeltevanElemsFromAttrsList(list);

                   List<MeltevanVariant> unnecessarySummList = new List<MeltevanVariant>();

                   CalcAnySum(selectedHandleType, unnecessaryList, ref unnecessarySummList, 0, new MeltevanVariant(), toFillDurations);
                   unnecessarySummList.Sort();
                   foreach (MeltevanVariant summ in necessarySummList)
                   {
                        isSumFilled = BinarySearchNearPrecision(unnecessarySummList, Math.Round(toFillDurations - summ.ElemsSumm), ref necessarySumIndex);
                        if (necessarySumIndex != -1)
                        {
                            List<MeltevanElem> result = GetFormedElems(unnecessaryList, unnecessarySummList[necessarySumIndex]);
                            result.AddRange(GetFormedElems(necessaryList, summ));

                            double listSum = Math.Abs(toFillDurations - GetAmount(result));
                            double meltevanSumDiff = Math.Abs(toFillDurations - GetAmount(unnecessaryWithAdditionFormedElems));

                            if (listSum < meltevanSumDiff)
                            {
                                unnecessaryWithAdditionFormedElems = result;
                            }
                            else if (listSum == meltevanSumDiff)
                            {
                                if (unnecessaryWithAdditionFormedElems.Count > result.Count)
                                {
                                    unnecessaryWithAdditionFormedElems = result;
                                }
                            }
                            else if (AlgSettings.ProcessFilledBlocks && unnecessaryWithAdditionFormedElems.Count == 0)
                            {
                                unnecessaryWithAdditionFormedElems = result;
                            }
                        }
                        if (isSumFilled)
                        {
                            if (trafficAttr != null)
                            {
                                unnecessaryWithAdditionFormedElems.Add(new MeltevanElem(trafficAttr.Order, trafficAttr.ProcessOrder, trafficAttr.Id, trafficAttr.IsTraffic, trafficAttr.SelType));
                            }
                            SendMeltevanProcEvent(blockTime, toFillDurations, GetAmount(unnecessaryWithAdditionFormedElems));
                            return unnecessaryWithAdditionFormedElems;
                        }
                   }
                }
                
                // formedElems is replaced only when the new result is strictly closer to the
                // target.
                if (Math.Abs(toFillDurations - GetAmount(unnecessaryWithAdditionFormedElems)) < Math.Abs(toFillDurations - GetAmount(formedElems)))
                {
                    formedElems = unnecessaryWithAdditionFormedElems;
                }
            }
            // The traffic element goes at the end of whichever result was chosen, even an empty
            // one.
            if (trafficAttr != null)
            {
                formedElems.Add(new MeltevanElem(trafficAttr.Order, trafficAttr.ProcessOrder, trafficAttr.Id, trafficAttr.IsTraffic, trafficAttr.SelType));
            }

            // Unlike the earlier reports, this one is skipped when no handler is attached.
            if (OnEvent != null)
            {
                SendMeltevanProcEvent(blockTime, toFillDurations, GetAmount(formedElems));
            }

            return formedElems;
        }

        /// <summary>
        /// Подбирает споты под целевой хронометраж блока: сначала из допустимых атрибутов,
        /// затем с добавлением атрибутов, нарушающих ограничения
        /// </summary>
        /// <param name="available">Доступные атрибуты спотов.</param>
        /// <param name="targetRuntime">Целевой хронометраж блока.</param>
        /// <param name="trafficCheck">Настройки учёта трафика.</param>
        /// <returns>Список элементов или null, если подходящих вариантов не найдено.</returns>
        private List<MeltevanElem> GetStretchFillingElements(List<AttributeValue> available, double targetRuntime,
            TrafficCheck trafficCheck)
        {
            // acceptable holds non-traffic attributes that have spots and are not optional, so in
            // FindStretchVariant each attribute lines up with the spot list at the same index.
            List<AttributeValue> acceptable = available.FindAll(delegate(AttributeValue x)
            {
                return !x.IsTraffic && x.Spots.Count > 0
                    && !IsUnnessesarySpot(x, trafficCheck);
            });

            if (acceptable.Count > 0)
            {
                // First pass: every acceptable attribute must be used.
                List<MeltevanElem> firstStretch = FindStretchVariant(acceptable, acceptable.Count, targetRuntime);
                if (firstStretch != null)
                {
                    return firstStretch;
                }
            }

            // Optional attributes go after the acceptable ones, and only the first requiredCount
            // positions stay mandatory.
            List<AttributeValue> withViolations = available.FindAll(delegate(AttributeValue x)
            {
                return !x.IsTraffic && IsUnnessesarySpot(x, trafficCheck);
            });

            if (withViolations.Count == 0)
            {
                return null;
            }

            int requiredCount = acceptable.Count;
            acceptable.AddRange(withViolations);

            // requiredCount is 0 when no acceptable attribute exists, so the optional attributes
            // can then be used on their own.
            return FindStretchVariant(acceptable, requiredCount, targetRuntime);
        }

        /// <summary>
        /// Ищет вариант, дающий покрытие целевого хронометража выбранными спотами.
        /// С одним атрибутом перебираются все его споты, с несколькими — комбинации
        /// с учётом ограничений MaxCount.
        /// </summary>
        /// <param name="attributes">Атрибуты спотов для подстановки.</param>
        /// <param name="requiredCount">Число первых атрибутов, каждый из которых должен войти в вариант.</param>
        /// <param name="targetRuntime">Целевой хронометраж блока.</param>
        /// <returns>Лучший вариант или null, если покрытие невозможно.</returns>
        private List<MeltevanElem> FindStretchVariant(List<AttributeValue> attributes, int requiredCount, double targetRuntime)
        {
            // Every attribute passed in is non-traffic and has spots, so elemsList[i] belongs to
            // attributes[i].
            List<List<MeltevanElem>> elemsList = GetMeltevanElemsFromAttrsList(attributes);

            List<MeltevanElem> best = null;
            double bestDifference = double.MaxValue;

            // With at most one mandatory attribute, a single spot may fill the block. A
            // requiredCount of 1 tries only the first attribute's spots, and 0 tries every spot of
            // every attribute.
            if (requiredCount <= 1)
            {
                int attrCount = requiredCount == 1 ? 1 : elemsList.Count;

                for (int i = 0; i < attrCount; i++)
                {
                    foreach (MeltevanElem elem in elemsList[i])
                    {
                        ConsiderStretchVariant(new List<MeltevanElem>() { elem }, attributes, targetRuntime, ref best, ref bestDifference);
                    }
                }

                if (best != null)
                {
                    return best;
                }
            }

            // Appends MaxCount-1 copies of each list after the originals, so one attribute can
            // give up to MaxCount spots. The copies sit at indexes from attributes.Count on and
            // never count as mandatory. With MaxCount 3 on attribute 0, two copies of its list are
            // appended.
            for (int i = 0; i < attributes.Count; i++)
            {
                for (int j = 1; j < attributes[i].MaxCount; j++)
                {
                    elemsList.Add(CloneMeltevanList(elemsList[i]));
                }
            }

            List<MeltevanVariant> sums = new List<MeltevanVariant>();
            // The enumeration reads and changes usedRangeFlag. The flag is cleared for this run
            // and restored afterwards, even on an exception, so trimming here does not count
            // against the filling enumerations.
            int previousRange = usedRangeFlag;
            try
            {
                usedRangeFlag = 0;
                CalcAnySum(AlgSettings.HandleType, elemsList, ref sums, 0, new MeltevanVariant(), targetRuntime);
            }
            finally
            {
                usedRangeFlag = previousRange;
            }

            foreach (MeltevanVariant sum in sums)
            {
                // Skips variants with fewer than max(2, requiredCount) spots, and any with more
                // spots than the best so far.
                if (sum.ElemsIndexes.Count < Math.Max(2, requiredCount) || (best != null && sum.ElemsIndexes.Count > best.Count))
                {
                    continue;
                }

                bool useEveryAttribute = true;
                // Each mandatory list index must appear among the variant's picks.
                for (int i = 0; i < requiredCount; i++)
                {
                    if (!sum.ElemsIndexes.Exists(delegate(KeyValuePair<int, int> x) { return x.Key == i; }))
                    {
                        useEveryAttribute = false;
                        break;
                    }
                }

                if (useEveryAttribute)
                {
                    ConsiderStretchVariant(GetFormedElems(elemsList, sum), attributes, targetRuntime, ref best, ref bestDifference);
                }
            }

            return best;
        }

        /// <summary>
        /// Keeps the candidate with the fewest elements, and among equal counts the one nearer the
        /// target; a difference within Precision counts as 0. A shorter candidate replaces the best
        /// even when it is farther off, so 2 spots 5 units off beat 3 spots 1 unit off.
        /// StretchCalculator.CanFill has the final say and is checked only for candidates that
        /// would win.
        /// </summary>
        private void ConsiderStretchVariant(List<MeltevanElem> candidate, List<AttributeValue> attributes, double targetRuntime, ref List<MeltevanElem> best, ref double bestDifference)
        {
            double difference = Math.Abs(targetRuntime - GetAmount(candidate));
            if (difference <= AlgSettings.Precision)
            {
                difference = 0;
            }

            if (best != null && (candidate.Count > best.Count || (candidate.Count == best.Count && difference >= bestDifference)))
            {
                return;
            }

            if (!StretchCalculator.CanFill(candidate, attributes, AlgSettings, targetRuntime))
            {
                return;
            }

            best = candidate;
            bestDifference = difference;
        }

        /// <summary>
        /// Removes from each non-traffic attribute the spots that fail
        /// BlockInfoManager.CheckElemAttribute, recording a RuleConflictData for each one. Returns
        /// false only when the operator picks SkipBlock; attributes handled before that point keep
        /// their changes.
        /// </summary>
        private bool UpdateAttributeValuesByRules(TimeSpan block_time, List<AttributeValue> meltevan_elements)
        {
            if (BlockInfoManager == null)
            {
                return true;
            }

            foreach (AttributeValue attr_val in meltevan_elements)
            {
                if (attr_val.IsTraffic)
                {
                    continue;
                }

                List<RuleConflictData> conflict_items = new List<RuleConflictData>();
                // FindAll collects the failing spots, and its predicate also fills conflict_items
                // along the way.
                List<SpotElem> spot_elems = attr_val.Spots.FindAll(delegate (SpotElem elem) 
                                                {
                                                    RuleConflictData conflict_data = new RuleConflictData();
                                                    if(BlockInfoManager.CheckElemAttribute(attr_val, elem, BlockFileName, conflict_data))
                                                    {
                                                        return false;
                                                    }
                                                    conflict_data.LocalConflictSpot = elem;
                                                    conflict_items.Add(conflict_data);
                                                    return true;
                                                });
                // The operator is asked only when every spot conflicts, the mode is not automatic
                // and the warning is enabled. Otherwise all conflicting spots are removed, which
                // can leave the attribute with none.
                if (!IsAutomatic && AlgSettings.ShowAttributeSeparationWarning && spot_elems.Count == attr_val.Spots.Count)
                {
                    UIWarningData warning_data = new UIWarningData() { BlockTime = block_time.ToString(), Conflicts = conflict_items, MeltevanType = attr_val.Name };
                    if (OnSeparationWarning != null)
                    {
                        OnSeparationWarning(warning_data);
                    }           
                    // Called whether or not a handler is attached; WarningResult is read after it
                    // returns.
                    warning_data.WaitForResults();

                    if (warning_data.WarningResult == UIWarningResults.SkipElement)
                    {
                        attr_val.Spots.Clear();
                        continue;
                    }
                    if (warning_data.WarningResult == UIWarningResults.AddSelectedElement)
                    {
                        // Keeps only the spots whose SpotId matches the operator's choice.
                        attr_val.Spots.RemoveAll(delegate (SpotElem x) { return x.SpotId != warning_data.UserSelectedSpot.SpotId; });
                        continue;
                    }
                    if(warning_data.WarningResult == UIWarningResults.SkipBlock)
                    {
                        return false;
                    }
                    // Any other result keeps every spot, conflicting ones included.
                    continue;
                }
                attr_val.Spots.RemoveAll(delegate (SpotElem x) { return spot_elems.Contains(x); });
            }

            return true;
        }

        /// <summary>
        /// Turns a variant's (list index, position) pairs back into elements, in ElemsIndexes
        /// order. The lists must be the ones the variant was computed from, still in the same
        /// order.
        /// </summary>
        private List<MeltevanElem> GetFormedElems(List<List<MeltevanElem>> elemsList, MeltevanVariant indexes)
        {
            List<MeltevanElem> elems = new List<MeltevanElem>();
            foreach (KeyValuePair<int, int> iList in indexes.ElemsIndexes)
            {
                elems.Add(elemsList[iList.Key][iList.Value]);
            }
            return elems;
        }

        /// <summary>
        /// In a list ascending by ElemsSumm, finds the first variant whose sum is at least the
        /// target and reports whether it lies within Precision after the difference is rounded. A
        /// target below the first sum or above the last by more than Precision returns false, with
        /// index 0 or the last index. With sums 50, 58, 63, target 60 and Precision 3, the search
        /// stops at 63 and returns true with index 2.
        /// </summary>
        private bool BinarySearchNearPrecision(List<MeltevanVariant> elems, double needToFillDurations, ref int outputIndex)
        {
            int left = 0;                           // первый индекс
            int right = elems.Count - 1;            // последний индекс
            int middle = 0;                         // середина

            if(elems.Count == 0)
            {
                outputIndex = -1;
                return false;
            }
            if((elems[0].ElemsSumm - AlgSettings.Precision) > needToFillDurations)
            {
                outputIndex = 0;
                return false;
            }
            else if ((elems[elems.Count - 1].ElemsSumm + AlgSettings.Precision) < needToFillDurations)
            {
                outputIndex = elems.Count - 1;
                return false;
            }

            while (left < right)
            {
                middle = left + (right - left) / 2;
                if (needToFillDurations <= elems[middle].ElemsSumm)
                {
                    right = middle;
                }
                else
                {
                    left = middle + 1;
                }
            }

            outputIndex = right;

            // Math.Round rounds halves to even, so a difference of 2.5 counts as 2.
            if (Math.Round(Math.Abs(needToFillDurations - elems[right].ElemsSumm)) <= AlgSettings.Precision)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks one by one whether combinesLists already holds a list equal, element by element,
        /// to sourceIndexes; CombineList sorts both sides, so their orders match.
        /// </summary>
        bool IndexesExists(List<int> sourceIndexes, ref List<List<int>> combinesLists)
        {
            bool result = false;
            foreach (List<int> list in combinesLists)
            {
                if (list.Count == sourceIndexes.Count)
                {
                    result = true;
                    for (int i = 0; i < list.Count; ++i)
                    {
                        result = result && list[i] == sourceIndexes[i];
                    }
                    if (result)
                    {
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Collects every non-empty subset of sourceIndexes by adding the list, then recursing on
        /// copies with one entry removed, last position first, while IndexesExists drops repeats.
        /// For 0, 1, 2 it adds {0,1,2}, {0,1}, {0}, {1}, {0,2}, {2}, {1,2}. The caller's list is
        /// sorted in place and stored itself, not copied.
        /// </summary>
        private void CombineList(List<int> sourceIndexes, ref List<List<int>> combinesLists)
        {
            if (sourceIndexes.Count == 0)
            {
                return;
            }

            sourceIndexes.Sort();

            if (!IndexesExists(sourceIndexes, ref combinesLists))
            {
                combinesLists.Add(sourceIndexes);
            }

            // M is the position left out in each pass, moving from last to first.
            int M = sourceIndexes.Count - 1;
            for (int i = 0; i < sourceIndexes.Count; ++i)
            {
                List<int> list = new List<int>();
                for (int m = 0; m < sourceIndexes.Count; ++m)
                {
                    if (m != M)
                    {
                        list.Add(sourceIndexes[m]);
                    }
                }
                CombineList(list, ref combinesLists);
                if (M > 0)
                {
                    --M;
                }
            }
        }

        /// <summary>
        /// Enumerates depth-first every way of taking one element or none from each list from
        /// stringIndex on, adding a finished variant at the end of the lists. Lists of sizes s1 to
        /// sn give (s1+1)...(sn+1) variants, the empty one included. Returns false once trimming
        /// has cut both ends of destination, which stops the whole enumeration and leaves
        /// destination as it stands.
        /// </summary>
        private bool CalcAnySumFull(List<List<MeltevanElem>> source, ref List<MeltevanVariant> destination, int stringIndex, MeltevanVariant var, double durationNeedToFill)
        {
            if (stringIndex >= source.Count)
            {
                destination.Add(var);
                return true;
            }
            int delta = 50000;
            int size = 500000;
            // Above 500000 variants, the list is sorted and cut around its middle. If the middle
            // sum is at or above the target, entries from index+50000 on are removed; otherwise
            // the first index-50000 are. With 500001 entries the middle is 250000, so either the
            // first 300000 or the last 300001 remain. Each side sets its bit in usedRangeFlag, and
            // once both bits are set the flag is cleared and the search gives up.
            if (destination.Count > size)
            {
                destination.Sort();
                int index = destination.Count / 2;
                if (destination[index].ElemsSumm >= durationNeedToFill)
                {
                    destination.RemoveRange(index + delta, destination.Count - index - delta);
                    if (usedRangeFirst != (usedRangeFlag & usedRangeFirst))
                    {
                        usedRangeFlag = usedRangeFlag | usedRangeFirst;
                    }
                }
                else
                {
                    destination.RemoveRange(0, index - delta);
                    if (usedRangeSecond != (usedRangeFlag & usedRangeSecond))
                    {
                        usedRangeFlag = usedRangeFlag | usedRangeSecond;
                    }
                }
                if (usedRangeFirst == (usedRangeFlag & usedRangeFirst) && usedRangeSecond == (usedRangeFlag & usedRangeSecond))
                {
                    usedRangeFlag = 0;
                    return false;
                }
            }
            // Each element of this list gets its own branch on a clone of the variant.
            List<MeltevanElem> currentString = source[stringIndex];
            for (int i = 0; i < currentString.Count; ++i)
            {
                MeltevanElem elem = currentString[i];
                MeltevanVariant temp = (MeltevanVariant)var.Clone();
                temp.ElemsSumm += elem.Elem.RuntimeDuration;
                temp.ElemsIndexes.Add(new KeyValuePair<int, int>(stringIndex, i));
                if (!CalcAnySumFull(source, ref destination, stringIndex + 1, temp, durationNeedToFill))
                {
                    return false;
                }
            }
            // The branch that takes nothing from this list runs after all element branches.
            return CalcAnySumFull(source, ref destination, stringIndex + 1, (MeltevanVariant)var.Clone(), durationNeedToFill);
        }
        /// <summary>
        /// Works like CalcAnySumFull, but in each list it branches only on the elements a
        /// lower-bound search probes while looking for where the running sum reaches the target,
        /// plus the branch that takes nothing. With runtimes 10, 20, 30, 40, a sum so far of 0 and
        /// target 25, it probes 30 and then 20 and recurses on both. Trimming and stopping follow
        /// the same rule.
        /// </summary>
        private bool CalcAnySumBinary(List<List<MeltevanElem>> source, ref List<MeltevanVariant> destination, int stringIndex, MeltevanVariant var, double durationNeedToFill)
        {
            if (stringIndex >= source.Count)
            {
                destination.Add(var);
                return true;
            }
            int delta = 50000;
            int size = 500000;
            if (destination.Count > size)
            {
                destination.Sort();
                int index = destination.Count / 2;
                if (destination[index].ElemsSumm >= durationNeedToFill)
                {
                    destination.RemoveRange(index + delta, destination.Count - index - delta);
                    if (usedRangeFirst != (usedRangeFlag & usedRangeFirst))
                    {
                        usedRangeFlag = usedRangeFlag | usedRangeFirst;
                    }
                }
                else
                {
                    destination.RemoveRange(0, index - delta);
                    if (usedRangeSecond != (usedRangeFlag & usedRangeSecond))
                    {
                        usedRangeFlag = usedRangeFlag | usedRangeSecond;
                    }
                }
                if (usedRangeFirst == (usedRangeFlag & usedRangeFirst) && usedRangeSecond == (usedRangeFlag & usedRangeSecond))
                {
                    usedRangeFlag = 0;
                    return false;
                }
            }
            List<MeltevanElem> currentString = source[stringIndex];
            // Sorts the caller's list in place by runtime. Recorded positions refer to this order,
            // which GetFormedElems later reads from the same list objects. Null entries compare as
            // equal.
            currentString.Sort(delegate (MeltevanElem itemLeft, MeltevanElem itemRight)
            {
                if (itemLeft == null || itemRight == null)
                {
                    return 0;
                }
                return itemLeft.Elem.RuntimeDuration.CompareTo(itemRight.Elem.RuntimeDuration);
            });

            int left = 0;
            int right = currentString.Count;
            int middle = 0;

            // An empty list ends this branch without adding the variant.
            if (right == 0)
            {
                return true;
            }

            // Binary search
            // BEGIN
            while (left < right)
            {
                middle = left + (right - left) / 2;
                MeltevanElem elem = currentString[middle];
                MeltevanVariant temp = (MeltevanVariant)var.Clone();
                temp.ElemsSumm += elem.Elem.RuntimeDuration;
                if (durationNeedToFill <= temp.ElemsSumm)
                {
                    right = middle;
                }
                else
                {
                    left = middle + 1;
                }
                // The position is recorded after the bounds move, but it is the probed element
                // whose runtime went into temp.
                temp.ElemsIndexes.Add(new KeyValuePair<int, int>(stringIndex, middle));
                if(!CalcAnySumBinary(source, ref destination, stringIndex + 1, temp, durationNeedToFill))
                {
                    return false;
                }
            }
            //END
            return CalcAnySumBinary(source, ref destination, stringIndex+1, (MeltevanVariant)var.Clone(), durationNeedToFill);
        }
        private bool CalcAnySumAdvanced(List<List<MeltevanElem>> source, ref List<MeltevanVariant> destination, int stringIndex, MeltevanVariant var, double durationNeedToFill)
        {
            return false;
        }

        /// <summary>
        /// Chooses the enumeration by HandleType, and values not listed use the full enumeration.
        /// Callers carry on with whatever destination holds, whatever this returns.
        /// </summary>
        private bool CalcAnySum(HandleType handleType, List<List<MeltevanElem>> source, ref List<MeltevanVariant> destination, int stringIndex, MeltevanVariant var, double durationNeedToFill)
        {
            switch(handleType)
            {
                case HandleType.FullHandle:
                    return CalcAnySumFull(source, ref destination, stringIndex, var, durationNeedToFill);
                case HandleType.BinaryHandle:
                    return CalcAnySumBinary(source, ref destination, stringIndex, var, durationNeedToFill);
                case HandleType.AdvancedHandle:
                    return CalcAnySumAdvanced(source, ref destination, stringIndex, var, durationNeedToFill);
                default:
                    return CalcAnySumFull(source, ref destination, stringIndex, var, durationNeedToFill);
            }
        }

        /// <summary>
        /// Returns MaxCount-1 clones of each attribute whose MaxCount is above 1, in input order.
        /// MaxCount 3 gives two clones, and MaxCount 1 or less gives none. Each clone later yields
        /// its own spot list, so the attribute can fill up to MaxCount positions.
        /// </summary>
        private List<AttributeValue> GetAdditionElems(List<AttributeValue> meltevanElems)
        {
            List<AttributeValue> unnecessaryElems = meltevanElems.FindAll(delegate (AttributeValue attrValue)
            {
                return attrValue.MaxCount > 1;
            });

            if(unnecessaryElems == null)
            {
                return null;
            }

            List<AttributeValue> result = new List<AttributeValue>();

            foreach (AttributeValue attr in unnecessaryElems)
            {
                for (int count = 0; count != attr.MaxCount - 1; ++count)
                {
                    result.Add(attr.Clone() as AttributeValue);
                }
            }

            return result;
        }

        /// <summary>
        /// Raises OnEvent with evt and does nothing when no handler is attached.
        /// </summary>
        public void SendEvent(string evt)
        {
            if (OnEvent == null)
            {
                return;
            }
            OnEvent(evt);
        }
    }
}
