using GarnoLio.Core.ServiceInterface;

namespace GarnoLio.Common
{
    /// <summary>
    /// Android implementation of IRecipeFormatting; the core calls none of its members, so the
    /// platform adds none.
    /// </summary>
    public class RecipeFormatting : IRecipeFormatting
    {
    }
}
