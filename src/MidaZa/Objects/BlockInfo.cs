using System;
using System.Xml;
using System.Collections.Generic;
using BrariDor.Objects;
using Solrovan.AirSchedule;

namespace MidaZa.Objects
{
    public class BlockInfo
    {
        public BlockInfo()
        {
            Type = BlockMediaType.UNDEFINED;
            StartTime = TimeSpan.Zero;
            Size = TimeSpan.Zero;
            SpotElems = new List<SpotElem>();
        }

        /// <summary>
        /// Stored in lower case so lookups by file name in Reload and CheckUserAttributeRule match
        /// regardless of case in the XML.
        /// </summary>
        public string FileName { get; set; } //!< Осуществляет доступ к свойству «имя файла».

        public BlockMediaType Type { get; set; } //!< Осуществляет доступ к свойству «тип».

        public TimeSpan StartTime { get; set; } //!< Осуществляет доступ к свойству «начальное время».

        public TimeSpan Size { get; set; } //!< Осуществляет доступ к свойству «размер».

        public List<SpotElem> SpotElems { get; set; } //!< Осуществляет доступ к свойству «Блочные элементы».

        public void Load(XmlDocument xml_doc, XmlNode node)
        {
            XmlNode file_name_node = node.SelectSingleNode("FileName");
            if (file_name_node != null)
                FileName = file_name_node.InnerText.ToLower();

            XmlNode type_node = node.SelectSingleNode("Type");
            if (type_node != null)
                Type = (BlockMediaType)Convert.ToInt32(type_node.InnerText);

            XmlNode start_time_node = node.SelectSingleNode("Time");
            if (start_time_node != null)
                StartTime = new TimeSpan(0,0,0,0,Convert.ToInt32(start_time_node.InnerText));

            XmlNode size_time_node = node.SelectSingleNode("Size");
            if (size_time_node != null)
                Size = new TimeSpan(0,0,0,0,Convert.ToInt32(size_time_node.InnerText));

            XmlNodeList elems_node = node.SelectNodes("ELEM");

            for (int i = 0; i < elems_node.Count; i++)
            {
                // The clone is what gets the document root attributes, so the source XML keeps its
                // original ELEM nodes.
                XmlNode elem_node = elems_node[i].CloneNode(true);
                // A copy of each root attribute is set on the element so SpotElem.Load sees the
                // schedule-level values as if they were its own, and the root keeps them.
                foreach (XmlAttribute attr in xml_doc.DocumentElement.Attributes)
                    elem_node.Attributes.SetNamedItem(attr.Clone());
                SpotElem elem = new SpotElem();
                elem.Load(elem_node);
                SpotElems.Add(elem);
            }
        }
    }

    public class RuleConflictData
    {
        public RuleConflictData()
        {
        }

        public TimeSpan BlockTime { get; set; }

        public List<UserAttribute> ConflictAttribs { get; set; }

        public SpotElem RemoteConflictSpot { get; set; }

        public SpotElem LocalConflictSpot { get; set; }
    }

    /*! 
    * @brief Класс BlockInfoManager
    * Реализует функции хранения и доступа к информации о блоках сетки
    */
    public class BlockInfoManager
    {
        /// @brief Информация о блоках
        private List<BlockInfo> _blocksInfo = new List<BlockInfo>();

        /// <summary>
        /// Maps a block start time to its position in _blocksInfo; it must be rebuilt whenever the
        /// list is reordered, or the indexer returns the wrong block.
        /// </summary>
        private Dictionary<TimeSpan, int> _blocksInfoIndexes = new Dictionary<TimeSpan, int>();

        public BlockInfoManager()
        {

        }

        public void Load(XmlDocument xml_doc,List<BlockMeltevanType> handled_blocks, ISchedule main_schedule = null)
        {
            // Выявляем все блоки

            XmlNodeList blocks_node = xml_doc.GetElementsByTagName("root");

            if (blocks_node.Count == 0)
                return;

            for (int i = 0; i != blocks_node.Count; i++)
            {
                XmlNode block_node = blocks_node[i];

                if (block_node != null)
                {
                    // Если распределение по установленным параметрам блоков не указано, то выбираем все блоки
                    if (handled_blocks == null)
                    {
                        BlockInfo block_info = new BlockInfo();
                        block_info.Load(xml_doc, block_node);
                        // Однако, нельзя добавлять дубликаты
                        if (!_blocksInfo.Exists(x => x.StartTime == block_info.StartTime))
                            Add(block_info);
                    }
                    // В противном случае производим отбор только для указанных блоков
                    else
                    {
                        XmlNodeList elems = block_node.SelectNodes("ELEM");

                        XmlNode type_node = block_node.SelectSingleNode("Type");
                        if (type_node != null)
                        {
                            BlockMediaType type = (BlockMediaType)Convert.ToInt32(type_node.InnerText);
                            XmlNodeList val_storage = block_node.SelectNodes("ValStorage");
                            BlockMeltevanType meltevan_type = XmlHelper.GetBlockMeltevanType(handled_blocks,type, val_storage, 0, false);

                            // Если в сетке измененились параметры блока, то все декровые элементы требуется удалить
                            // и заново перезагрузить элементы
                            if (meltevan_type != null)
                            {
                                // Only blocks whose type and stored values map to a handled meltevan
                                // type lose their meltevan elements, so they can be filled again.
                                XmlHelper.RemoveAllMeltevanElems(block_node, elems);
                            }

                            // This path adds the block without the duplicate check used when
                            // handled_blocks is null.
                            Add(xml_doc, block_node);
                        }

                    }
                }
            }

            // Runs after the blocks of this document, so blocks of the main schedule are added
            // only when their start time is not already present.
            LoadMainSchedules(main_schedule);
        }

        public void LoadMainSchedules(ISchedule main_schedule)
        {
            if (main_schedule == null)
                return;

            // Получить все блоки текущей сетки
            XmlDocument doc = new XmlDocument();
            try
            {
                // Any failure while loading or parsing the main schedule is swallowed, and the
                // blocks loaded so far stay as they are.
                doc.LoadXml(main_schedule.GetAsXML());
                // A null filter loads every block and skips start times that are already known.
                Load(doc, null);
                // Отсортировать блоки по времени
                _blocksInfo.Sort((b1, b2) => b1.StartTime.CompareTo(b2.StartTime));

                // The list was sorted just above, so the index is rebuilt from scratch; a later
                // start time that is duplicated keeps the last position.
                _blocksInfoIndexes.Clear();
                for (int i = 0; i < _blocksInfo.Count; ++i)
                    _blocksInfoIndexes[_blocksInfo[i].StartTime] = i;
            }
            catch
            {

            }
        }


        public void Add(XmlDocument xml_doc, XmlNode node)
        {
            BlockInfo block_info = new BlockInfo();
            block_info.Load(xml_doc, node);
            Add(block_info);
        }

        public void Add(BlockInfo block_info)
        {
            _blocksInfo.Add(block_info);
            // A repeated start time overwrites the index entry, so the indexer reaches only the
            // most recently added block.
            _blocksInfoIndexes[block_info.StartTime] = _blocksInfo.Count - 1;
        }

        /// <summary>
        /// Returns null for an unknown start time, and the setter ignores it; neither adds a block.
        /// </summary>
        public BlockInfo this[TimeSpan span]
        {
            get
            {
                int index = 0;
                if (!_blocksInfoIndexes.TryGetValue(span, out index))
                    return null;

                return _blocksInfo[index];
            }
            set
            {
                int index = 0;
                if (!_blocksInfoIndexes.TryGetValue(span, out index))
                    return;

                _blocksInfo[index] = value;
            }
        }

        public List<BlockInfo> BlocksInfo
        {
            get { return _blocksInfo; }
        }

        // Обновить информацию к блоке
        public void Reload(XmlDocument xml_doc, XmlNode node)
        {
            int index = -1;
            // Имя блока
            XmlNode file_name_node = node.SelectSingleNode("FileName");

            // Если имени нет, то найти блок невозможно
            if (file_name_node == null)
                return;

            string file_name = file_name_node.InnerText.ToLower();

            // Найти требуемый блок
            index = _blocksInfo.FindIndex(x => x.FileName == file_name);
            if (index < 0 || index >= _blocksInfo.Count)
                return;

            // Загрузить новую информацию о блоке
            BlockInfo block_info = new BlockInfo();
            block_info.Load(xml_doc, node);
            // The block is replaced at the same position; the index map follows a changed start
            // time.
            TimeSpan old_time = _blocksInfo[index].StartTime;
            _blocksInfo[index] = block_info;
            if (old_time != block_info.StartTime)
            {
                int old_index;
                if (_blocksInfoIndexes.TryGetValue(old_time, out old_index) && old_index == index)
                    _blocksInfoIndexes.Remove(old_time);
                _blocksInfoIndexes[block_info.StartTime] = index;
            }
        }

        // Проверить элемент БЭ
        private bool CheckUserAttributeRule(AttributeSeparationRule rule, List<UserAttribute> checked_attribs, string start_block, RuleConflictData conflict_data = null)
        {
            int start_block_index = _blocksInfo.FindIndex(x => x.FileName == start_block);
            if (start_block_index < 0)
                return true;

            // Блок заполнения
            BlockInfo starting_block = _blocksInfo[start_block_index];
            if (starting_block == null)
                return true;

            // The window reaches RelativeTime minutes on both sides of the fill block, bounds
            // included; with 10 at 12:00, blocks from 11:50 to 12:10 are checked.
            TimeSpan start_time = starting_block.StartTime - TimeSpan.FromMinutes(rule.RelativeTime);
            TimeSpan end_time = starting_block.StartTime + TimeSpan.FromMinutes(rule.RelativeTime);
            foreach (BlockInfo block_info in _blocksInfo)
            {
                if (start_time > block_info.StartTime || block_info.StartTime > end_time)
                    continue;

                // Если при таких условиях блок не подходит, то пропускаем его
                if ((rule.Blocks & (int)block_info.Type) != (int)block_info.Type)
                    continue;

                foreach (SpotElem elem in block_info.SpotElems)
                {
                    List<UserAttribute> attrs = elem.GetCheckUserAttribute(checked_attribs);
                    if (attrs.Count > 0)
                    {
                        // Only the first conflicting spot found is recorded, and the search stops
                        // there.
                        if (conflict_data != null)
                        {
                            conflict_data.BlockTime = block_info.StartTime;
                            conflict_data.RemoteConflictSpot = elem;
                            conflict_data.ConflictAttribs = attrs;
                        }
                        return false;
                    }
                }
            }

            return true;
        }

        public bool CheckElemAttribute(AttributeValue attr_val, SpotElem elem, string start_block, RuleConflictData conflict_data = null)
        {
            if (attr_val.Rules == null || attr_val.Rules.Count == 0)
                return true;

            foreach (AttributeSeparationRule rule in attr_val.Rules)
            {
                // Inactive rules and rules with no time window never block an element.
                if (rule.IsActive && rule.RelativeTime > 0)
                {
                    List<UserAttribute> attrs = rule.CheckedAttribs(elem);  
                    // An element passes only when every active rule finds no conflicting spot near
                    // start_block.
                    if (attrs.Count > 0 && !CheckUserAttributeRule(rule, attrs, start_block, conflict_data))
                        return false;
                }
            }
            return true;
        }
    }
} // namespace MidaZa.Objects
