/*
 * Counts blocks per media type as they are seen, processed, or processed with an attribute, and
 * turns those tallies into one summary line built from resource templates. Callers call AddBlock
 * for every block and one of the AddProc methods for each block handled; ToString reads the three
 * dictionaries together, keyed by block type.
 */
using System;
using System.Collections.Generic;

using Solrovan.AirSchedule;
using BrariDor.DataAccess;

namespace BrariDor.Objects
{
    /// <summary>
    /// Pairs an attribute name with a counter that starts at zero and is raised by
    /// ProcResult.AddProcBlockWithAttr.
    /// </summary>
    public class BlockAttrRes
    {
        public string AttrName;
        public Int32 Count;
        public BlockAttrRes(string attr)
        {
            AttrName = attr;
            Count = 0;
        }
    }

    public class ProcResult
    {
		public Dictionary<BlockMediaType, Int32> BlocksCount = new Dictionary<BlockMediaType, Int32>();
		public Dictionary<BlockMediaType, Int32> BlocksProc = new Dictionary<BlockMediaType, Int32>();
        /// <summary>
        /// The attribute name stored for a type is the one passed on the first call; later calls
        /// with another name only raise the count under the first name.
        /// </summary>
        public Dictionary<BlockMediaType, BlockAttrRes> BlocksProcWithAttr = new Dictionary<BlockMediaType, BlockAttrRes>();

		public void AddBlock(BlockMediaType blockType)
		{
			// The first sighting creates a zero entry, so three calls with the same type leave a
			// count of 3.
			if (!BlocksCount.ContainsKey(blockType))
				BlocksCount.Add(blockType, 0);
			BlocksCount[blockType]++;
		}

		public void AddProcBlock(BlockMediaType blockType)
		{
			if (!BlocksProc.ContainsKey(blockType))
				BlocksProc.Add(blockType, 0);
			BlocksProc[blockType]++;
        }

        public void AddProcBlockWithAttr(BlockMediaType blockType, string attr)
        {
            if (!BlocksProcWithAttr.ContainsKey(blockType))
                BlocksProcWithAttr.Add(blockType, new BlockAttrRes(attr));
            BlocksProcWithAttr[blockType].Count++;
        }

        public override string ToString()
        {
            List<string> strList = new List<string>();

            // Only types recorded through AddBlock are reported, so a type that was processed but
            // never added is left out of the text.
            foreach (var pair in BlocksCount)
            {
                if (BlocksProc.ContainsKey(pair.Key))
                {
                    string blockStr = String.Format(global::MidaZa.Properties.Resources.ProcessedStat1_Str,
                        BlocksProc[pair.Key], pair.Value, NamesUtil.GetBlockName(pair.Key));
                    strList.Add(blockStr);
                }

                if (BlocksProcWithAttr.ContainsKey(pair.Key))
                {
                    string blockStr = String.Format(global::MidaZa.Properties.Resources.ProcessedStat2_Str,
                        BlocksProcWithAttr[pair.Key].Count, pair.Value, NamesUtil.GetBlockName(pair.Key), BlocksProcWithAttr[pair.Key].AttrName);
                    strList.Add(blockStr);
                }
            }

            // With no blocks at all, a single "none processed" entry stands in for the list.
            if (BlocksCount.Count == 0)
                strList.Add(global::MidaZa.Properties.Resources.NonBlockProcessed_Str);

            // Entries are joined with ", " after the prefix, so two entries give "prefix a, b".
            return String.Format("{0} {1}", global::MidaZa.Properties.Resources.Processed_Str,
                String.Join(", ", strList.ToArray()));
        }
    }
}
