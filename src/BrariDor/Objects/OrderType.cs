/*
 * Chooses ordering by process or by position; ProcessOrder is the zero default.
 */
namespace BrariDor.Objects
{
    public enum OrderType
    {
        ProcessOrder = 0,
        PositionOrder = 1
    }
}
