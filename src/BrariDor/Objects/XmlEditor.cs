/*
 * Fills the blocks of one day's schedule with filler clips. ChangeXml opens the schedule, and an
 * optional support schedule, exclusively and loads the schedule as XML. It then treats each root
 * element as a block: it strips earlier filler ELEMs, measures the remaining clips, works out the
 * time to fill and picks a BlockMeltevanType from the block's ValStorage values. Next it asks the
 * algorithm for elements, refines each clip choice by played count and schedule order, optionally
 * time-stretches the clips, and inserts them as new ELEM nodes. Blocks left alone get a
 * WasNotModified marker, and the edited XML is written back before the finally block disposes both
 * schedules.
 */
using Solrovan;
using Solrovan.Sys;
using Solrovan.AirSchedule;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using MidaZa.Properties;
using MidaZa.Objects;


namespace BrariDor.Objects
{
    /// <summary>
    /// Keeps one run's content and abort source, and gathers block counts in a ProcResult that
    /// lives as long as the editor, so repeated ChangeXml calls add to the same counts.
    /// </summary>
    public class XmlEditor
    {
        #region Declaration

        /// <summary>
        /// Raised once per run with the number of root blocks, before any block is handled, and
        /// only when a handler is attached.
        /// </summary>
        public event ReceiveBlocksCount OnReceiveBlocksCount;
        /// <summary>
        /// Raised with the zero-based block index at the start of each iteration, after the abort
        /// check has passed.
        /// </summary>
        public event ReceiveCurrentBlockIndex OnReceiveCurrentBlockIndex;

        /// <summary>
        /// Polled before each block; when null the run cannot be aborted.
        /// </summary>
        private IAbort editAbort;
        private XmlEditorContent editorContent;
        /// <summary>
        /// Counts every block that has a Type, plus the blocks that were filled, split by media
        /// type and by user block attribute.
        /// </summary>
        private ProcResult procResult;
        private bool isDisposed;

        #endregion

        #region Constructor

        public XmlEditor(XmlEditorContent editorCont, IAbort abort)
        {
            editorContent = editorCont;
            editAbort = abort;
            procResult = new ProcResult();
        }

        #endregion

        #region Public

        public XmlEditorContent Content { get { return editorContent; } }
        public ProcResult ProcResult { get { return procResult; } }

        /// <summary>
        /// Forwards a message to the algorithm held by the content.
        /// </summary>
        public void SendEvent(string evt)
        {
            editorContent.Algorithm.SendEvent(evt);
        }

        /// <summary>
        /// Returns false when the schedule cannot be opened or has no blocks, when the run is
        /// aborted, or when processing fails; then the schedule is not saved.
        /// </summary>
        public bool ChangeXml()
        {
            var settings = editorContent.AlgorithmSettings;
            // Each run gives the algorithm a new BlockInfoManager, which is loaded from this
            // schedule further down.
            var blockInfoManager = new BlockInfoManager();
            editorContent.Algorithm.BlockInfoManager = blockInfoManager;
            RefElemsSelector refElemsSelector = null;

            var xmlDoc = new XmlDocument();

            // A null result is logged and ends the run before the support schedule is opened.
            ISchedule schedule = editorContent.ScheduleFolder.OpenScheduleExclusive(editorContent.Date);
            if (schedule == null)
            {
                DebugLog.DoDbgLog("BRARIDOR", "MSG",
                    string.Format(Resources.CantLoadSchedule_Str, editorContent.ScheduleFolder.Name), EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);

                return false;
            }

            ISchedule supportSchedule = null;

            // The support schedule is opened whenever a folder is configured, whichever support
            // settings are on; otherwise it stays null.
            if (editorContent.SupportScheduleFolder != null)
            {
                supportSchedule = editorContent.SupportScheduleFolder.OpenScheduleExclusive(editorContent.Date);
            }

            // An exception anywhere in this block is logged as fatal and returns false without
            // saving, and the finally block still disposes both schedules.
            try
            {
                xmlDoc.LoadXml(schedule.GetAsXML());

                // The support schedule is passed only when UseSupportSchedule is set.
                blockInfoManager.Load(xmlDoc, editorContent.Algorithm.Elements, settings.UseSupportSchedule ? supportSchedule : null);

                if (settings.UseSupportScheduleForElements)
                {
                    // Created only under this setting; the check further down tests the same
                    // setting before using it.
                    refElemsSelector = new RefElemsSelector();
                    refElemsSelector.Load(supportSchedule);
                }

                // Every element named root, at any depth in the document, is handled as one block.
                XmlNodeList rootNodes = xmlDoc.GetElementsByTagName("root");

                if (rootNodes.Count == 0)
                {
                    DebugLog.DoDbgLog("BRARIDOR", "MSG", "Schedule can`t be loaded", EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
                    return false;
                }

                if (OnReceiveBlocksCount != null)
                {
                    OnReceiveBlocksCount(rootNodes.Count);
                }

                for (int i = 0; i != rootNodes.Count; ++i)
                {
                    // Returning here leaves the edits to earlier blocks only in xmlDoc, so the
                    // schedule is not written back.
                    if (editAbort != null && editAbort.Abort)
                    {
                        return false;
                    }

                    if (OnReceiveCurrentBlockIndex != null)
                    {
                        OnReceiveCurrentBlockIndex(i);
                    }

                    XmlNode rootNode = rootNodes[i];

                    if (rootNode == null)
                    {
                        continue;
                    }

                    // Stays empty when the block has no FileName node; otherwise it is lowercased
                    // before the algorithm and the attribute checks use it.
                    String fileName = String.Empty;

                    XmlNode fileNameNode = rootNode.SelectSingleNode("FileName");

                    if (fileNameNode != null)
                    {
                        fileName = fileNameNode.InnerText.ToLower();
                    }

                    XmlNode typeNode = rootNode.SelectSingleNode("Type");

                    // Blocks without Type, Time or Size, blocks outside the processing window and
                    // blocks with no matching filler type all get a WasNotModified child (text 1,
                    // type i4) and are skipped.
                    if (typeNode == null)
                    {
                        rootNode.AppendChild(CreateNode(xmlDoc, "WasNotModified", "1", "i4"));
                        continue;
                    }

                    // Type must be an integer; non-numeric text throws and ends the whole run
                    // through the catch.
                    var currentBlockType = (BlockMediaType)Convert.ToInt32(typeNode.InnerText);

                    // Counted before any filtering, so the total includes blocks that are skipped
                    // later.
                    procResult.AddBlock(currentBlockType);

                    XmlNode timeNode = rootNode.SelectSingleNode("Time");

                    if (timeNode == null)
                    {
                        rootNode.AppendChild(CreateNode(xmlDoc, "WasNotModified", "1", "i4"));
                        continue;
                    }

                    // Time is in milliseconds from the start of the day, so 3600000 becomes
                    // 01:00:00; the window check includes both ends.
                    TimeSpan blockTime = TimeSpan.FromMilliseconds(Convert.ToInt32(timeNode.InnerText));

                    if (blockTime < editorContent.BegProcSpan || blockTime > editorContent.EndProcSpan)
                    {
                        rootNode.AppendChild(CreateNode(xmlDoc, "WasNotModified", "1", "i4"));
                        continue;
                    }

                    XmlNode sizeNode = rootNode.SelectSingleNode("Size");

                    if (sizeNode == null)
                    {
                        rootNode.AppendChild(CreateNode(xmlDoc, "WasNotModified", "1", "i4"));
                        continue;
                    }

                    // Removing earlier filler first means a re-run replaces filler instead of
                    // stacking it. The list is queried again so that it holds only the remaining
                    // clips.
                    bool removedMeltevanElems = false;
                    XmlNodeList existingElems = rootNode.SelectNodes("ELEM");
                    int count = existingElems.Count;

                    XmlHelper.RemoveAllMeltevanElems(rootNode, existingElems);

                    existingElems = rootNode.SelectNodes("ELEM");

                    // whether meltevan spots were removed
                    removedMeltevanElems = count != existingElems.Count; 

                    // Size is in milliseconds and is truncated to whole seconds by integer
                    // division, so 30500 gives 30.
                    int blckLength = Convert.ToInt32(sizeNode.InnerText) / 1000;

                    double spotsRuntimeDuration = GetSpotsRuntimeDuration(existingElems);

                    var traffCheck = TrafficCheck.NonTraffic;

                    // Default target is block length minus the remaining runtime, rounded with
                    // Math.Round's default to-even rule, so 30 - 12.4 gives 18. A dictionary entry
                    // replaces it.
                    double needFillDurationSec = Math.Round(blckLength - spotsRuntimeDuration, 0);

                    if (editorContent.BlockDictionary != null)
                    {
                        ScheduleBlock block = editorContent.BlockDictionary.GetBlock(blockTime, editorContent.ScheduleFolder.Name, currentBlockType);

                        // A block missing from the dictionary is reported and skipped without a
                        // WasNotModified marker.
                        if (block == null)
                        {
                            editorContent.Algorithm.SendEvent(string.Format(Resources.BlockNotFoundInDictionaty_Str, blockTime.ToString()));

                            continue;
                        }

                        // TrafficInGroup comes from the dictionary. TrafficInBlock depends on the
                        // remaining elements and is set only after the meltevan type is known.
                        if (editorContent.BlockDictionary.HasTraffic(blockTime, currentBlockType))
                        {
                            traffCheck |= TrafficCheck.TrafficInGroup;
                        }

                        needFillDurationSec = block.BlockTimeToFill.TotalSeconds;
                    }

                    XmlNodeList valuesNodeList = rootNode.SelectNodes("ValStorage");

                    // Chooses the type from the block's ValStorage values and the fill target,
                    // because the time period rule compares against that target.
                    BlockMeltevanType currentMeltevanType = XmlHelper.GetBlockMeltevanType(editorContent.Algorithm.Elements, currentBlockType, valuesNodeList, needFillDurationSec);

                    if (currentMeltevanType == null)
                    {
                        rootNode.AppendChild(CreateNode(xmlDoc, "WasNotModified", "1", "i4"));
                        continue;
                    }

                    // TrafficInBlock is set when any remaining clip's FONO_INFO/Type equals the
                    // type's commercial media type.
                    if (ContainsTraffic(existingElems, currentMeltevanType.CommercialMediaType))
                    {
                        traffCheck |= TrafficCheck.TrafficInBlock;
                    }

                    // When no such clip exists but the remaining clips still have runtime,
                    // ProcessAsTraffic asks the algorithm to treat them like traffic; after
                    // selection this flag is turned into TrafficInBlock.
                    if (traffCheck.HasFlag(TrafficCheck.TrafficInBlock) == false && spotsRuntimeDuration > 0)
                    {
                        traffCheck |= TrafficCheck.ProcessAsTraffic;
                    }

                    // Tracks which attribute set the chosen elements came from (full,
                    // reference-only or simple-only); currentMeltevanType itself stays the
                    // original type.
                    var blockMeltevanType = currentMeltevanType;

                    var spotElements = new List<MeltevanElem>();
                    bool useDefaultSelection = true;

                    // Reference selection runs only when the selector has reference elements for
                    // this block time and a clone can be narrowed to them; narrowing is applied to
                    // clones, not to currentMeltevanType.
                    if (settings.UseSupportScheduleForElements && refElemsSelector.PrepareRefElems(blockTime) == true)
                    {
                        var clone_of_current = currentMeltevanType.Clone() as BlockMeltevanType;
                        if (refElemsSelector.UpdateMeltevanTypeWithOnlyReferenceItems(clone_of_current))
                        {
                            useDefaultSelection = false;

                            var reference_elements = editorContent.Algorithm.GetFillingBlockElements(
                                fileName, blockTime, needFillDurationSec, traffCheck, clone_of_current); 

                            // Each clip is rounded to whole seconds with to-even rounding before
                            // summing; entries with a null Elem count as zero.
                            var rel_runtime = reference_elements.Sum(x => x.Elem != null ? Math.Round(x.Elem.RuntimeDuration, MidpointRounding.ToEven) : 0);
                            var rel_targ_diff = Math.Abs(needFillDurationSec - rel_runtime);

                            var canStretch = StretchCalculator.HasCandidates(clone_of_current.Attributes, settings) && 
                                StretchCalculator.CanFill(reference_elements, clone_of_current.Attributes, settings, needFillDurationSec);

                            // Reference elements win outright when they land within Precision of
                            // the target or can be stretched to fit. For example, target 30,
                            // runtime 28 and Precision 1 give a difference of 2, so without
                            // stretching the simple-only set is tried.
                            if (rel_targ_diff <= settings.Precision | canStretch)
                            {
                                spotElements =  reference_elements;
                                blockMeltevanType = clone_of_current;
                            }
                            else 
                            {
                                // The simple-only selection is computed against the same target
                                // and traffic flags so that both candidates can be compared.
                                var simple_attrs_clone = currentMeltevanType.Clone() as BlockMeltevanType;
                                if (refElemsSelector.UpdateMeltevanTypeWithOnlySimpleItems(simple_attrs_clone))
                                {
                                    spotElements = editorContent.Algorithm.GetFillingBlockElements(
                                        fileName, blockTime, needFillDurationSec, traffCheck, simple_attrs_clone);

                                    var simple_runtime = spotElements.Sum(x => x.Elem != null ? Math.Round(x.Elem.RuntimeDuration, MidpointRounding.ToEven) : 0);
                                    var simple_targ_diff = Math.Abs(needFillDurationSec - simple_runtime);

                                    // Reference elements still win when the simple set cannot be
                                    // stretched to fit and the reference set is at least as close:
                                    // a reference difference of 2 beats a simple difference of 3.
                                    if (!(StretchCalculator.HasCandidates(simple_attrs_clone.Attributes, settings) && 
                                       StretchCalculator.CanFill(spotElements, simple_attrs_clone.Attributes, settings, needFillDurationSec)) &&
                                        rel_targ_diff <= simple_targ_diff)
                                    {
                                        spotElements = reference_elements;
                                        blockMeltevanType = clone_of_current;
                                    }
                                    else
                                    {
                                        blockMeltevanType = simple_attrs_clone;
                                    }
                                }
                                else
                                {
                                    // When the simple narrowing fails, the reference elements are
                                    // used even though they missed Precision.
                                    spotElements = reference_elements;
                                    blockMeltevanType = clone_of_current;
                                }
                            }
                        }
                    }

                    if (useDefaultSelection)
                    {
                        // Runs when reference selection was not enabled, had nothing for this
                        // block time, or could not narrow the type.
                        spotElements = editorContent.Algorithm.GetFillingBlockElements(
                        fileName, blockTime, needFillDurationSec, traffCheck, currentMeltevanType);
                    }

                    // Clip variants are picked from the attributes of whichever type the elements
                    // came from, while schedule order changes are mirrored to currentMeltevanType.
                    UpdateWithSelectedType(blockInfoManager, fileName, editorContent.Date, blockTime,
                        spotElements, currentMeltevanType, blockMeltevanType.Attributes);

                    // The sort puts the elements into the order used for insertion and for the
                    // traffic split below.
                    spotElements.Sort();

                    if (editorContent.AlgorithmSettings.EnableTimeStretch)
                    {
                        // Only non-traffic elements are stretched, using the original type's
                        // attributes. The filtered list holds the same MeltevanElem objects, so
                        // the stretched clips show up in spotElements.
                        DoElemsStretch(spotElements.Where(x => !x.IsTraffic).ToList(), currentMeltevanType.Attributes, blockTime, needFillDurationSec);
                    }

                    if (traffCheck.HasFlag(TrafficCheck.ProcessAsTraffic) && !traffCheck.HasFlag(TrafficCheck.TrafficInBlock))
                    {
                       traffCheck |= TrafficCheck.TrafficInBlock;
                    }

                    // A block with no new clips and no removed filler is marked unmodified; if
                    // filler was removed but nothing replaced it, the block goes on and is counted
                    // as processed.
                    if (spotElements.Count == 0 && !removedMeltevanElems)
                    {
                        rootNode.AppendChild(CreateNode(xmlDoc, "WasNotModified", "1", "i4"));
                        continue;
                    }

                    // Turns true once the sorted list has passed a traffic or empty entry. Clips
                    // before that point go ahead of the block's existing clips, and clips after it
                    // go to the end.
                    bool firstElem = false;

                    foreach (MeltevanElem meltevanElem in spotElements)
                    {
                        if (meltevanElem.IsTraffic || meltevanElem.Elem == null)
                        {
                            firstElem = true;
                            continue;
                        }

                        // Building the node consumes the block's next CurId.
                        XmlNode meltevanNode = GetMeltevanElemAsXml(xmlDoc, rootNode, meltevanElem.Elem);

                        if (traffCheck.HasFlag(TrafficCheck.TrafficInBlock) ||
                            traffCheck.HasFlag(TrafficCheck.TrafficInGroup) ||
                            existingElems.Count != 0)
                        {
                            // Each leading clip is inserted before the same first existing clip,
                            // so the leading clips keep their sorted order.
                            if (!firstElem)
                            {
                                rootNode.InsertBefore(meltevanNode, existingElems[0]);
                            }
                            else
                            {
                                rootNode.AppendChild(meltevanNode);
                            }
                        }
                        else
                        {
                            rootNode.AppendChild(meltevanNode);
                        }

                        // Played count is recorded for each inserted clip, before the schedule is
                        // saved.
                        meltevanElem.Elem.UpdatePlayedCount(editorContent.DbAccessor);
                    }

                    // Hands the edited block back to the manager before the next block is
                    // selected.
                    blockInfoManager.Reload(xmlDoc, rootNode);

                    if (string.IsNullOrEmpty(currentMeltevanType.UserBlockAttrib))
                    {
                        procResult.AddProcBlock(currentBlockType);
                    }
                    else
                    {
                        procResult.AddProcBlockWithAttr(currentBlockType, currentMeltevanType.UserBlockAttrib);
                    }
                }

                // The schedule is written back only when the document has content; blocks that
                // were skipped are still saved, carrying their WasNotModified markers.
                if (!string.IsNullOrEmpty(xmlDoc.InnerXml))
                {
                    schedule.SetByXML(xmlDoc.InnerXml);
                }
                else
                {
                    DebugLog.DoDbgLog("BRARIDOR", "MSG", string.Format(Resources.ScheduleNotProcessed_Str, editorContent.ScheduleFolder.Name), EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
                }
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("BRARIDOR", "ERROR", ex.Message, EVT_LOG_TYPE.EVT_LOG_TYPE_FATAL_ERROR);
                return false;
            }
            finally
            {
                // Runs on every path after the schedule was opened, including the early returns
                // inside the try.
                schedule.Dispose();

                if (supportSchedule != null)
                {
                    supportSchedule.Dispose();
                }
            }

            return true;
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Only sets the flag; later calls return at once.
        /// </summary>
        public void Dispose()
        {
            if (isDisposed)
            {
                return;
            }

            isDisposed = true;
        }

        #endregion

        #region Private

        /// <summary>
        /// Sums the remaining clips' playing time in seconds. A clip with Freq and SmplRealSize
        /// uses SmplRealSize minus any RollIn, RollOut, StartThis and StartNext values, divided by
        /// Freq and rounded to two decimals, so (480000 - 24000) / 48000 gives 9.5. When that
        /// result is zero, or those nodes are missing, Size in milliseconds divided by 1000 is
        /// added instead.
        /// </summary>
        private double GetSpotsRuntimeDuration(XmlNodeList elemsList)
        {
            double runtimeDur = 0;

            for (int i = 0; i != elemsList.Count; ++i)
            {
                XmlNode elem = elemsList[i];

                if (elem == null)
                {
                    continue;
                }

                XmlNode freqNode = elem.SelectSingleNode("Freq");
                XmlNode realsizeNode = elem.SelectSingleNode("SmplRealSize");
                XmlNode rollInNode = elem.SelectSingleNode("FONO_INFO/RollIn");
                XmlNode rollOutNode = elem.SelectSingleNode("FONO_INFO/RollOut");
                XmlNode startThisNode = elem.SelectSingleNode("FONO_INFO/StartThis");
                XmlNode startNextNode = elem.SelectSingleNode("FONO_INFO/StartNext");

                double dur = 0;
                if (freqNode != null && realsizeNode != null)
                {
                    dur = Convert.ToDouble(realsizeNode.InnerText);

                    if (rollInNode != null)
                    {
                        dur -= Convert.ToDouble(rollInNode.InnerText);
                    }
                    if (rollOutNode != null)
                    {
                        dur -= Convert.ToDouble(rollOutNode.InnerText);
                    }
                    if (startThisNode != null)
                    {
                        dur -= Convert.ToDouble(startThisNode.InnerText);
                    }
                    if (startNextNode != null)
                    {
                        dur -= Convert.ToDouble(startNextNode.InnerText);
                    }

                    dur /= Convert.ToDouble(freqNode.InnerText);

                    runtimeDur += Math.Round(dur, 2, MidpointRounding.AwayFromZero);
                }

                if (dur == 0)
                {
                    XmlNode sizeNode = elem.SelectSingleNode("Size");

                    if (sizeNode != null)
                    {
                        runtimeDur += (Convert.ToDouble(sizeNode.InnerText) / 1000.0f);
                    }
                }
            }

            return runtimeDur;
        }

        /// <summary>
        /// Returns true at the first clip whose FONO_INFO/Type, read as an integer, equals the
        /// given type; clips without that node are ignored.
        /// </summary>
        private bool ContainsTraffic(XmlNodeList elemsList, AttributeType commercialElementType)
        {
            for (int i = 0; i != elemsList.Count; ++i)
            {
                XmlNode elem = elemsList[i];

                if (elem == null)
                {
                    continue;
                }

                XmlNode typeNode = elem.SelectSingleNode("FONO_INFO/Type");

                if (typeNode == null)
                {
                    continue;
                }

                if (Convert.ToInt32(typeNode.InnerText) == (int)commercialElementType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a new ELEM in the schedule document from the clip's XML. The clip takes the
        /// block's CurId as its ID and the counter is raised by one, so 57 becomes the ID and CurId
        /// becomes 58. The children of the clip's MediaElem root are imported and cloned into the
        /// ELEM, so the MediaElem wrapper itself is dropped.
        /// </summary>
        private XmlNode GetMeltevanElemAsXml(XmlDocument xmlDoc, XmlNode parentNode, SpotElem spotElem)
        {
            var tmpDoc = new XmlDocument();
            tmpDoc.LoadXml(spotElem.ToXmlStr());
            XmlNode copiedNode = CreateNode(xmlDoc, "ELEM", null, "");
            XmlNode currIDNode = parentNode.SelectSingleNode("CurId");

            tmpDoc.SelectSingleNode("MediaElem/ID").InnerText = currIDNode.InnerText;
            currIDNode.InnerText = (Convert.ToInt32(currIDNode.InnerText) + 1).ToString();

            XmlNode stringInfoNode = tmpDoc.SelectSingleNode("MediaElem/FONO_INFO/FONO_STRING_INFO");

            if (stringInfoNode != null)
            {
                // This Comment marker lets RemoveAllMeltevanElems find and remove this clip the next
                // time the block is processed.
                stringInfoNode.AppendChild(CreateNode(tmpDoc, "Comment", XmlHelper.MeltevanElemIdentifier, "string"));
            }

            foreach (XmlNode node in xmlDoc.ImportNode(tmpDoc.DocumentElement, true).ChildNodes)
            {
                copiedNode.AppendChild(node.Clone());
            }

            return copiedNode;
        }

        /// <summary>
        /// Creates an element with no namespace. A non-null value becomes its text, plus a dt:dt
        /// attribute in the XDR datatypes namespace holding the xdr type, as in WasNotModified
        /// typed i4; a null value leaves the element empty and untyped.
        /// </summary>
        private XmlNode CreateNode(XmlDocument xmlDoc, string name, string value, string xdr)
        {
            XmlNode newNode = xmlDoc.CreateNode(XmlNodeType.Element, name, "");

            if (value != null)
            {
                XmlNode dtNode = xmlDoc.CreateAttribute("dt:dt", "urn:schemas-microsoft-com:datatypes");
                dtNode.Value = xdr;

                newNode.Attributes.SetNamedItem(dtNode);
                newNode.InnerText = value;
            }

            return newNode;
        }

        /// <summary>
        /// Creates an unqualified attribute with the given text, which is not attached to any
        /// element.
        /// </summary>
        private XmlNode CreateAttribute(XmlDocument xmlDoc, string name, string value)
        {
            XmlAttribute newAttr = xmlDoc.CreateAttribute(name);
            newAttr.InnerText = value;

            return newAttr;
        }

        /// <summary>
        /// Replaces each chosen element's clip with a variant from the same attribute value, picked
        /// by played count and attribute checks, and keeps schedule order in step with
        /// srcMeltevanType.
        /// </summary>
        private void UpdateWithSelectedType(BlockInfoManager blockInfoManager, string blockFileName, DateTime scheduleDate, TimeSpan blockTime,
            List<MeltevanElem> spotElements, BlockMeltevanType srcMeltevanType, List<AttributeValue> meltevanElems)
        {
            var meltevanElems_new = new List<AttributeValue>();
            // With the date-limit rule on, a cloned list is passed through the rotation rules so
            // the passed-in attribute list is left as it is.
            if (editorContent.AlgorithmSettings.EnableMagDateLimitRule)
            {
                var mag_rule = new MagRule();
                meltevanElems_new = Algorithm.CloneAttrList(meltevanElems);
                mag_rule.CheckItemsWithRotationRules(scheduleDate, blockTime, meltevanElems_new);       
            }
            else
            {
                meltevanElems_new = meltevanElems;
            }

            foreach (AttributeValue value in meltevanElems_new)
            {
                foreach (SpotElem tmp_spot_elem in value.Spots)
                {
                    // Later schedule order changes are copied to the clip with the same SpotId and
                    // attribute value id in srcMeltevanType, and that value's block maximum is
                    // refreshed; ids with no match are ignored.
                    if (tmp_spot_elem.SchOrderAttribute != null)
                    {
                        tmp_spot_elem.SchOrderAttribute.OnUpdateScheduleOrder += (attr) =>
                        {
                            var src_value = srcMeltevanType.Attributes.FirstOrDefault(x => x.Id == attr.AttrValId);
                            if (src_value == null)
                                return;

                            var src_elem = src_value.Spots.FirstOrDefault(x => x.SpotId == tmp_spot_elem.SpotId &&
                                   x.SchOrderAttribute != null && x.SchOrderAttribute.AttrValId == attr.AttrValId);

                            if (src_elem == null) 
                                return;

                            src_elem.SchOrderAttribute.SchOrder = attr.SchOrder;
                            src_value.UpdateBlocksMaxValue();
                        };
                    }
                }
            }

            foreach (MeltevanElem spotElem in spotElements)
            {
                AttributeValue currentElem = meltevanElems_new.Find(meltevanElem => meltevanElem.Id == spotElem.ElemTypeId);

                if (currentElem == null || spotElem.Elem == null)
                {
                    continue;
                }

                // Candidates must pass the manager's attribute check for this block and have
                // exactly the current clip's runtime; if none remain, the current clip is the only
                // candidate.
                var dynElems = currentElem.Spots.FindAll(
                    elem => blockInfoManager.CheckElemAttribute(currentElem, elem, blockFileName));

                dynElems.RemoveAll(elem => elem.RuntimeDuration != spotElem.Elem.RuntimeDuration);

                if (dynElems.Count == 0)
                {
                    dynElems.Add(spotElem.Elem);
                }

                dynElems.Sort(new SortElemByPlayedCount());

                // Upper takes the first clip after sorting by played count and gives it the next
                // block order value; a value of 10000 or more resets the maximum across the
                // candidates.
                if (spotElem.SelectElemType == SelectType.Upper)
                {
                    SpotElem selectedDynElem = dynElems[0];
                    selectedDynElem.SchOrderAttribute.SchOrder = currentElem.GetMaxBlockValue(-1, selectedDynElem);

                    if (selectedDynElem.SchOrderAttribute.SchOrder >= 10000)
                    {
                        currentElem.ResetMaxBlockValue(-1, dynElems);
                    }

                    spotElem.UpdateElem(selectedDynElem);
                }
                else if (spotElem.SelectElemType == SelectType.Random)
                {
                    // Random.Next excludes its upper bound, so three candidates give index 0, 1 or
                    // 2. A single candidate is used without changing its schedule order, and other
                    // select types keep the current clip.
                    var random = new Random();
                    var elemsCount = dynElems.Count - 1;

                    if (elemsCount > 0)
                    {
                        int elemIndex = random.Next(0, elemsCount + 1);
                        var selectedDynElem = dynElems[elemIndex];

                        selectedDynElem.SchOrderAttribute.SchOrder = currentElem.GetMaxBlockValue(-1, selectedDynElem);

                        if (selectedDynElem.SchOrderAttribute.SchOrder >= 10000)
                        {
                            currentElem.ResetMaxBlockValue(-1, dynElems);
                        }

                        spotElem.UpdateElem(selectedDynElem);
                    }
                    else if (elemsCount == 0)
                    {
                        spotElem.UpdateElem(dynElems[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Stretches elements so their total runtime approaches the fill target. Nothing happens
        /// when the gap is within Precision, for example target 30, runtime 29.6 and Precision 0.5.
        /// Otherwise StretchCalculator picks the items and their planned durations, each item is
        /// rendered to a new file under SND_TMP, and failed items are logged and keep their clip.
        /// </summary>
        private void DoElemsStretch(List<MeltevanElem> meltevan_elems, List<AttributeValue> attr_vals, TimeSpan block_time, double available_space_to_fill)
        {
            var elements_runtime = MeltevanElemsHelper.GetElementsRuntime(meltevan_elems);
            var span_wanted = available_space_to_fill - elements_runtime;

            if (editorContent.AlgorithmSettings.Precision >= Math.Abs(span_wanted))
            {
                return;
            }

            editorContent.Algorithm.SendEvent(string.Format(Resources.DoTimeStretch_Str, block_time.ToString()));

            var stretch_items_collection = StretchCalculator.Calculate(meltevan_elems, attr_vals, editorContent.AlgorithmSettings, available_space_to_fill);

            if (stretch_items_collection.Count == 0)
            {
                editorContent.Algorithm.SendEvent(Resources.NoElemsToStretch_Str);
                return;
            }


            var temp_dir = Path.Combine(SolrovanEnvironment.ConfigurationImpl.GetCurrentRootPath(), "SND_TMP");

            // One parameter object is reused; MaxStretch is set once and the other fields are
            // overwritten for each item.
            var stretch_params = new D2MediaStretchParams
            {
                MaxStretch = (double)editorContent.AlgorithmSettings.MaxStretchValue
            };

            foreach (var item in stretch_items_collection)
            {
                var meltevan_elem = item.Element;

                stretch_params.PlanDuration = StretchCalculator.GetPlanDuration(item);
                stretch_params.SrcElem = meltevan_elem.Elem.MediaItem;
                // The Guid prefix keeps two stretches of the same source file from writing to the
                // same name.
                stretch_params.DstFile = Path.Combine(temp_dir, $"{Guid.NewGuid().ToString()}_{Path.GetFileName(meltevan_elem.Elem.FileName)}");

                var new_media = MediaProcessor.DoStretch(stretch_params);

                if (new_media == null)
                {
                    DebugLog.DoDbgLog("BRARIDOR", "ERROR", $"Can`t stretch elem. Id:{meltevan_elem.Elem.SpotId}, name {meltevan_elem.Elem.SpotName}", 
                    EVT_LOG_TYPE.EVT_LOG_TYPE_FATAL_ERROR);
                    continue;
                }

                // The stretched media replaces the clip, and the attribute name is carried over.
                meltevan_elem.UpdateElem(new SpotElem(new_media, meltevan_elem.Elem.MeltevanAttribName));
            }

            // Reports the target and the runtime reached after stretching.
            editorContent.Algorithm.SendMeltevanProcEvent(block_time, available_space_to_fill, MeltevanElemsHelper.GetElementsRuntime(meltevan_elems));
        }

        #endregion
    }

    public static class MeltevanElemsHelper
    {
        /// <summary>
        /// Sums the raw runtimes without rounding; every element must have a non-null Elem.
        /// </summary>
        public static double GetElementsRuntime(this List<MeltevanElem> meltevan_elems)
        {
            return meltevan_elems.Sum(x => x.Elem.RuntimeDuration);
        }

        /// <summary>
        /// Returns the first element with the largest runtime, so ties keep the earlier one;
        /// returns null for an empty list.
        /// </summary>
        public static MeltevanElem GetElementWithMaxRuntime(this List<MeltevanElem> meltevan_elems)
        {
            MeltevanElem result = null;

            foreach (var meltevan_elem in meltevan_elems)
            {
                if (result == null)
                {
                    result = meltevan_elem;
                }
                else if (meltevan_elem.Elem.RuntimeDuration > result.Elem.RuntimeDuration)
                {
                    result = meltevan_elem;
                }
            }

            return result;
        }
    }
}
