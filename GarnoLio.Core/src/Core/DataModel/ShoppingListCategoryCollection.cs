using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// The shopping list categories that are not hidden, highest position (shown first) first,
    /// kept current from ShoppingListCategory's data-updated event. The fixed Other, All and
    /// Checked categories are not among them.
    /// </summary>
    public class ShoppingListCategoryCollection
    {
        private static ShoppingListCategoryCollection instance;
        public static ShoppingListCategoryCollection Instance => instance ?? (instance = new ShoppingListCategoryCollection());

        public ObservableCollection<ShoppingListCategory> List { get; }

        public event Action CollectionUpdatedEvent;

        private ShoppingListCategoryCollection()
        {
            List = new ObservableCollection<ShoppingListCategory>(Ordered(new ShoppingListCategoryRepository().GetAll(slc => slc.IsDeleted == false && slc.IsHidden == false)));
            ShoppingListCategory.OnDataUpdatedEvent += OnShoppingListCategoryDataUpdated;
        }

        private static IEnumerable<ShoppingListCategory> Ordered(IEnumerable<ShoppingListCategory> shoppingListCategories)
        {
            return shoppingListCategories.OrderByDescending(slc => slc.Position).ThenBy(slc => slc.Id);
        }

        /// <summary>
        /// A copy of List to reorder and hand back to ReorderShoppingListCategories.
        /// </summary>
        public ObservableCollection<ShoppingListCategory> EditableList => new ObservableCollection<ShoppingListCategory>(List);

        /// <summary>
        /// The categories an item can be put in: List, then Other.
        /// </summary>
        public List<ShoppingListCategory> UserSelectableList => List.Concat(new[] { ShoppingListCategoryData.OtherCategory }).ToList();

        public ShoppingListCategory GetById(string id)
        {
            return List.FirstOrDefault(slc => slc.Id == id);
        }

        /// <summary>
        /// Other when no visible category has the id.
        /// </summary>
        public ShoppingListCategory GetShoppingListCategoryByIdOrOther(string id)
        {
            return GetById(id) ?? ShoppingListCategoryData.OtherCategory;
        }

        /// <summary>
        /// Gives the categories positions in the order given, the first shown first and all above
        /// Other, and saves those that changed.
        /// </summary>
        public async Task ReorderShoppingListCategories(IList<ShoppingListCategory> shoppingListCategories)
        {
            var changed = new List<ShoppingListCategory>();
            for (var i = 0; i < shoppingListCategories.Count; i++)
            {
                var position = ShoppingListCategoryData.OtherCategory.Position + shoppingListCategories.Count - i;
                if (shoppingListCategories[i].Position != position)
                {
                    shoppingListCategories[i].Position = position;
                    changed.Add(shoppingListCategories[i]);
                }
            }

            await ShoppingListCategory.SaveAllChanges(changed, true);
            ShoppingListCollection.Instance.CreateShoppingListDisplayItemsForAllLists();
        }

        private void OnShoppingListCategoryDataUpdated(ShoppingListCategory shoppingListCategory, ShoppingListCategory previousShoppingListCategory, bool raiseCollectionUpdatedEvent)
        {
            var existing = List.FirstOrDefault(slc => slc.Id == shoppingListCategory.Id);
            if (existing != null)
            {
                List.Remove(existing);
            }

            if (!shoppingListCategory.IsDeleted && !shoppingListCategory.IsHidden)
            {
                var index = 0;
                while (index < List.Count && List[index].Position > shoppingListCategory.Position)
                {
                    index++;
                }

                List.Insert(index, shoppingListCategory);
            }

            if (raiseCollectionUpdatedEvent)
            {
                CollectionUpdatedEvent?.Invoke();
            }
        }
    }
}
