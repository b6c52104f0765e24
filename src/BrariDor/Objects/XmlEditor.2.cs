using com.prinono.net;
using MidaZa.Objects;
using Digispot;
using Digispot.AirSchedule;
using Digispot.Sys;
using NetHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;

namespace BrariDor.Objects
{
    public class XmlEditor
    {
        #region Event Definition
        public event ReceiveBlocksCount OnReceiveBlocksCount;

        public event ReceiveCurrentBlockIndex OnReceiveCurrentBlockIndex;
        #endregion

        IAbort editAbort;
        XmlEditorContent editorContent;

        ProcResult procResult;

        public XmlEditor(XmlEditorContent editorCont, IAbort abort)
        {
            editorContent = editorCont;
            editAbort = abort;
            procResult = new ProcResult();
        }

        public XmlEditorContent Content { get { return editorContent; } }

        public ProcResult ProcResult { get { return procResult; } }

        bool isDisposed = false;

        public void SendEvent(string evt)
        {
            editorContent.Algorithm.SendEvent(evt);
        }

        public bool ChangeXml()
        {
            var algo_settings = editorContent.AlgorithmSettings;

            BlockInfoManager blockInfo = new BlockInfoManager();
            editorContent.Algorithm.BlockInfoManager = blockInfo;

            RefElemsSelector refElements = null;

            XmlDocument xmlDoc = new XmlDocument();
            // The schedule is opened exclusively and must be disposed in the finally block; a null
            // result means it could not be opened, and the method returns false without touching
            // anything.
            ISchedule currentSchedule = editorContent.ScheduleFolder.OpenScheduleExclusive(editorContent.Date);
            if (currentSchedule == null)
            {
                DebugLog.DoDbgLog("BRARIDOR", "MSG", string.Format(MidaZa.Properties.Resources.CantLoadSchedule_Str, editorContent.ScheduleFolder.Name), EVT_LOG_TYPE.ET_LOG_ERROR);
                return false;
            }

            ISchedule support_schedule = null;
            if (editorContent.SupportScheduleFolder != null)
                support_schedule = editorContent.SupportScheduleFolder.OpenScheduleExclusive(editorContent.Date);

            try
            {
                xmlDoc.LoadXml(currentSchedule.GetAsXML());
                blockInfo.Load(xmlDoc, editorContent.Algorithm.Elements, algo_settings.UseSupportSchedule ? support_schedule : null);
                if (algo_settings.UseSupportScheduleForElements)
                {
                    refElements = new RefElemsSelector();
                    // This runs when UseSupportScheduleForElements is set even if support_schedule
                    // is null, so refElements may be loaded from nothing.
                    refElements.Load(support_schedule);
                }

                // Each "root" element is one schedule block; an empty list is treated as a load
                // failure and nothing is saved.
                XmlNodeList linkedBlocksList = xmlDoc.GetElementsByTagName("root");
                if (linkedBlocksList.Count == 0)
                {
                    DebugLog.DoDbgLog("BRARIDOR", "MSG", "Schedule can`t be loaded", EVT_LOG_TYPE.ET_LOG_ERROR);
                    return false;
                }

                if (OnReceiveBlocksCount != null)
                    OnReceiveBlocksCount((int)linkedBlocksList.Count);

                for (int blockIndex = 0; blockIndex != linkedBlocksList.Count; blockIndex++)
                {
                    // Abort is checked once per block, so a running block always finishes.
                    // Returning here skips SetByXML, leaving the schedule unchanged.
                    if (editAbort != null && editAbort.Abort)
                        return false;

                    if (OnReceiveCurrentBlockIndex != null)
                        OnReceiveCurrentBlockIndex(blockIndex);

                    #region One Block processing
                    XmlNode rootNode = linkedBlocksList[blockIndex];
                    if (rootNode != null)
                    {
                        string blockFileName = string.Empty;
                        XmlNode blockFileNameNode = rootNode.SelectSingleNode("FileName");
                        if (blockFileNameNode != null)
                            blockFileName = blockFileNameNode.InnerText.ToLower();

                        XmlNode blockTypeNode = rootNode.SelectSingleNode("Type");
                        if (blockTypeNode == null)
                        {
                            // Blocks that cannot be processed are tagged with WasNotModified = 1
                            // rather than skipped silently.
                            rootNode.AppendChild(CreateNode(xmlDoc, "WasNotModified", "1", "i4"));
                            continue;
                        }
                        BlockMediaType blockType = (BlockMediaType)Convert.ToInt32(blockTypeNode.InnerText);
                        procResult.AddBlock(blockType);
                        XmlNode blockTimeNode = rootNode.SelectSingleNode("Time");
                        if (blockTimeNode == null)
                        {
                            rootNode.AppendChild(CreateNode(xmlDoc, "WasNotModified", "1", "i4"));
                            continue;
                        }
                        // Time is read in milliseconds as an int, so for example 3600000 becomes
                        // 01:00:00; only blocks within BegProcSpan..EndProcSpan inclusive are
                        // edited.
                        TimeSpan blockTimeSpan = TimeSpan.FromMilliseconds((double)Convert.ToInt32(blockTimeNode.InnerText));
                        if ((blockTimeSpan < editorContent.BegProcSpan) || (blockTimeSpan > editorContent.EndProcSpan))
                        {
                            rootNode.AppendChild(CreateNode(xmlDoc, "WasNotModified", "1", "i4"));
                            continue;
                        }
                        XmlNode blockSizeNode = rootNode.SelectSingleNode("Size"); // Размер блока
                        if (blockSizeNode == null)
                        {
                            rootNode.AppendChild(CreateNode(xmlDoc, "WasNotModified", "1", "i4"));
                            continue;
                        }

                        bool has_removed_elems = false;
                        XmlNodeList existingElems = rootNode.SelectNodes("ELEM");
                        int existing_elems_count = existingElems.Count;

                        // Decoration elements from an earlier run are stripped first, so
                        // reprocessing the same day does not stack fillers; the element list is
                        // then reread because the old node list still holds the removed nodes.
                        XmlHelper.RemoveAllMeltevanElems(rootNode, existingElems);
                        existingElems = rootNode.SelectNodes("ELEM");
                        // Records whether anything was stripped, so a block that lost old
                        // decoration is still written back even if nothing new is chosen.
                        has_removed_elems = existing_elems_count != existingElems.Count;

                        // Size is in milliseconds and is cut to whole seconds by integer division,
                        // for example 90500 becomes 90.
                        int blockSize = Convert.ToInt32(blockSizeNode.InnerText) / 1000;
                        double spotsRuntime = GetSpotsRuntimeDuration(existingElems);
                        TrafficCheck trafficCheck = TrafficCheck.NonTraffic;

                        // Free space is the block length minus the runtime of the spots already in
                        // it, rounded to whole seconds; for example 90 - 42.37 gives 48.
                        double availableSapceToFill = Math.Round(blockSize - spotsRuntime, 0);
                        if (editorContent.BlockDictionary != null)
                        {
                            // When a block dictionary is set, its fill time replaces the computed
                            // space, and a block missing from the dictionary is reported and left
                            // without the WasNotModified tag.
                            var blockDictInfo = editorContent.BlockDictionary.GetBlock(blockTimeSpan, editorContent.ScheduleFolder.Name, blockType);
                            if (blockDictInfo == null)
                            {
                                editorContent.Algorithm.SendEvent(string.Format(MidaZa.Properties.Resources.BlockNotFoundInDictionaty_Str, blockTimeSpan.ToString()));
                                continue;
                            }
                            if (editorContent.BlockDictionary.HasTraffic(blockTimeSpan, blockType))
                                trafficCheck = trafficCheck | TrafficCheck.TrafficInGroup;

                            availableSapceToFill = blockDictInfo.BlockTimeToFill.TotalSeconds;
                        }

                        XmlNodeList valuesList = rootNode.SelectNodes("ValStorage");
                        // The decoration type is chosen from the block's ValStorage attributes,
                        // falling back to the type that has no user attribute.
                        BlockMeltevanType blockSelectedMeltevanType = XmlHelper.GetBlockMeltevanType(editorContent.Algorithm.Elements, blockType, valuesList, availableSapceToFill);
                        if (blockSelectedMeltevanType == null)
                        {
                            rootNode.AppendChild(CreateNode(xmlDoc, "WasNotModified", "1", "i4"));
                            continue;
                        }

                        if (ContainsTraffic(existingElems, blockSelectedMeltevanType.CommercialMediaType))
                            trafficCheck = trafficCheck | TrafficCheck.TrafficInBlock;

                        //Spots in block exists, but has no traffic. So we`ll think we`ve got traffic as meltevan elements
                        if (!trafficCheck.HasFlag(TrafficCheck.TrafficInBlock) && spotsRuntime > 0)
                            trafficCheck = trafficCheck | TrafficCheck.ProcessAsTraffic;

                        BlockMeltevanType settingsMeltevanType = blockSelectedMeltevanType;
                        List<MeltevanElem> meltevanElemsList = new List<MeltevanElem>();

                        bool doAdditionalProcessWithoutUsingRefs = true;
                        // Reference items are tried only when the support schedule has entries for
                        // this block time; otherwise the normal fill below runs.
                        if (algo_settings.UseSupportScheduleForElements && refElements.PrepareRefElems(blockTimeSpan))
                        {
                            var ref_meltevan_type = (BlockMeltevanType)blockSelectedMeltevanType.Clone();
                            if (refElements.UpdateMeltevanTypeWithOnlyReferenceItems(ref_meltevan_type))
                            {
                                doAdditionalProcessWithoutUsingRefs = false;

                                var ref_elems_list = editorContent.Algorithm.GetFillingBlockElements(blockFileName, blockTimeSpan, availableSapceToFill, trafficCheck, ref_meltevan_type);
                                // Runtimes are rounded to whole seconds with banker's rounding
                                // before summing, to match the whole-second free space; for
                                // example 2.5 rounds to 2 and 3.5 to 4.
                                var ref_elems_len = ref_elems_list.Sum(x => x.Elem != null ? Math.Round(x.Elem.RuntimeDuration, MidpointRounding.ToEven) : 0.0);
                                var ref_elem_len_delta = Math.Abs(availableSapceToFill - ref_elems_len);
                                // A reference-only fill within Precision seconds of the target is
                                // accepted directly; otherwise it is compared with a fill made of
                                // simple items only, and the smaller gap wins, with ties going to
                                // the full reference fill.
                                if (ref_elem_len_delta <= algo_settings.Precision)
                                {
                                    meltevanElemsList = ref_elems_list;
                                    settingsMeltevanType = ref_meltevan_type;
                                }
                                else
                                {
                                    var ref_only_simple_meltevan_type = (BlockMeltevanType)blockSelectedMeltevanType.Clone();
                                    if (refElements.UpdateMeltevanTypeWithOnlySimpleItems(ref_only_simple_meltevan_type))
                                    {
                                        var ref_only_simple_elems_list = editorContent.Algorithm.GetFillingBlockElements(blockFileName, blockTimeSpan, availableSapceToFill, trafficCheck, ref_only_simple_meltevan_type);
                                        var only_simple_elems_len = ref_only_simple_elems_list.Sum(x => x.Elem != null ? Math.Round(x.Elem.RuntimeDuration, MidpointRounding.ToEven) : 0.0);
                                        var only_simple_elems_len_delta = Math.Abs(availableSapceToFill - only_simple_elems_len);
                                        if (ref_elem_len_delta <= only_simple_elems_len_delta)
                                        {
                                            meltevanElemsList = ref_elems_list;
                                            settingsMeltevanType = ref_meltevan_type;
                                        }
                                        else
                                        {
                                            meltevanElemsList = ref_only_simple_elems_list;
                                            settingsMeltevanType = ref_only_simple_meltevan_type;
                                        }
                                    }
                                    else
                                    {
                                        meltevanElemsList = ref_elems_list;
                                        settingsMeltevanType = ref_meltevan_type;
                                    }
                                }
                            }
                        }

                        if (doAdditionalProcessWithoutUsingRefs)
                            meltevanElemsList = editorContent.Algorithm.GetFillingBlockElements(blockFileName, blockTimeSpan, availableSapceToFill, trafficCheck, blockSelectedMeltevanType);

                        // Specific spots are resolved from the settings type's attributes, which
                        // may be the reference-limited clone, while schedule order updates are
                        // written back to the unmodified selected type.
                        UpdateWithSelectedType(blockInfo, blockFileName, editorContent.Date, blockTimeSpan, meltevanElemsList, blockSelectedMeltevanType, settingsMeltevanType.Attributes);
                        // Sorting must happen after UpdateWithSelectedType has replaced elements
                        // and before insertion, because insertion order depends on list order.
                        meltevanElemsList.Sort();

                        if (editorContent.AlgorithmSettings.EnableTimeStretch)
                            DoElemsStretch(meltevanElemsList.Where(x => !x.IsTraffic).ToList(), blockSelectedMeltevanType.Attributes, blockTimeSpan, availableSapceToFill);

                        // A block that already holds spots with no traffic is handled like a
                        // traffic block when elements are placed.
                        if (trafficCheck.HasFlag(TrafficCheck.ProcessAsTraffic) && !trafficCheck.HasFlag(TrafficCheck.TrafficInBlock))
                            trafficCheck = trafficCheck | TrafficCheck.TrafficInBlock;

                        // An empty fill leaves the block unchanged unless old decoration was
                        // stripped, in which case the cleaned block must still be saved.
                        if (meltevanElemsList.Count == 0 && !has_removed_elems)
                        {
                            rootNode.AppendChild(CreateNode(xmlDoc, "WasNotModified", "1", "i4"));
                            continue;
                        }

                        bool addToEnd = false;
                        foreach (MeltevanElem meltevanSpotElem in meltevanElemsList)
                        {
                            // A traffic entry or an entry without an element marks where existing
                            // spots sit: items sorted before it go to the start of the block, and
                            // items after it are appended.
                            if (meltevanSpotElem.IsTraffic || meltevanSpotElem.Elem == null)
                            {
                                addToEnd = true;
                                continue;
                            }
                            XmlNode meltevanElemXml = GetMeltevanElemAsXml(xmlDoc, rootNode, meltevanSpotElem.Elem);

                            if (trafficCheck.HasFlag(TrafficCheck.TrafficInBlock) || trafficCheck.HasFlag(TrafficCheck.TrafficInGroup) || existingElems.Count > 0)
                            {
                                if (!addToEnd) // Add meltevan at the beginning
                                    rootNode.InsertBefore(meltevanElemXml, existingElems[0]);
                                else //Add meltevan at the end
                                    rootNode.AppendChild(meltevanElemXml);
                            }
                            else
                                rootNode.AppendChild(meltevanElemXml);
                            // Play counts are updated per inserted item so that later picks, which
                            // sort by played count, rotate items.
                            meltevanSpotElem.Elem.UpdatePlayedCount(editorContent.DbAccessor);
                        }
                        // Block info is reloaded after insertion so the rotation checks for later
                        // blocks see what this block now contains.
                        blockInfo.Reload(xmlDoc, rootNode);

                        if (String.IsNullOrEmpty(blockSelectedMeltevanType.UserBlockAttrib))
                            procResult.AddProcBlock(blockType);
                        else
                            procResult.AddProcBlockWithAttr(blockType, blockSelectedMeltevanType.UserBlockAttrib);

                    }
                    #endregion One Block processing
                }
                // The schedule is written back once, after all blocks are done; an exception in
                // any block skips the write, yet the method still returns true.
                if (!String.IsNullOrEmpty(xmlDoc.InnerXml))
                    currentSchedule.SetByXML(xmlDoc.InnerXml);
                else
                    DebugLog.DoDbgLog("BRARIDOR", "MSG", string.Format(MidaZa.Properties.Resources.ScheduleNotProcessed_Str, editorContent.ScheduleFolder.Name), EVT_LOG_TYPE.ET_LOG_ERROR);
            }
            catch (Exception e)
            {
                DebugLog.DoDbgLog("BRARIDOR", "ERROR", e.Message, EVT_LOG_TYPE.ET_LOG_ERROR);
            }
            finally
            {
                currentSchedule.Dispose();
                support_schedule?.Dispose();
            }

            return true;
        }

        public void Dispose()
        {
            if (isDisposed)
                return;
            isDisposed = true;
        }

        private double GetSpotsRuntimeDuration(XmlNodeList elemsList)
        {
            // Runtime in seconds is computed from sample counts: real size minus roll-in,
            // roll-out, StartThis and StartNext, divided by Freq. For example (441000 - 44100) /
            // 44100 gives 9.00.
            double spotElemsRuntime = 0;
            for (int i = 0; i != elemsList.Count; i++)
            {
                XmlNode elemNode = elemsList[i];
                if (elemNode != null)
                {
                    XmlNode freqNode = elemNode.SelectSingleNode("Freq");
                    XmlNode realSizeNode = elemNode.SelectSingleNode("SmplRealSize");
                    XmlNode rollInNode = elemNode.SelectSingleNode(@"FONO_INFO/RollIn");
                    XmlNode rollOutNode = elemNode.SelectSingleNode(@"FONO_INFO/RollOut");
                    XmlNode startThisNode = elemNode.SelectSingleNode(@"FONO_INFO/StartThis");
                    XmlNode startNextNode = elemNode.SelectSingleNode(@"FONO_INFO/StartNext");

                    if (freqNode != null && realSizeNode != null)
                    {
                        double spotSize = Convert.ToDouble(realSizeNode.InnerText);
                        if (rollInNode != null) spotSize -= Convert.ToDouble(rollInNode.InnerText);
                        if (rollOutNode != null) spotSize -= Convert.ToDouble(rollOutNode.InnerText);
                        if (startThisNode != null) spotSize -= Convert.ToDouble(startThisNode.InnerText);
                        if (startNextNode != null) spotSize -= Convert.ToDouble(startNextNode.InnerText);

                        spotSize /= Convert.ToDouble(freqNode.InnerText);
                        spotElemsRuntime += Math.Round(spotSize, 2, MidpointRounding.AwayFromZero);
                    }
                    // The Size fallback in milliseconds applies only while the running total is
                    // still zero, not for each element that lacks sample data.
                    if (spotElemsRuntime == 0)
                    {
                        XmlNode sizeNode = elemNode.SelectSingleNode(@"Size");
                        if (sizeNode != null)
                            spotElemsRuntime += Convert.ToDouble(sizeNode.InnerText) / 1000;
                    }
                }
            }

            return spotElemsRuntime;
        }

        private bool ContainsTraffic(XmlNodeList elemsList, AttributeType commercialElementType)
        {
            for (int i = 0; i != elemsList.Count; i++)
            {
                XmlNode elemNode = elemsList[i];
                if (elemNode != null)
                {
                    XmlNode fonoTypeNode = elemNode.SelectSingleNode(@"FONO_INFO/Type");
                    // An existing element counts as traffic when its FONO_INFO/Type equals the
                    // commercial media type of the chosen decoration type.
                    if (fonoTypeNode != null && Convert.ToInt32(fonoTypeNode.InnerText) == (int)commercialElementType)
                        return true;
                }
            }

            return false;
        }

        private XmlNode GetMeltevanElemAsXml(XmlDocument xmlDoc, XmlNode parentNode, SpotElem spotElem)
        {
            XmlDocument toMeltevanElemXml = new XmlDocument();
            toMeltevanElemXml.LoadXml(spotElem.ToXmlStr());

            //Create separate ELEM node for Meltevan Element
            XmlNode newElemNode = CreateNode(xmlDoc, "ELEM", null, "");
            //Fill data into ELEM node for Meltevan Element

            XmlNode curIdNode = parentNode.SelectSingleNode("CurId");

            XmlNode spotIdNode = toMeltevanElemXml.SelectSingleNode("MediaElem/ID");
            // Each new element takes the block's CurId as its ID, and CurId is then incremented so
            // that IDs stay unique within the block.
            spotIdNode.InnerText = curIdNode.InnerText.ToString();

            curIdNode.InnerText = (Convert.ToInt32(curIdNode.InnerText) + 1).ToString();

            XmlNode spotStringInfo = toMeltevanElemXml.SelectSingleNode("MediaElem/FONO_INFO/FONO_STRING_INFO");
            if (spotStringInfo != null)
                spotStringInfo.AppendChild(CreateNode(toMeltevanElemXml, "Comment", XmlHelper.MeltevanElemIdentifier, "string"));

            // Nodes come from a separate document and must be imported into xmlDoc before they can
            // be appended.
            foreach (var meltevanElemChildNode in xmlDoc.ImportNode((XmlNode)toMeltevanElemXml.DocumentElement, true).ChildNodes)
            {
                XmlNode xmlNode = ((XmlNode)meltevanElemChildNode).Clone();
                newElemNode.AppendChild(xmlNode);
            }
            return newElemNode;
        }

        private XmlNode CreateNode(XmlDocument xmlDoc, string name, string value, string xdr)
        {
            XmlNode tmpNode = xmlDoc.CreateNode(XmlNodeType.Element, name, "");
            if (value != null)
            {
                XmlNode xdrNode;
                // The value type is written as a dt:dt attribute in the Microsoft datatypes
                // namespace, for example dt:dt="i4".
                xdrNode = xmlDoc.CreateAttribute("dt", "dt", "urn:schemas-microsoft-com:datatypes");
                xdrNode.Value = xdr;
                tmpNode.Attributes.SetNamedItem(xdrNode);

                tmpNode.InnerText = value;
            }
            return tmpNode;
        }

        private XmlNode CreateAttribute(XmlDocument xmlDoc, string name, string value)
        {
            XmlAttribute newAttribute = xmlDoc.CreateAttribute(name);
            newAttribute.InnerText = value;
            return newAttribute;
        }

        void UpdateWithSelectedType(BlockInfoManager blockInfoManager, string blockFileName, DateTime scheduleDate, TimeSpan blockTime, List<MeltevanElem> spotElements, BlockMeltevanType srcMeltevanType, List<AttributeValue> meltevanElems)
        {
            List<AttributeValue> attrValsForUpdate = new List<AttributeValue>();
            if (editorContent.AlgorithmSettings.EnableMagDateLimitRule)
            {
                MagRule newMagRule = new MagRule();
                // The rotation rule changes the items it is given, so it works on a clone and
                // leaves the shared settings untouched.
                attrValsForUpdate = Algorithm.CloneAttrList(meltevanElems); // clone list, because CheckItemsWithRotationRules changes elems
                newMagRule.CheckItemsWithRotationRules(scheduleDate, blockTime, attrValsForUpdate);
            }
            else
                attrValsForUpdate = meltevanElems;

            foreach (var attrVal in attrValsForUpdate)
                foreach (var tmp_spot_elem in attrVal.Spots)
                {
                    var tmp_attr = tmp_spot_elem.SchOrderAttribute;
                    if (tmp_attr != null)
                        tmp_attr.OnUpdateScheduleOrder += (attr) =>
                        {
                            var attr_val = srcMeltevanType.Attributes.FirstOrDefault(x => x.Id == attr.AttrValId);
                            if (attr_val == null)
                                return;

                            var elem = attr_val.Spots.FirstOrDefault(x => x.SpotId == tmp_spot_elem.SpotId && x.SchOrderAttribute != null && x.SchOrderAttribute.AttrValId == attr.AttrValId);
                            if (elem == null)
                                return;

                            elem.SchOrderAttribute.SchOrder = attr.SchOrder;
                            attr_val.UpdateBlocksMaxValue();
                        };
                }

            foreach (var meltevanSpotElem in spotElements)
            {
                var currentElem = attrValsForUpdate.Find(meltevanElem => meltevanElem.Id == meltevanSpotElem.ElemTypeId);
                if (currentElem != null && meltevanSpotElem.Elem != null)
                {
                    var selected_elems = currentElem.Spots.FindAll(elem => blockInfoManager.CheckElemAttribute(currentElem, elem, blockFileName));
                    // Only candidates with exactly the same runtime as the planned element are
                    // kept, so a swap never changes block length; if none match, the planned
                    // element is used.
                    selected_elems.RemoveAll(elem => elem.RuntimeDuration != meltevanSpotElem.Elem.RuntimeDuration);

                    if (selected_elems.Count == 0)
                        selected_elems.Add(meltevanSpotElem.Elem);
                    selected_elems.Sort(new SortElemByPlayedCount());
                    if (meltevanSpotElem.SelectElemType == SelectType.Upper)
                    {
                        var selectedElem = selected_elems[0];
                        selectedElem.SchOrderAttribute.SchOrder = currentElem.GetMaxBlockValue(-1, selectedElem);
                        // Once the order value reaches 10000, the block maximums are reset so that
                        // counting starts over.
                        if (selectedElem.SchOrderAttribute.SchOrder >= 10000)
                            currentElem.ResetMaxBlockValue(-1, selected_elems);
                        meltevanSpotElem.UpdateElem(selectedElem);
                    }
                    // Если селекция рандомная - Получаем каждый раз новый элемент из списка
                    else if (meltevanSpotElem.SelectElemType == SelectType.Random)
                    {
                        // A new Random is created for each element; calls made within the same
                        // tick can get the same seed and pick the same index.
                        Random random = new Random();
                        int lastIndex = selected_elems.Count - 1;
                        if (lastIndex > 0)
                        {
                            int randomIndex = random.Next(0, lastIndex + 1);
                            var selectedElem = selected_elems[randomIndex];
                            selectedElem.SchOrderAttribute.SchOrder = currentElem.GetMaxBlockValue(-1, selectedElem);
                            if (selectedElem.SchOrderAttribute.SchOrder >= 10000)
                                currentElem.ResetMaxBlockValue(-1, selected_elems);
                            meltevanSpotElem.UpdateElem(selectedElem);
                        }
                        else if (lastIndex == 0)
                            meltevanSpotElem.UpdateElem(selected_elems[0]);
                    }
                }
            }
        }

        void DoElemsStretch(List<MeltevanElem> meltevan_elems, List<AttributeValue> attr_vals, TimeSpan block_time, double available_space_to_fill)
        {
            var current_meltevan_runtime = meltevan_elems.GetElementsRuntime();

            var delta_to_fill = available_space_to_fill - current_meltevan_runtime;
            // No stretching is done when the gap is already within Precision seconds.
            if (editorContent.AlgorithmSettings.Precision >= Math.Abs(delta_to_fill))
                return;

            editorContent.Algorithm.SendEvent(string.Format(MidaZa.Properties.Resources.DoTimeStretch_Str, block_time.ToString()));
            var min_stretch_runtime = editorContent.AlgorithmSettings.ElemMinRealtimeForStretch;

            // Items shorter than ElemMinRealtimeForStretch are never stretched.
            var tmp_elems = new List<MeltevanElem>(meltevan_elems.Where(x => x.Elem.RuntimeDuration >= min_stretch_runtime));
            var stretch_elems = new List<MeltevanElem>();

            foreach (var meltevan_elem in tmp_elems)
            {
                var attr_val = attr_vals.FirstOrDefault(x => x.Id == meltevan_elem.ElemTypeId);
                if (attr_val != null && CmnExternalSettings.ExtSettings.TimeStretchAttrs.IsAttributeTimeStretched(attr_val))
                    stretch_elems.Add(meltevan_elem);
            }
            if (stretch_elems.Count == 0)
            {
                editorContent.Algorithm.SendEvent(MidaZa.Properties.Resources.NoElemsToStretch_Str);
                return;
            }

            List<MeltevanElem> work_elements_list = new List<MeltevanElem>();
            if (editorContent.AlgorithmSettings.SelectedStretchMode == StretchMode.MaxRealtimeElement)
                work_elements_list.Add(stretch_elems.GetElementWithMaxRuntime());
            else
                work_elements_list.AddRange(stretch_elems);

            var path_tmp_dir = Path.Combine(DigispotEnvironment.ConfigurationImpl.GetCurrentRootPath(), "SND_TMP");

            var stretch_params = new Digispot.Sys.D2MediaStretchParams();
            stretch_params.MaxStretch = (double)editorContent.AlgorithmSettings.MaxStretchValue;
            // The gap is split evenly among the chosen items; for example a gap of 3 s over 2
            // items adds 1.5 s to each.
            var speed_dvm_delta = delta_to_fill / work_elements_list.Count;

            foreach (var meltevan_elem in work_elements_list)
            {
                var elem_runtime_secs = meltevan_elem.Elem.RuntimeDuration * 1000.0;
                var elem_runtime = (meltevan_elem.Elem.RuntimeDuration + speed_dvm_delta) * 1000.0;
                // needed_dvm is the target-to-current runtime ratio, for example (20 + 1.5) / 20 =
                // 1.075; StartThis and StartNext offsets are scaled by it and added to the planned
                // duration.
                var needed_dvm = elem_runtime / elem_runtime_secs;

                stretch_params.PlanDuration = (int)Math.Round(elem_runtime + 1000 * (meltevan_elem.Elem.StartThis + meltevan_elem.Elem.StartNext) / Convert.ToDouble(meltevan_elem.Elem.Freq) * needed_dvm);
                stretch_params.SrcElem = meltevan_elem.Elem.MediaItem;
                // A GUID prefix keeps temporary file names unique when the same source file is
                // stretched more than once.
                stretch_params.DstFile = Path.Combine(path_tmp_dir, String.Format("{0}_{1}", Guid.NewGuid().ToString(), Path.GetFileName(meltevan_elem.Elem.FileName)));

                var stretched_elem = Digispot.Sys.MediaProcessor.DoStretch(stretch_params);
                if (stretched_elem == null)
                {
                    DebugLog.DoDbgLog("BRARIDOR", "ERROR", String.Format("Can`t stretch elem. Id:{0}, name {1}", meltevan_elem.Elem.SpotId, meltevan_elem.Elem.SpotName), EVT_LOG_TYPE.ET_LOG_ERROR);
                    // A failed stretch keeps the original item, so the block can stay short or
                    // long by that item's share of the gap.
                    continue;
                }
                meltevan_elem.UpdateElem(new SpotElem(stretched_elem, meltevan_elem.Elem.MeltevanAttribName));
            }
            editorContent.Algorithm.SendMeltevanProcEvent(block_time, available_space_to_fill, meltevan_elems.GetElementsRuntime());
        }
    }
    public static class MeltevanElemsHelper
    {
        public static double GetElementsRuntime(this List<MeltevanElem> meltevan_elems)
        {
            return meltevan_elems.Sum(x => x.Elem.RuntimeDuration);
        }
        public static MeltevanElem GetElementWithMaxRuntime(this List<MeltevanElem> meltevan_elems)
        {
            MeltevanElem el_with_max_runtime = null;
            foreach (var meltevan_elem in meltevan_elems)
            {
                if (el_with_max_runtime == null)
                {
                    el_with_max_runtime = meltevan_elem;
                    continue;
                }
                if (meltevan_elem.Elem.RuntimeDuration > el_with_max_runtime.Elem.RuntimeDuration)
                    el_with_max_runtime = meltevan_elem;
            }
            return el_with_max_runtime;
        }
    }
}
