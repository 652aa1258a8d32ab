namespace GarnoLio.Core.ServiceInterface
{
    /// <summary>
    /// The platform's formatting of recipes; the slot has no members that the core calls.
    /// </summary>
    public interface IRecipeFormatting
    {
    }
}
