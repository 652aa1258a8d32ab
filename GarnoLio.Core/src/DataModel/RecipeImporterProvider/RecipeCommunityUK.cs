/*
 * Applies the recipecommunity.com.au parsing unchanged to recipecommunity.co.uk, overriding only
 * Host.
 */
namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class RecipeCommunityUK : RecipeCommunityAu
    {
        public override string Host { get { return "recipecommunity.co.uk"; } }
    }
}
