/*
 * Splits a block's spots into reference and simple items by comparing their reference ids with the
 * spots in the main schedule's block at the same time. Load must come first, to give the block
 * manager a main schedule. PrepareRefElems then collects the reference spots for one block time.
 * Either Update method then filters a block type against that list. Both filters remove spots in
 * place, so applying both to one object leaves every eligible spot list empty.
 */
using System;
using System.Collections.Generic;
using Solrovan.AirSchedule;
using Solrovan.Sys;
using BrariDor.Objects;
using System.Linq;
namespace MidaZa.Objects
{
    public class RefElemsSelector
    {
        #region Fields

        private BlockInfoManager _blockInfoManager = new BlockInfoManager();
        private List<SpotElem> _refSpots = new List<SpotElem>();

        #endregion

        #region Construction

        public RefElemsSelector()
        {

        }

        #endregion

        #region Public methods

        public void Load(ISchedule main_schedule)
        {
            if (main_schedule == null)
            {
                DebugLog.DoDbgLog("BRARIDOR", "MSG", string.Format(Properties.Resources.CantLoadSchedule_Str, "Reference schedule"), EVT_LOG_TYPE.EVT_LOG_TYPE_WARNING);
                return;
            }
            _blockInfoManager.LoadMainSchedules(main_schedule);
        }

        /// <summary>
        /// Returns false when the main schedule has no block at this time or that block has no
        /// spots with a reference id; the update methods then see an empty list.
        /// </summary>
        public bool PrepareRefElems( TimeSpan block_time)
        {
            _refSpots = SelectRefElems(block_time);
            return _refSpots.Count > 0;
        }

        public bool UpdateMeltevanTypeWithOnlyReferenceItems(BlockMeltevanType meltevan_type)
        {
            bool refFound = false;
            // Only attributes enabled for the support schedule are filtered or counted. Example:
            // with prepared reference ids {7} and spots 7, empty and 9, only 7 stays. The simple
            // variant would keep the empty one and 9.
            foreach (AttributeValue attr in meltevan_type.Attributes)
            {
                if (!SettingsHelper.IsAttributeEnableForSupportSchedule(attr))
                    continue;

                //Оставляем все ссылочные
                attr.Spots.RemoveAll(x => string.IsNullOrEmpty(x.MeltevanIdRefrence) || !_refSpots.Exists(ref_spot => ref_spot.MeltevanIdRefrence == x.MeltevanIdRefrence));
                if (attr.Spots.Count > 0)
                    refFound = true;
            }
            return refFound;
        }

        /// <summary>
        /// The complement of UpdateMeltevanTypeWithOnlyReferenceItems: drops matched reference spots
        /// and keeps spots with no reference id or one the main block lacks.
        /// </summary>
        public bool UpdateMeltevanTypeWithOnlySimpleItems(BlockMeltevanType meltevan_type)
        {
            bool findSimple = false;
            foreach (AttributeValue attr in meltevan_type.Attributes)
            {
                if (!SettingsHelper.IsAttributeEnableForSupportSchedule(attr))
                    continue;

                // A spot is removed only if it has a reference id and that id is in the prepared
                // list. The result is true if any eligible attribute still has spots.
                attr.Spots.RemoveAll(x => !string.IsNullOrEmpty(x.MeltevanIdRefrence) && _refSpots.Exists(ref_spot => ref_spot.MeltevanIdRefrence == x.MeltevanIdRefrence));
                if (attr.Spots.Count > 0)
                    findSimple = true;
            }
            return findSimple;
        }


        #endregion
        #region Private methods
        private List<SpotElem> SelectRefElems(TimeSpan block_time)
        {
            // A block time with no block in the main schedule gives an empty list instead of an
            // error.
            BlockInfo block_info = _blockInfoManager[block_time];
            if (block_info == null)
                return new List<SpotElem>();

            return block_info.SpotElems.Where(x => !string.IsNullOrEmpty(x.MeltevanIdRefrence)).ToList();
        }

        #endregion

    }
}
