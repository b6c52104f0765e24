using BrariDor.ClassBase;
using BrariDor.Orders;
using MidaZa.Properties;
using System;
using System.Collections.Generic;

namespace BrariDor.Objects
{
    /// <summary>
    /// Tracks one attribute name and a count. The name stays as it was given by the first call for
    /// the block type.
    /// </summary>
    public class BlockAttrRes
    {
        public string AttrName;
        public int Count;
        public BlockAttrRes(string attr)
        {
            AttrName = attr;
            Count = 0;
        }
    }

    public class ProcResult
    {
        public Dictionary<BlockMediaType, Int32> BlocksCount = new Dictionary<BlockMediaType, int>();
        public Dictionary<BlockMediaType, Int32> BlocksProc = new Dictionary<BlockMediaType, int>();
        /// <summary>
        /// Only the attribute name passed first for each block type is kept; later calls with
        /// another name still increase the same count.
        /// </summary>
        public Dictionary<BlockMediaType, BlockAttrRes> BlocksProcWithAttr = new Dictionary<BlockMediaType, BlockAttrRes>();

        public void AddBlock(BlockMediaType blockType)
        {
            if (!BlocksCount.ContainsKey(blockType))
            {
                BlocksCount.Add(blockType, 0);
            }
            BlocksCount[blockType]++;
        }

        public void AddProcBlock(BlockMediaType blockType)
        {
            if (!BlocksProc.ContainsKey(blockType))
            {
                BlocksProc.Add(blockType, 0);
            }
            BlocksProc[blockType]++;
        }

        /// <summary>
        /// If attr differs between calls for the same type, the count combines them under the first
        /// name.
        /// </summary>
        public void AddProcBlockWithAttr(BlockMediaType blockType, string attr)
        {
            if (!BlocksProcWithAttr.ContainsKey(blockType))
            {
                BlocksProcWithAttr.Add(blockType, new BlockAttrRes(attr));
            }
            BlocksProcWithAttr[blockType].Count++;
        }

        /// <summary>
        /// Reports types only from BlocksCount, so processed counts for a type that was never
        /// passed to AddBlock are left out. For example, 3 of 5 music blocks produces one "3 of 5"
        /// entry for that type.
        /// </summary>
        public override string ToString()
        {
            var processed = new List<string>();

            foreach (var block in BlocksCount)
            {
                if (BlocksProc.ContainsKey(block.Key))
                {
                    var res = String.Format(Resources.ProcessedStat1_Str, BlocksProc[block.Key], block.Value, NamesUtil.GetBlockName(block.Key));
                    processed.Add(res);
                }

                if (BlocksProcWithAttr.ContainsKey(block.Key))
                {
                    var attr_res = String.Format(Resources.ProcessedStat2_Str, BlocksProcWithAttr[block.Key].Count, block.Value, NamesUtil.GetBlockName(block.Key), BlocksProcWithAttr[block.Key].AttrName);
                    processed.Add(attr_res);
                }
            }

            // When nothing was counted, the text says that no blocks were processed, rather than
            // giving an empty list.
            if (BlocksCount.Count == 0)
            {
                processed.Add(Resources.NonBlockProcessed_Str);
            }

            return String.Format("{0} {1}", Resources.Processed_Str, String.Join(", ", processed.ToArray()));
        }
    }
}
