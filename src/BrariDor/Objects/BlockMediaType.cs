/*
 * Serializable block media kinds with explicit values; changing a value changes what gets
 * serialized.
 */
namespace BrariDor.Objects
{
    [System.Serializable]
    public enum BlockMediaType
    {
        UNDEFINED = 0,
        COMMERCIALS = 1,
        NEWS = 2,
        PROGRAM = 4,
        MUSIC = 16,
        BLOCK = 1073741824
    }
}
