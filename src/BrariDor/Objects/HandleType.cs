/*
 * Selects full, binary or advanced handling, with FullHandle as the zero default.
 */
namespace BrariDor.Objects
{
    public enum HandleType
    {
        FullHandle = 0,
        BinaryHandle = 1,
        AdvancedHandle = 2
    }
}
