/*
 * Delegate signatures for text messages, separation warnings carrying UIWarningData, block counts
 * and the current block index.
 */
namespace BrariDor.Objects
{
    public delegate void MeltevanEventHandler(string msg);
    public delegate void MeltevanSeparationWarning(UIWarningData data);
    public delegate void ReceiveBlocksCount(int blockCount);
    public delegate void ReceiveCurrentBlockIndex(int blockIndex);
}
