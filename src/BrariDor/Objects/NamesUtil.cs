/*
 * Maps a block media type to its localized display name from the MidaZa resources; any other type
 * yields an empty string.
 */
namespace BrariDor.Objects
{
    public class NamesUtil
    {

        public NamesUtil() {
        
        }

        public static string GetBlockName(BlockMediaType blockType)
        {
            switch (blockType)
            {
                case BlockMediaType.COMMERCIALS:
                    return global::MidaZa.Properties.Resources.Str_Advertising;
                    
                case BlockMediaType.NEWS:
                    return global::MidaZa.Properties.Resources.Str_News;
                case BlockMediaType.PROGRAM:
                    return global::MidaZa.Properties.Resources.Str_Program;
                case BlockMediaType.MUSIC:
                    return global::MidaZa.Properties.Resources.Str_Music;

                case BlockMediaType.BLOCK:
                    return global::MidaZa.Properties.Resources.Str_Block;
                default:
                    return "";
            }
        }
    }
}
