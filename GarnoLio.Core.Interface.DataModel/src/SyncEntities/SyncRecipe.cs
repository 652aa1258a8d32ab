/*
 * Data-only shape of a recipe as exchanged with the sync service, inheriting Id, IsDeleted and
 * LastModified from SyncEntityBase. No member has an initializer, so the lists, byte arrays and
 * nullable values stay null until set.
 */
using System;
using System.Collections.Generic;

namespace GarnoLio.Core.Interface.DataModel.SyncEntities
{
    /// <summary>
    /// The synced form of a recipe, with its lists of course, category and collection names, its
    /// linked recipe ids and its photos (Photo first, Photos the additional ones).
    /// </summary>
    public class SyncRecipe : SyncEntityBase
    {
        public string Title { get; set; }
        public string Course { get; set; }
        public List<string> Courses { get; set; }
        public List<string> Categories { get; set; }
        public List<string> Collections { get; set; }
        public string Source { get; set; }
        public string ServingSize { get; set; }
        public int PreparationTime { get; set; }
        public int CookingTime { get; set; }
        public string Ingredients { get; set; }
        public string Directions { get; set; }
        public string Notes { get; set; }
        public int Rating { get; set; }
        public bool IsFavourite { get; set; }
        /// <summary>
        /// Nullable, so a recipe can carry no added date at all.
        /// </summary>
        public DateTime? AddedDate { get; set; }
        /// <summary>
        /// Raw image bytes. Every photo travels inside the recipe itself, so photos add directly to
        /// the message size.
        /// </summary>
        public byte[] Photo { get; set; }
        public List<byte[]> Photos { get; set; }
        public string ShareId { get; set; }
        public List<string> LinkedRecipeIds { get; set; }
        public string NutServingSize { get; set; }
        /// <summary>
        /// The nutrition values are nullable, so an unknown value (null) stays distinct from a real
        /// 0.
        /// </summary>
        public double? NutCalories { get; set; }
        public double? NutTotalFat { get; set; }
        public double? NutSaturatedFat { get; set; }
        public double? NutCholesterol { get; set; }
        public double? NutSodium { get; set; }
        public double? NutTotalCarbohydrate { get; set; }
        public double? NutDietaryFiber { get; set; }
        public double? NutSugars { get; set; }
        public double? NutProtein { get; set; }
    }
}
