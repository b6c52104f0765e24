/*
 * Delegate signatures for checking a schedule pack name, validating an edited string, and sending
 * text.
 */
using BrariDor.Objects;

namespace BrariDor.Forms
{
    public delegate bool CheckPackName(SchedulePack pack);

    public delegate bool CheckString(object sender, string sString, EditStringItemForm.EditType editType);
    public delegate void SendTextEvent(string evt);
}
