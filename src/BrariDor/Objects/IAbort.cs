/*
 * Contract for objects that expose a readable and settable Abort flag.
 */
namespace BrariDor.Objects
{
    public interface IAbort
    {
        bool Abort { get; set; }
    }
}
