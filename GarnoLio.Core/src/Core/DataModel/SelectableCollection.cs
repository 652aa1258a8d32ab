using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// A choice of which recipes to show: the user's whole library, one of their collections, or
    /// the favourites.
    /// </summary>
    public class SelectableCollection
    {
        public SelectableCollection(CollectionType collectionType, string collection, int recipeCount)
        {
            CollectionType = collectionType;
            Collection = collection;
            RecipeCount = recipeCount;
        }

        public CollectionType CollectionType { get; }

        /// <summary>
        /// The collection's name; empty for the whole library and the favourites.
        /// </summary>
        public string Collection { get; }

        public int RecipeCount { get; }

        public string Description
        {
            get
            {
                if (CollectionType == CollectionType.Favourites)
                {
                    return AppResources.Recipe_Favorites;
                }

                return string.IsNullOrEmpty(Collection) ? AppResources.Recipe_All_recipes : Collection;
            }
        }
    }
}
