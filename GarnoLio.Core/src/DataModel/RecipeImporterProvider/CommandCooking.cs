/*
 * Reuses CookingProfessionally's parsing unchanged, only matching a different host.
 */
namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class CommandCooking : CookingProfessionally
    {
        public override string Host => "commandcooking.com";
    }
}
