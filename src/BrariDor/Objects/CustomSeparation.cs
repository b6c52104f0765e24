/*
 * Chooses whether separation is by attribute or by title; Attribute is the zero default.
 */
namespace BrariDor.Objects
{ 
    public enum CustomSeparation
    {
        Attribute = 0,
        Title = 1
    }
}
