using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using MidaZa.Objects;
using MidaZa.Properties;

namespace BrariDor.Objects
{
    /// <summary>
        /// Класс реализирующий алгоритм набора диапазона автоматом
        /// </summary>
    public class Algorithm
    {
        List<BlockMeltevanType> MeltevanElements;
        Settings AlgSettings;
        DateTime ScheduleDate = DateTime.Now;
        Boolean IsAutomatic = false;  /// Признак заполнения автоматом, влияет на поведение выдаваемых алгоритмом предупреждений.

        public BlockInfoManager BlockInfoManager { get; set; }
        string BlockFileName = String.Empty;
        int usedRangeFirst = 1;
        int usedRangeSecond = 2;
        int usedRangeFlag = 0;

        /// Конструктор по умолчанию.
        /// При создании объекта заполнение блока будет осуществлятся в обычном режиме согласно настройкам алгоритма.
        public Algorithm()
        {
            this.IsAutomatic = false;
        }

        /// Конструктор класса для заполнения блока в обычном режиме.
        /// В этом режиме, например, будут показыватся предупреждения алгоритма.
        /// @param[in] settings - настройки алгоритма.
        /// @param[in] schedule_date - дата формируемого расписания.
        /// @param[in] elements - элементы, видавшийся методом получения рекламных постоянок.
        public Algorithm(Settings settings,
            DateTime schedule_date, List<BlockMeltevanType> elements, Boolean is_automatic = false)
        {
            this.IsAutomatic = is_automatic;
            this.Init(settings, schedule_date, elements);
        }

        /// Инициализация алгоритма.
        /// @param[in] settings - настройки алгоритма.
        /// @param[in] schedule_date - дата формируемого расписания.
        /// @param[in] elements - элементы, видавшийся методом получения рекламных постоянок.
        public void Init(Settings settings,
            DateTime schedule_date, List<BlockMeltevanType> elements)
        {
            AlgSettings = settings;
            ScheduleDate = schedule_date.Date;

            MeltevanElements = elements;

            // Attributes are ordered once per element type. The traffic attribute's spots are
            // cleared, because it is always placed as a placeholder without a spot.
            foreach (var element in MeltevanElements)
            {
                if (AlgSettings.Order == ProcessingOrder.Time)
                {
                    element.Attributes.Sort((left, right) => left.ProcessOrder.CompareTo(right.ProcessOrder));
                }
                else
                {
                    element.Attributes.Sort();
                }

                var trafficValue = element.Attributes.Find(attrValue => attrValue.IsTraffic);

                if (trafficValue != null)
                {
                    trafficValue.Spots.Clear();
                }
            }
        }

        public List<BlockMeltevanType> Elements
        {
            get { return MeltevanElements; }
        }

        public static List<AttributeValue> CloneAttrList(List<AttributeValue> source)
        {
            var destination = new List<AttributeValue>();
            foreach (var item in source)
            {
                destination.Add((AttributeValue)item.Clone());
            }

            return destination;
        }

        public static List<AttributeValue> CopyAttrList(List<AttributeValue> source)
        {
            var destination = new List<AttributeValue>();

            foreach (var item in source)
            {
                destination.Add((item));
            }

            return destination;
        }

        static List<MeltevanElem> CloneMeltevanList(List<MeltevanElem> source)
        {
            var destination = new List<MeltevanElem>();
            foreach (var item in source)
            {
                destination.Add((MeltevanElem)item.Clone());
            }

            return destination;
        }

        /// <summary>
        /// Each duration is rounded to whole units before summing, so 2.4 + 2.4 counts as 4, not 5.
        /// </summary>
        double GetAmount(Dictionary<int, Pair> items)
        {
            var temp = 0.0;
            foreach (var item in items)
            {
                var meltevanElem = (MeltevanElem)item.Value.Second;
                temp += Math.Round(meltevanElem.Elem.RuntimeDuration, 0);
            }

            return temp;
        }

        double GetAmount(List<MeltevanElem> items)
        {
            var temp = 0.0;
            foreach (var item in items)
            {
                if (item.Elem != null)
                {
                    temp += Math.Round(item.Elem.RuntimeDuration, 0);
                }
            }

            return temp;
        }

        /// <summary>
        /// Requires items sorted ascending by duration. It returns the index of the largest
        /// duration not above the target, or the first index when all are larger, and -1 for an
        /// empty list. The recursion on the upper half adds id back to map into the full list.
        /// </summary>
        int GetNearestIndex(List<MeltevanElem> items, double item)
        {
            var id = items.Count - 1;
            if (id < 0)
            {
                return -1;
            }

            if (items.Count == 1)
            {
                return id;
            }

            if (items[id].Elem.RuntimeDuration <= item)
            {
                return id;
            }

            if (items[id].Elem.RuntimeDuration > item)
            {
                id = items.Count / 2;
            }

            if (items[id].Elem.RuntimeDuration > item)
                return GetNearestIndex(items.GetRange(0, id), item);

            if (items[id].Elem.RuntimeDuration < item)
                return GetNearestIndex(items.GetRange(id, items.Count - id), item) + id;

            return id;
        }

        List<List<MeltevanElem>> GetMeltevanElemsFromAttrsList(List<AttributeValue> meltevanElements)
        {
            var resultList = new List<List<MeltevanElem>>();
            foreach (var meltevanElement in meltevanElements)
            {
                if ((!meltevanElement.IsTraffic) && (meltevanElement.Spots.Count != 0))
                {
                    meltevanElement.Spots.Sort();
                    var spotList = new List<MeltevanElem>();
                    foreach (var item in meltevanElement.Spots)
                    {
                        spotList.Add(new MeltevanElem(meltevanElement.Order, meltevanElement.ProcessOrder, meltevanElement.Id,
                            meltevanElement.IsTraffic, meltevanElement.SelType, item));
                    }

                    resultList.Add(spotList);
                }
            }

            return resultList;
        }

        /// <summary>
        /// This is a greedy selection: one item per attribute list, each aimed at an equal share of
        /// the remaining time. Then up to n*n single-step moves to neighbouring items are made, and
        /// each is kept only if it brings the total closer to the target.
        /// </summary>
        List<MeltevanElem> GetMeltevanElems(List<AttributeValue> meltevanElements, double toFillDurations)
        {
            var necessaryList = GetMeltevanElemsFromAttrsList(meltevanElements);
            var finalSelectData = new Dictionary<int, Pair>();
            var needToFill = toFillDurations;
            var currentAmount = 0.0;
            for (var stringIndex = 0; stringIndex != necessaryList.Count; stringIndex++)
            {
                var meltevanElemsList = necessaryList[stringIndex];
                if ((meltevanElemsList == null) || (meltevanElemsList.Count == 0))
                {
                    continue;
                }

                var curNeedToFill = 0.0;
                if (currentAmount == 0.0)
                {
                    // With 3 lists and 30 to fill, each list first aims at 10.
                    curNeedToFill = needToFill / necessaryList.Count;
                }
                else
                {
                    var curAvailableCount = necessaryList.Count - stringIndex;
                    curAvailableCount = ((curAvailableCount == 0) ? 1 : curAvailableCount);
                    curNeedToFill = (needToFill - currentAmount) / curAvailableCount;
                }

                // This can return -1 only for an empty list, and those are skipped above.
                var itemIndex = GetNearestIndex(meltevanElemsList, curNeedToFill);
                var curItemLength = meltevanElemsList[itemIndex].Elem.RuntimeDuration;
                currentAmount += curItemLength;

                if (finalSelectData.ContainsKey(stringIndex) == false)
                {
                    finalSelectData.Add(stringIndex, new Pair(itemIndex, meltevanElemsList[itemIndex]));
                }
            }

            for (var i = 0; i != necessaryList.Count; i++)
            {
                for (var j = 0; j != necessaryList.Count; j++)
                {
                    // Если текущие итоги равны необходимому заполнению блока,
                    //     выходим из цикла.
                    if (needToFill == GetAmount(finalSelectData))
                    {
                        break;
                    }

                    if (finalSelectData.ContainsKey(j) == false)
                    {
                        continue;
                    }

                    var selectData = finalSelectData[j];
                    var curItemIndex = (int)selectData.First;
                    var selectedMeltevanElem = (MeltevanElem)selectData.Second;
                    var selectedLength = selectedMeltevanElem.Elem.RuntimeDuration;

                    var currentAmount1 = GetAmount(finalSelectData);
                    if ((needToFill > currentAmount1) && (curItemIndex < necessaryList[j].Count - 1))
                    {
                        selectData.First = (curItemIndex + 1);
                        selectData.Second = (necessaryList[j][curItemIndex + 1]);
                        if (Math.Abs(needToFill - currentAmount1) < Math.Abs(needToFill - GetAmount(finalSelectData)))
                        {
                            selectData.First = curItemIndex;
                            selectData.Second = selectedMeltevanElem;
                        }
                    }
                    else if ((needToFill < currentAmount1) && (curItemIndex > 0))
                    {
                        selectData.First = (curItemIndex - 1);
                        selectData.Second = (necessaryList[j][curItemIndex - 1]);
                        if (Math.Abs(needToFill - currentAmount1) > Math.Abs(needToFill - GetAmount(finalSelectData)))
                        {
                            selectData.First = curItemIndex;
                            selectData.Second = selectedMeltevanElem;
                        }
                    }
                }
            }

            var result = new List<MeltevanElem>();
            foreach (var item in finalSelectData)
            {
                result.Add((MeltevanElem)item.Value.Second);
            }

            return result;
        }

        /// <summary>
        /// Tries the required attributes together with every subset of the optional ones. It
        /// returns on the first result within Precision. Otherwise formedMeltevanElems ends up holding
        /// the closest result, with fewer items winning a tie.
        /// </summary>
        bool GetFromDifferentElems(List<AttributeValue> meltevanElements,
            List<AttributeValue> allUnnecessaryElems, double toFillDurations, ref List<MeltevanElem> formedMeltevanElems)
        {
            var indexesList = new List<int>();
            for (var i = 0; i < allUnnecessaryElems.Count; i++)
            {
                indexesList.Add(i);
            }

            var combinedLists = new List<List<int>>();
            CombineList(indexesList, ref combinedLists);

            foreach (var item in combinedLists)
            {
                var newMeltevanElements = new List<AttributeValue>(meltevanElements);
                foreach (var index in item)
                {
                    newMeltevanElements.Add(allUnnecessaryElems[index]);
                }

                var checkResultList = GetMeltevanElems(newMeltevanElements, toFillDurations);
                var timeLength = Math.Abs(toFillDurations - GetAmount(checkResultList));
                if (timeLength <= AlgSettings.Precision)
                {
                    formedMeltevanElems = checkResultList;
                    return true;
                }

                var temp2 = Math.Abs(toFillDurations - GetAmount(formedMeltevanElems));
                if (temp2 > timeLength)
                {
                    formedMeltevanElems = checkResultList;
                }
                else if ((temp2 == timeLength) && (formedMeltevanElems.Count > checkResultList.Count))
                {
                    formedMeltevanElems = checkResultList;
                }
            }

            return false;
        }

        /// <summary>
        /// Reports the block as filled within Precision, as partial with the shortfall, or as
        /// overflow with a negative difference. Values are converted to Int32, which rounds them.
        /// </summary>
        public void SendMeltevanProcEvent(TimeSpan blockTime, double toFillDurations, double meltevanElemsSum)
        {
            var diff = (toFillDurations - meltevanElemsSum);
            if (Math.Abs(diff) <= AlgSettings.Precision)
            {
                OnEvent(string.Format(Resources.BlockFilled_Str, blockTime.ToString(),
                    Convert.ToInt32(meltevanElemsSum), Convert.ToInt32(toFillDurations)));
            }
            else if (diff > 0)
            {
                OnEvent(string.Format(Resources.BlockPartialFilled_Str,
                    blockTime.ToString(), Convert.ToInt32(meltevanElemsSum), Convert.ToInt32(toFillDurations),
                    Convert.ToInt32(diff)));
            }
            else if (diff < 0)
            {
                OnEvent(string.Format(Resources.BlockFilledWithOverflow_Str,
                    blockTime.ToString(), Convert.ToInt32(meltevanElemsSum), Convert.ToInt32(toFillDurations),
                    Convert.ToInt32(diff)));
            }
        }

        public Boolean IsUnnessesarySpot(AttributeValue attrValue, TrafficCheck trafficCheck)
        {
            // The && binds tighter than ||, so the traffic checks pair with their priorities. The
            // whole OR group still requires Spots.Count > 0, which means an attribute with no
            // spots is never optional. The default Priority is treated as optional whatever the
            // traffic flags are.
            return ((attrValue.CurrentPriority == default(Priority))
                    || ((trafficCheck.HasFlag(TrafficCheck.TrafficInBlock))
                    && (attrValue.CurrentPriority == Priority.UnnecessaryWithSpots)
                    || ((trafficCheck.HasFlag(TrafficCheck.TrafficInGroup))
                    && (attrValue.CurrentPriority == Priority.UnnecessaryWithSpotsInGroup))
                    || ((trafficCheck.HasFlag(TrafficCheck.TrafficInBlock))
                    && attrValue.CurrentPriority
                        == Priority.NecessaryWithoutSpotsUnnecessaryWithSpots)))
                    && (attrValue.Spots.Count > 0);
        }

        public List<MeltevanElem> GetFillingBlockElements(string blockFileName, TimeSpan blockTime, double toFillDurations, TrafficCheck trafficCheck, BlockMeltevanType meltevanType)
        {
            BlockFileName = blockFileName;

            var handleType = AlgSettings.HandleType;
            var blockFilterData = new List<MeltevanElem>();

            // This is computed before any early return. When filled blocks are processed, it makes
            // the required-only result final for a block that is full or within Precision.
            var needToFillOutputOfRange = ((toFillDurations <= 0.0) || (Math.Abs(toFillDurations) <= AlgSettings.Precision));
            if (AlgSettings.ProcessFilledBlocks == false)
            {
                // A zero or negative remaining time ends the block with an overflow message. A
                // small positive remainder within Precision gives the cannot-fill message instead.
                if (toFillDurations <= 0.0)
                {
                    if (OnEvent != null)
                    {
                        OnEvent(string.Format(Resources.BlockOverflow_Str, blockTime.ToString()));
                    }

                    return blockFilterData;
                }
                else
                {
                    if (Math.Abs(toFillDurations) <= AlgSettings.Precision)
                    {
                        if (OnEvent != null)
                        {
                            OnEvent(Resources.CanNotBlockFilling_Str);
                        }

                        return blockFilterData;
                    }
                }
            }

            // OnEvent is invoked here without a null check, unlike the branches above, so a
            // subscriber is expected before the algorithm runs.
            if (MeltevanElements.Count == 0)
            {
                OnEvent(string.Format(Resources.MeltevanElemNotFound_Str, blockTime.ToString()));
                return blockFilterData;
            }

            if (meltevanType == null)
            {
                OnEvent(string.Format(Resources.UserAttrNotFound_Str, String.Empty, blockTime.ToString()));
                return blockFilterData;
            }

            // Копируем список атрибутов рекламных постоянок.
            var meltevanAttributes = CloneAttrList(meltevanType.Attributes);

            // Выполняем проверку по правилам ротации, если включено ограничение по датам.
            if (AlgSettings.EnableMagDateLimitRule)
            {
                var mag = new MagRule();
                mag.CheckItemsWithRotationRules(ScheduleDate, blockTime, meltevanAttributes);
            }

            // The following RemoveAll calls drop attributes whose priority depends on traffic that
            // is absent, or present when it must be absent, in this block or its group.
            meltevanAttributes.RemoveAll(attrValue => trafficCheck.HasFlag(TrafficCheck.TrafficInBlock)
                && (attrValue.CurrentPriority == Priority.NecessaryWithoutSpots));

            meltevanAttributes.RemoveAll(attrValue => (!trafficCheck.HasFlag(TrafficCheck.TrafficInBlock))
                && ((attrValue.CurrentPriority == Priority.NecessaryWithSpots)
                || (attrValue.CurrentPriority == Priority.UnnecessaryWithSpots)));

            meltevanAttributes.RemoveAll(attrValue => (!trafficCheck.HasFlag(TrafficCheck.TrafficInGroup))
                && ((attrValue.CurrentPriority == Priority.NecessaryWithSpotsInGroup)
                || (attrValue.CurrentPriority == Priority.UnnecessaryWithSpotsInGroup)));

            meltevanAttributes.RemoveAll(attrValue => (!trafficCheck.HasFlag(TrafficCheck.TrafficInGroup)
                || (trafficCheck.HasFlag(TrafficCheck.TrafficInBlock)))
                && (attrValue.CurrentPriority == Priority.NecessaryWithSpotsInGroupAndWithoutSpotsInBlock));

            if (!trafficCheck.HasFlag(TrafficCheck.TrafficInBlock) && !trafficCheck.HasFlag(TrafficCheck.ProcessAsTraffic))
            {
                meltevanAttributes.RemoveAll(attrValue => attrValue.IsTraffic);
            }

            // Attributes without spots cannot contribute time; only the traffic attribute is kept
            // for its placeholder.
            meltevanAttributes.RemoveAll(attrValue => (attrValue.Spots.Count == 0) && (!attrValue.IsTraffic));

            // Rule filtering removes spots from this second clone only. meltevanAttributes keeps
            // every spot for the optional pass, which filters its own list again at line 538.
            var allMeltevanAttributes = CloneAttrList(meltevanAttributes);
            if (!UpdateAttributeValuesByRules(blockTime, allMeltevanAttributes))
            {
                if (OnEvent != null)
                {
                    OnEvent(string.Format(Resources.NotHandleCurrentBlock_Str, blockTime.ToString()));
                }

                return blockFilterData;
            }

            var trafficAttribute = meltevanAttributes.Find(attrValue => attrValue.IsTraffic);
            // What remains are the required attributes; the optional ones are picked later from
            // meltevanAttributes.
            allMeltevanAttributes.RemoveAll(x => IsUnnessesarySpot(x, trafficCheck));

            // Получаем обязательные элементы согласно заданным правилам
            var necessaryList = GetMeltevanElemsFromAttrsList(allMeltevanAttributes);

            // Получаем дополнительные элементы (эл., привяз. к одному элементу)
            var additionElems = GetAdditionElems(allMeltevanAttributes);

            var meltevanVarsList = new List<MeltevanVariant>();
            // Enumerates duration sums for one pick per required list, or a skipped list; only
            // variants that took an item from every list survive the RemoveAll that follows,
            // because each item adds one index.
            CalcAnySum(handleType, necessaryList, ref meltevanVarsList, 0, new MeltevanVariant(), toFillDurations);
            meltevanVarsList.Sort();
            // ElemsIndexes holds one entry per list that contributed an item, so a count below
            // necessaryList.Count means some required attribute was skipped in that variant.
            meltevanVarsList.RemoveAll(x => x.ElemsIndexes.Count < necessaryList.Count);
            var temp1 = 0.0;

            var resultIndex = 0;
            var exactElemsCountOrNeed = false;
            var filterMeltevanElements = new List<MeltevanElem>();

            // Проверка всех обязательных элементов.
            exactElemsCountOrNeed = BinarySearchNearPrecision(meltevanVarsList, toFillDurations, ref resultIndex);
            if (resultIndex != -1)
            {
                filterMeltevanElements = GetFormedElems(necessaryList, meltevanVarsList[resultIndex]);
                temp1 = meltevanVarsList[resultIndex].ElemsSumm;
                // With no extra copies left to try, reaching or passing the target counts as done.
                // For example, target 30 and best sum 32 gives -2 <= 0, so the block is finished
                // with overflow.
                exactElemsCountOrNeed = ((exactElemsCountOrNeed == false)
                    && (additionElems.Count == 0)) ? (toFillDurations - temp1) <= 0 : exactElemsCountOrNeed;
            }

            // When the block was already full or within Precision, the required selection is
            // returned as it is and nothing optional is tried.
            if (exactElemsCountOrNeed || needToFillOutputOfRange)
            {
                // The traffic attribute is appended as a placeholder without a spot; it always
                // goes last so that duration sums are not affected, since GetAmount(List) skips a
                // null Elem.
                if (trafficAttribute != null)
                {
                    filterMeltevanElements.Add(new MeltevanElem(trafficAttribute.Order, trafficAttribute.ProcessOrder,
                        trafficAttribute.Id, trafficAttribute.IsTraffic, trafficAttribute.SelType, null));
                }

                SendMeltevanProcEvent(blockTime, toFillDurations, temp1);
                return filterMeltevanElements;
            }

            // Проверка всех обязательных элементов с дополнительными.
            foreach (var additionElem in additionElems)
            {
                allMeltevanAttributes.Add(additionElem);
                necessaryList = GetMeltevanElemsFromAttrsList(allMeltevanAttributes);

                meltevanVarsList.Clear();
                CalcAnySum(handleType, necessaryList, ref meltevanVarsList, 0, new MeltevanVariant(), toFillDurations);
                meltevanVarsList.Sort();
                meltevanVarsList.RemoveAll(x => (x.ElemsIndexes.Count < necessaryList.Count));
                temp1 = 0.0;
                resultIndex = 0;

                exactElemsCountOrNeed = BinarySearchNearPrecision(meltevanVarsList, toFillDurations, ref resultIndex);
                if (resultIndex != -1)
                {
                    temp1 = meltevanVarsList[resultIndex].ElemsSumm;
                    filterMeltevanElements = GetFormedElems(necessaryList, meltevanVarsList[resultIndex]);
                }

                if (exactElemsCountOrNeed == true)
                {
                    if (trafficAttribute != null)
                    {
                        filterMeltevanElements.Add(new MeltevanElem(trafficAttribute.Order, trafficAttribute.ProcessOrder,
                            trafficAttribute.Id, trafficAttribute.IsTraffic, trafficAttribute.SelType, null));
                    }

                    SendMeltevanProcEvent(blockTime, toFillDurations, temp1);
                    return filterMeltevanElements;
                }
            }

            // Проверка возможности добавления необязательных элементов.
            if (meltevanVarsList.Count == 0)
            {
                meltevanVarsList.Add(new MeltevanVariant());
            }

            // Сортируем список необязательных элементов.
            var unnecessaryElements = meltevanAttributes.FindAll(x => IsUnnessesarySpot(x, trafficCheck));
            // Sorting before building the index combinations makes index i refer to the same
            // attribute for every subset.
            unnecessaryElements.Sort();
            if (!UpdateAttributeValuesByRules(blockTime, unnecessaryElements))
            {
                if (OnEvent != null)
                {
                    OnEvent(string.Format(Resources.NotHandleCurrentBlock_Str, blockTime.ToString()));
                }

                return blockFilterData;
            }

            var unnecessaryCombinesIndexes = new List<int>();
            for (var i = 0; i < unnecessaryElements.Count; i++)
            {
                unnecessaryCombinesIndexes.Add(i);
            }

            var unnecessaryCombinList = new List<List<int>>();
            // Yields every non-empty subset of the indexes, which is 2^n - 1 subsets. Five
            // optional attributes give 31 subsets, each fully enumerated by CalcAnySum, so cost
            // grows exponentially with the number of optional attributes.
            CombineList(unnecessaryCombinesIndexes, ref unnecessaryCombinList);
            var unnecessaryCombinsList = new List<MeltevanElem>();
            foreach (var item in unnecessaryCombinList)
            {
                var curAttrsList = new List<AttributeValue>();
                foreach (var index in item)
                {
                    curAttrsList.Add(unnecessaryElements[index]);
                }

                var list = GetMeltevanElemsFromAttrsList(curAttrsList);

                var meltevanVarsList1 = new List<MeltevanVariant>();
                CalcAnySum(handleType, list, ref meltevanVarsList1, 0, new MeltevanVariant(), toFillDurations);
                meltevanVarsList1.Sort();
                foreach (var item2 in meltevanVarsList)
                {
                    exactElemsCountOrNeed = BinarySearchNearPrecision(meltevanVarsList1,
                        Math.Round(toFillDurations - item2.ElemsSumm), ref resultIndex);
                    if (resultIndex != -1)
                    {
                        var formedMeltevanElems = GetFormedElems(list, meltevanVarsList1[resultIndex]);
                        formedMeltevanElems.AddRange(GetFormedElems(necessaryList, item2));
                        var currentElemDiff = Math.Abs(toFillDurations - GetAmount(formedMeltevanElems));
                        // An empty list has a sum of 0, so the first candidate is kept only if it
                        // gets closer to the target than leaving the block empty would.
                        var outputElemDiff = Math.Abs(toFillDurations - GetAmount(unnecessaryCombinsList));
                        if (currentElemDiff < outputElemDiff)
                        {
                            unnecessaryCombinsList = formedMeltevanElems;
                        }
                        else if (currentElemDiff == outputElemDiff)
                        {
                            if (unnecessaryCombinsList.Count > formedMeltevanElems.Count)
                            {
                                unnecessaryCombinsList = formedMeltevanElems;
                            }
                        }
                        else if (AlgSettings.ProcessFilledBlocks && (unnecessaryCombinsList.Count == 0))
                        {
                            unnecessaryCombinsList = formedMeltevanElems;
                        }
                    }

                    // This returns on an exact match even if resultIndex was -1;
                    // BinarySearchNearPrecision never reports true with -1, so the list was
                    // updated first.
                    if (exactElemsCountOrNeed)
                    {
                        if (trafficAttribute != null)
                        {
                            unnecessaryCombinsList.Add(new MeltevanElem(trafficAttribute.Order, trafficAttribute.ProcessOrder,
                                trafficAttribute.Id, trafficAttribute.IsTraffic, trafficAttribute.SelType, null));
                        }

                        SendMeltevanProcEvent(blockTime, toFillDurations, GetAmount(unnecessaryCombinsList));
                        return unnecessaryCombinsList;
                    }
                }
            }

            // Выбор наилучшей комбинации из списка обязательных и из списка необязательных.
            if (unnecessaryCombinsList.Count > 0)
            {
                if (Math.Abs(toFillDurations - GetAmount(unnecessaryCombinsList)) < Math.Abs(toFillDurations - GetAmount(filterMeltevanElements)))
                {
                    blockFilterData = unnecessaryCombinsList;
                }
                else
                {
                    blockFilterData = filterMeltevanElements;
                }
            }
            else
            {
                blockFilterData = filterMeltevanElements;
            }

            // Поиск комбинаций из необязательных элементов, привязанных к одному.
            var meltevanElemts = GetAdditionElems(unnecessaryElements);
            if (meltevanElemts != null && meltevanElemts.Count > 0)
            {
                unnecessaryElements.AddRange(meltevanElemts);
                unnecessaryElements.Sort();

                var unnecessaryCombinesIndexes1 = new List<int>();
                for (var i = 0; i < unnecessaryElements.Count; i++)
                {
                    unnecessaryCombinesIndexes1.Add(i);
                }

                var unnecessaryCombinList1 = new List<List<int>>();
                // Each copy counts as its own index here, so n attributes plus k copies give
                // 2^(n+k) - 1 subsets.
                CombineList(unnecessaryCombinesIndexes1, ref unnecessaryCombinList1);
                var unnecessaryCombinsList1 = new List<MeltevanElem>();
                foreach (var item in unnecessaryCombinList1)
                {
                    var curAttrsList = new List<AttributeValue>();
                    foreach (var index in item)
                    {
                        curAttrsList.Add(unnecessaryElements[index]);
                    }

                    var list = GetMeltevanElemsFromAttrsList(curAttrsList);

                    var meltevanVarsList1 = new List<MeltevanVariant>();
                    CalcAnySum(handleType, list, ref meltevanVarsList1, 0, new MeltevanVariant(), toFillDurations);
                    meltevanVarsList1.Sort();
                    foreach (var item2 in meltevanVarsList)
                    {
                        exactElemsCountOrNeed = BinarySearchNearPrecision(meltevanVarsList1, Math.Round(toFillDurations - item2.ElemsSumm),
                            ref resultIndex);
                        if (resultIndex != -1)
                        {
                            var formedMeltevanElems = GetFormedElems(list, meltevanVarsList1[resultIndex]);
                            formedMeltevanElems.AddRange(GetFormedElems(necessaryList, item2));
                            var currentElemDiff = Math.Abs(toFillDurations - GetAmount(formedMeltevanElems));
                            var outputElemDiff = Math.Abs(toFillDurations - GetAmount(unnecessaryCombinsList1));
                            if (currentElemDiff < outputElemDiff)
                            {
                                unnecessaryCombinsList1 = formedMeltevanElems;
                            }
                            else if (currentElemDiff == outputElemDiff)
                            {
                                if (unnecessaryCombinsList1.Count > formedMeltevanElems.Count)
                                {
                                    unnecessaryCombinsList1 = formedMeltevanElems;
                                }
                            }
                            else if (AlgSettings.ProcessFilledBlocks && (unnecessaryCombinsList1.Count == 0))
                            {
                                unnecessaryCombinsList1 = formedMeltevanElems;
                            }
                        }

                        if (exactElemsCountOrNeed)
                        {
                            if (trafficAttribute != null)
                            {
                                unnecessaryCombinsList1.Add(new MeltevanElem(trafficAttribute.Order, trafficAttribute.ProcessOrder,
                                    trafficAttribute.Id, trafficAttribute.IsTraffic, trafficAttribute.SelType, null));
                            }

                            SendMeltevanProcEvent(blockTime, toFillDurations, GetAmount(unnecessaryCombinsList1));
                            return unnecessaryCombinsList1;
                        }
                    }
                }

                // The result from the extra copies replaces the earlier best only when it is
                // strictly closer to the target.
                if (Math.Abs(toFillDurations - GetAmount(unnecessaryCombinsList1)) < Math.Abs(toFillDurations - GetAmount(blockFilterData)))
                {
                    blockFilterData = unnecessaryCombinsList1;
                }
            }

            if (trafficAttribute != null)
            {
                blockFilterData.Add(new MeltevanElem(trafficAttribute.Order, trafficAttribute.ProcessOrder,
                    trafficAttribute.Id, trafficAttribute.IsTraffic, trafficAttribute.SelType, null));
            }

            // Both GetAmount and SendMeltevanProcEvent run only when a listener exists, because
            // SendMeltevanProcEvent calls OnEvent without a null check.
            if (OnEvent != null)
            {
                SendMeltevanProcEvent(blockTime, toFillDurations, GetAmount(blockFilterData));
            }

            return blockFilterData;
        }

        /// <summary>
        /// Returns true when no BlockInfoManager is set, leaving the spots unchanged. It returns
        /// false only when the user chooses to skip the block. Spots that conflict with the rules
        /// are removed in place from the attributes passed in.
        /// </summary>
        bool UpdateAttributeValuesByRules(TimeSpan block_time, List<AttributeValue> meltevan_elements)
        {
            if (BlockInfoManager == null)
            {
                return true;
            }

            foreach (var attr_val in meltevan_elements)
            {
                if (attr_val.IsTraffic)
                {
                    continue;
                }

                var conflict_items = new List<RuleConflictData>();
                // FindAll collects the spots that conflict with the rules; each conflict is also
                // recorded for the warning.
                var spot_elems = attr_val.Spots.FindAll(elem  =>
                {
                    var conflict = new RuleConflictData();
                    if (BlockInfoManager.CheckElemAttribute(attr_val, elem, BlockFileName, conflict) == true)
                    {
                        return false;
                    }

                    conflict.LocalConflictSpot = elem;
                    conflict_items.Add(conflict);
                    return true;
                });

                // Отображаем предупреждение, если все возможные элементы рекламной постоянки попали
                //     под нарушение правил.
                if ((!IsAutomatic) && AlgSettings.ShowAttributeSeparationWarning
                    && (spot_elems.Count == attr_val.Spots.Count))
                {
                    var wd = new UIWarningData();
                    wd.BlockTime = block_time.ToString();
                    wd.Conflicts = conflict_items;
                    wd.MeltevanType = attr_val.Name; 

                    if (OnSeparationWarning != null)
                    {
                        OnSeparationWarning(wd);
                    }

                    wd.WaitForResults();
                    if (wd.WarningResult == UIWarningResults.SkipElement)
                    {
                        // Удаляем все элементы рекламной постоянки для того, чтобы она была пропущена.
                        attr_val.Spots.Clear();
                    }
                    else if (wd.WarningResult == UIWarningResults.AddSelectedElement)
                    {
                        // Удаляем все кроме выбранного спота.
                        attr_val.Spots.RemoveAll(x => x.SpotId != wd.UserSelectedSpot.SpotId);
                    }
                    else if (wd.WarningResult == UIWarningResults.SkipBlock)
                    {
                        // Возвращаем false, после чего алгоритм прекращает обработку блока.
                        return false;
                    }
                    
                    // After a warning the bulk removal below is skipped, so if the answer is not
                    // handled, conflicting spots stay.
                    continue;
                }

                attr_val.Spots.RemoveAll(x => spot_elems.Contains(x));
            }
            
            return true;
        }

        List<MeltevanElem> GetFormedElems(List<List<MeltevanElem>> elemsList, MeltevanVariant indexes)
        {
            var newMeltevanElems = new List<MeltevanElem>();

            foreach (var item in indexes.ElemsIndexes)
            {
                newMeltevanElems.Add(elemsList[item.Key][item.Value]);
            }

            return newMeltevanElems;
        }

        /// <summary>
        /// Requires elems sorted ascending by ElemsSumm. It returns true when the found sum is
        /// within Precision of the target, after rounding the difference. When the target lies
        /// outside the range by more than Precision, the nearest end is reported and the result is
        /// false.
        /// </summary>
        Boolean BinarySearchNearPrecision(List<MeltevanVariant> elems, double needToFillDurations, ref Int32 outputIndex)
        {
            int startPos = 0;
            int endPos = elems.Count - 1;
            int lPos = 0;
            if (elems.Count == 0)
            {
                outputIndex = -1;
                return false;
            }

            if ((elems[0].ElemsSumm - AlgSettings.Precision) > needToFillDurations)
            {
                outputIndex = 0;
                return false;
            }
            else if ((elems[elems.Count - 1].ElemsSumm + AlgSettings.Precision) < needToFillDurations)
            {
                outputIndex = elems.Count - 1;
                return false;
            }

            // This is a lower-bound search and finds the first sum >= target. The closer sum just
            // below it is not compared.
            while (startPos < endPos)
            {
                lPos = startPos + ((endPos - startPos) / 2);
                if (needToFillDurations <= elems[lPos].ElemsSumm)
                    endPos = lPos;
                else
                    startPos = lPos + 1;
            }

            outputIndex = endPos;
            if (Math.Round((Math.Abs(needToFillDurations - elems[endPos].ElemsSumm))) <= AlgSettings.Precision)
            {
                return true;
            }

            return false;
        }

        Boolean IndexesExists(List<Int32> sourceIndexes, ref List<List<Int32>> combinesLists)
        {
            var exists = false;
            foreach (var list in combinesLists)
            {
                if (list.Count == sourceIndexes.Count)
                {
                    exists = true;
                    for (int i = 0; i < list.Count; i++)
                        exists = exists && (list[i] == sourceIndexes[i]);

                    if (exists) break;
                }
            }

            return exists;
        }

        /// <summary>
        /// Recursively removes one index at a time. Sorting and the duplicate check keep each
        /// subset only once, and the lists are compared position by position. The cost is high
        /// because the same subsets are reached again by many paths before the check rejects them.
        /// </summary>
        void CombineList(List<int> sourceIndexes, ref List<List<int>> combinesLists)
        {
            if (sourceIndexes.Count == 0)
            {
                return;
            }

            sourceIndexes.Sort();
            if (!IndexesExists(sourceIndexes, ref combinesLists)) combinesLists.Add(sourceIndexes);

            var deletedIndex = sourceIndexes.Count - 1;
            for (int i = 0; i < sourceIndexes.Count; i++)
            {
                var newIndexesList = new List<int>();
                for (int j = 0; j < sourceIndexes.Count; j++)
                {
                    if (j != deletedIndex)
                    {
                        newIndexesList.Add(sourceIndexes[j]);
                    }
                }

                CombineList(newIndexesList, ref combinesLists);
                if (deletedIndex > 0)
                {
                    deletedIndex--;
                }
            }
        }

        /// <summary>
        /// Depth-first enumeration: for each list, either take one item or skip the list. Every
        /// path reaches the base case, so m lists of sizes s1..sm give (s1+1)*...*(sm+1) variants.
        /// </summary>
        bool CalcAnySumFull(List<List<MeltevanElem>> source, ref List<MeltevanVariant> destination,
            int stringIndex, MeltevanVariant var, double durationNeedToFill)
        {
            if (stringIndex >= source.Count)
            {
                destination.Add(var);
                return true;
            }

            var maxDiffFromFilling = 50000.0;
            var maxCountOfDestinationElements = 500000;

            // Past 500000 variants, the list is sorted and one half is trimmed around the middle,
            // keeping 50000 entries on the side away from the target. If both halves have been
            // trimmed over time, the shared usedRangeFlag is reset and enumeration stops with
            // false. Because the flag is a field, this state carries over between calls on the
            // same instance.
            if (destination.Count > maxCountOfDestinationElements)
            {
                destination.Sort();
                var midPoint = destination.Count / 2;
                if (destination[midPoint].ElemsSumm >= durationNeedToFill)
                {
                    destination.RemoveRange((midPoint + (int)maxDiffFromFilling), destination.Count - midPoint - (int)maxDiffFromFilling);

                    if (usedRangeFirst != (usedRangeFlag & usedRangeFirst))
                    {
                        usedRangeFlag |= usedRangeFirst;
                    }
                }
                else
                {
                    destination.RemoveRange(0, midPoint - (int)maxDiffFromFilling);

                    if (usedRangeSecond != (usedRangeFlag & usedRangeSecond))
                    {
                        usedRangeFlag |= usedRangeSecond;
                    }
                }

                if (usedRangeFirst == (usedRangeFlag & usedRangeFirst)
                    && usedRangeSecond == (usedRangeFlag & usedRangeSecond))
                {
                    usedRangeFlag = 0;
                    return false;
                }
            }

            var curElemsList = source[stringIndex];
            for (var i = 0; i < curElemsList.Count; i++)
            {
                var elem = curElemsList[i];
                var var2 = (MeltevanVariant)var.Clone();
                var2.ElemsSumm += elem.Elem.RuntimeDuration;
                var2.ElemsIndexes.Add(new KeyValuePair<Int32, Int32>(stringIndex, i));

                if (!CalcAnySumFull(source, ref destination, stringIndex + 1, var2, durationNeedToFill))
                {
                    return false;
                }
            }

            return CalcAnySumFull(source, ref destination, stringIndex + 1, (MeltevanVariant)var.Clone(), durationNeedToFill);
        }

        bool CalcAnySumBinary(List<List<MeltevanElem>> source, ref List<MeltevanVariant> destination,
            int stringIndex, MeltevanVariant var, double durationNeedToFill)
        {
            if (stringIndex >= source.Count)
            {
                destination.Add(var);
                return true;
            }

            var maxDiffFromFilling = 50000.0;
            var maxCountOfDestinationElements = 500000;
            
            if (destination.Count > maxCountOfDestinationElements)
            {
                destination.Sort();
                var midPoint = destination.Count / 2;
                if (destination[midPoint].ElemsSumm >= durationNeedToFill)
                {
                    destination.RemoveRange((midPoint + (int)maxDiffFromFilling), destination.Count - midPoint - (int)maxDiffFromFilling);

                    if (usedRangeFirst != (usedRangeFlag & usedRangeFirst))
                    {
                        usedRangeFlag |= usedRangeFirst;
                    }
                }
                else
                {
                    destination.RemoveRange(0, midPoint - (int)maxDiffFromFilling);

                    if (usedRangeSecond != (usedRangeFlag & usedRangeSecond))
                    {
                        usedRangeFlag |= usedRangeSecond;
                    }
                }
                
                if (usedRangeFirst == (usedRangeFlag & usedRangeFirst)
                    && usedRangeSecond == (usedRangeFlag & usedRangeSecond))
                {
                    usedRangeFlag = 0;
                    return false;
                }
            }

            var curElemsList = source[stringIndex];
            // Sorts the shared list in place, so index positions stored in variants refer to this
            // ascending order. GetFormedElems must use the same list afterwards.
            curElemsList.Sort(delegate (MeltevanElem itemLeft, MeltevanElem itemRight)
            {
                if ((itemLeft == null) || (itemRight == null))
                {
                    return 0;
                }

                return itemLeft.Elem.RuntimeDuration.CompareTo(itemRight.Elem.RuntimeDuration);
            });

            int start = 0;
            int end = curElemsList.Count;
            int mid = 0;
            if (end == 0)
            {
                return true;
            }

            // Only the items that a binary search for the target visits are explored, about
            // log2(count) per list, instead of every item.
            while (start < end)
            {
                mid = start + ((end - start) / 2);
                var elem = curElemsList[mid];
                var var2 = (MeltevanVariant)var.Clone();
                var2.ElemsSumm += elem.Elem.RuntimeDuration;
                if (durationNeedToFill <= var2.ElemsSumm)
                    end = mid;
                else
                    start = mid + 1;
                var2.ElemsIndexes.Add(new KeyValuePair<Int32, Int32>(stringIndex, mid));

                if (!CalcAnySumBinary(source, ref destination, stringIndex + 1, var2, durationNeedToFill))
                {
                    return false;
                }
            }

            return CalcAnySumBinary(source, ref destination, stringIndex + 1, (MeltevanVariant)var.Clone(), durationNeedToFill);
        }

        bool CalcAnySumAdvanced(List<List<MeltevanElem>> source, ref List<MeltevanVariant> destination,
            int stringIndex, MeltevanVariant var, double durationNeedToFill)
        {
            // Always produces no variants, so AdvancedHandle leaves the variant list empty.
            return false;
        }

        bool CalcAnySum(HandleType handleType, List<List<MeltevanElem>> source, ref List<MeltevanVariant> destination,
                                int stringIndex, MeltevanVariant var, double durationNeedToFill)
        {
            switch (handleType)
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
        /// For each attribute with MaxCount &gt; 1, returns MaxCount - 1 clones, so each one can be
        /// used up to MaxCount times. MaxCount 3 yields 2 clones. The result is never null, because
        /// FindAll always returns a list.
        /// </summary>
        List<AttributeValue> GetAdditionElems(List<AttributeValue> meltevanElems)
        {
            var filterElems = meltevanElems.FindAll(attrValue => attrValue.MaxCount > 1);
            if (filterElems == null)
            {
                return null;
            }

            var resultList = new List<AttributeValue>();
            foreach (var elem in filterElems)
            {
                for (int j = 0; j != elem.MaxCount - 1; j++)
                {
                    resultList.Add((AttributeValue)elem.Clone());
                }
            }

            return resultList;
        }

        public void SendEvent(string evt)
        {
            if (OnEvent == null)
            {
                return;
            }

            OnEvent(evt);
        }

        public event MeltevanEventHandler OnEvent;
        public event MeltevanSeparationWarning OnSeparationWarning;
    }
}
