using System;
using System.Threading.Tasks;

using GarnoLio.Core.Common;



namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Helpers for sharing Recipes with other users.
    /// </summary>
    public class RecipeSharing
    {
        #region Fields

        private const string baseServiceUri = "https://recipe-share.example";

        #endregion

        #region Methods

        /// <summary>
        /// A new GUID, shortened, so every call gives a new id.
        /// </summary>
        public static string CreateShareId()
        {
            return GuidUtils.EncodeToShortString(Guid.NewGuid());
        }

        public static string ShareUri(Recipe recipe)
        {
            // A recipe that is not shared has no link, so an empty string is returned instead of a
            // link without an id.
            if (!recipe.IsShared) return string.Empty;

            return string.Format("{0}/recipe/{1}", baseServiceUri, recipe.ShareId);
        }

        /// <summary>
        /// Shares the Recipe with other users.  As a link or as an exported file.
        /// </summary>
        /// <param name="caller">Object that called the method.  Typically a page instance.  Required for platform specific logging.</param>
        /// <param name="recipe">Recipe to share.</param>
        /// <param name="shareRecipeAsLink">True to share as a linked recipe or to false to share as a RKRecipe file.</param>
        public static async Task<Boolean> ShareRecipe(Object caller, Recipe recipe, Boolean shareRecipeAsLink)
        {
            // Sharing as a link needs the licence check, and sharing as a file does not. When the
            // check fails, the method returns before the setting is saved.
            if (shareRecipeAsLink && !await LicensingCore.CanShareRecipe(caller)) return false;

            // Keeps the choice the user last made for sharing as a link or as a file, even for
            // file sharing that adds no share id.
            AppSettings.ShareRecipeAsLink = shareRecipeAsLink;

            // If we are sharing as a link and this recipe isn't yet linked, add a share id.
            if (shareRecipeAsLink && !recipe.IsShared)
            {
                // A share id is made only once. If the recipe is already shared, it keeps its id
                // and its link stays the same.
                await recipe.CreateShareId();
            }

            // Returning true only means the recipe is ready to share; this method does not send
            // anything itself.
            return true;
        }

        /// <summary>
        /// Remove the sharable part of the recipe, makes it a private recipe.
        /// </summary>
        /// <param name="recipe">Recipe to remove sharing.</param>
        public static async Task StopSharing(Recipe recipe)
        {
            await recipe.RemoveShareId();
        }
        
        #endregion
    }
}
