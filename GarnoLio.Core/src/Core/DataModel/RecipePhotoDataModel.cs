/*
 * Keeps a three-photo window (previous, current, next) over a recipe's Photos list so a viewer can
 * page through it. The constructor fills all three slots from a starting index. MoveNext and
 * MovePrevious shift the window by one, reusing the two photos already held and looking up only
 * the new neighbour. A missing neighbour is stored as a null photo with index -1, and the Has
 * properties read that null.
 */
namespace GarnoLio.Core.DataModel
{
    public class RecipePhotoDataModel
    {
        /// <summary>
        /// Kept so the move methods can look up new neighbours.
        /// </summary>
        private Recipe recipe;
        public int CurrentPhotoIndex { get; set; }
        public byte[] CurrentPhoto { get; set; }
        public int PrevPhotoIndex { get; set; }
        public byte[] PrevPhoto { get; set; }
        public int NextPhotoIndex { get; set; }
        public byte[] NextPhoto { get; set; }

        public bool HasNextPhoto => NextPhoto != null;
        public bool HasPrevPhoto => PrevPhoto != null;

        public RecipePhotoDataModel(Recipe recipe, int initialPhotoIndex)
        {
            this.recipe = recipe;

            CurrentPhoto = GetCurrentPhoto(recipe, initialPhotoIndex);
            CurrentPhotoIndex = initialPhotoIndex;

            PrevPhoto = GetPreviousPhoto(recipe, initialPhotoIndex, out int prevPhotoIndex);
            PrevPhotoIndex = prevPhotoIndex;

            NextPhoto = GetNextPhoto(recipe, initialPhotoIndex, out int nextPhotoIndex);
            NextPhotoIndex = nextPhotoIndex;
        }

        public static byte[] GetCurrentPhoto(Recipe recipe, int photoIndex)
        {
            // The index must lie within Photos, since no bounds check is made here.
            return recipe.Photos[photoIndex];
        }

        public static byte[] GetPreviousPhoto(Recipe recipe, int photoIndex, out int prevPhotoIndex)
        {
            // Index 0 has no previous photo, so it yields null with index -1. Index 2 yields photo
            // 1.
            if (photoIndex > 0)
            {
                prevPhotoIndex = photoIndex - 1;
                return recipe.Photos[photoIndex - 1];
            }
            else
            {
                prevPhotoIndex = -1;
                return null;
            }
        }

        public static byte[] GetNextPhoto(Recipe recipe, int photoIndex, out int nextPhotoIndex)
        {
            // With 3 photos, index 1 gives next index 2. Index 2 is the last one, so it gives null
            // with index -1.
            if (photoIndex < recipe.Photos.Count - 1)
            {
                nextPhotoIndex = photoIndex + 1;
                return recipe.Photos[photoIndex + 1];
            }
            else
            {
                nextPhotoIndex = -1;
                return null;
            }
        }

        /// <summary>
        /// Callers should check HasNextPhoto first. Example with 3 photos, current at 1: previous
        /// becomes 1, current becomes 2, and next becomes null with index -1.
        /// </summary>
        public void MoveNext()
        {
            PrevPhoto = CurrentPhoto;
            PrevPhotoIndex = CurrentPhotoIndex;

            CurrentPhoto = NextPhoto;
            CurrentPhotoIndex = NextPhotoIndex;

            NextPhoto = GetNextPhoto(recipe, CurrentPhotoIndex, out int nextPhotoIndex);
            NextPhotoIndex = nextPhotoIndex;
        }

        /// <summary>
        /// Mirrors MoveNext; callers should check HasPrevPhoto first. With current at 1, next
        /// becomes 1, current becomes 0, and previous becomes null with index -1.
        /// </summary>
        public void MovePrevious()
        {
            NextPhoto = CurrentPhoto;
            NextPhotoIndex = CurrentPhotoIndex;

            CurrentPhoto = PrevPhoto;
            CurrentPhotoIndex = PrevPhotoIndex;

            PrevPhoto = GetPreviousPhoto(recipe, CurrentPhotoIndex, out int prevPhotoIndex);
            PrevPhotoIndex = prevPhotoIndex;
        }
    }
}
