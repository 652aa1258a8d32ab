/*
 * Four page rotations; an unset value defaults to Zero, the first member.
 */
namespace GarnoLio.Core.Interface.DataModel
{
    public enum ScanPageRotation
    {
        Zero,
        Ninety,
        OneEighty,
        TwoSeventy
    }
}
