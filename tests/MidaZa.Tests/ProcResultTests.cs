/*
 * Checks the summary text that ProcResult builds against the plug-in's own resource strings,
 * before and after blocks are counted.
 */
using System.Resources;
using BrariDor.Objects;
using Xunit;

namespace MidaZa.Tests
{
    public class ProcResultTests
    {
        private static readonly ResourceManager Texts = new ResourceManager("MidaZa.Properties.Resources", typeof(ProcResult).Assembly);

        [Fact]
        public void SummaryCountsProcessedBlocksOfEachCountedType()
        {
            var result = new ProcResult();
            // With nothing counted, the summary is the header followed by the no-blocks text.
            Assert.Equal(Texts.GetString("Processed_Str") + " " + Texts.GetString("NonBlockProcessed_Str"), result.ToString());

            for (int i = 0; i < 3; i++)
                result.AddBlock(BlockMediaType.MUSIC);
            result.AddBlock(BlockMediaType.NEWS);
            result.AddProcBlock(BlockMediaType.MUSIC);
            result.AddProcBlock(BlockMediaType.MUSIC);
            result.AddProcBlockWithAttr(BlockMediaType.MUSIC, "Morning");
            result.AddProcBlockWithAttr(BlockMediaType.MUSIC, "Drive");
            result.AddProcBlock(BlockMediaType.COMMERCIALS);

            Assert.Equal(3, result.BlocksCount[BlockMediaType.MUSIC]);
            Assert.Equal(2, result.BlocksProc[BlockMediaType.MUSIC]);
            Assert.Equal(2, result.BlocksProcWithAttr[BlockMediaType.MUSIC].Count);
            var music = Texts.GetString("Str_Music");
            // Music has 3 blocks counted, 2 processed and 2 with an attribute; the attribute part
            // names Morning, the first one added. The news block (counted but never processed) and
            // the commercials (processed but never counted) add nothing.
            Assert.Equal(Texts.GetString("Processed_Str") + " "
                + string.Format(Texts.GetString("ProcessedStat1_Str"), 2, 3, music) + ", "
                + string.Format(Texts.GetString("ProcessedStat2_Str"), 2, 3, music, "Morning"), result.ToString());
        }
    }
}
