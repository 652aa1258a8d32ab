using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// The names known to belong to a shopping list category, so that items typed or added from a
    /// recipe are grouped under it; kept current from ShoppingListCategoryItem's data-updated
    /// event.
    /// </summary>
    public class ShoppingListCategoryItemCollection
    {
        private static ShoppingListCategoryItemCollection instance;
        public static ShoppingListCategoryItemCollection Instance => instance ?? (instance = new ShoppingListCategoryItemCollection());

        private static readonly Regex LeadingNumericToken = new Regex(@"^\s*[\d\u00BC-\u00BE\u2150-\u215E]+([.,/\-][\d]+)*\s*", RegexOptions.Compiled);

        private static readonly Regex WordSeparator = new Regex(@"[^\p{L}\p{N}']+", RegexOptions.Compiled);

        public List<ShoppingListCategoryItem> List { get; }

        private ShoppingListCategoryItemCollection()
        {
            List = new ShoppingListCategoryItemRepository().GetAll(slci => slci.IsDeleted == false);
            ShoppingListCategoryItem.OnDataUpdatedEvent += OnShoppingListCategoryItemDataUpdated;
        }

        /// <summary>
        /// The name without a leading quantity: "2 apples" gives "apples", "1/2 lemon" gives
        /// "lemon".
        /// </summary>
        public static string RemoveLeadingNumericToken(string name)
        {
            return LeadingNumericToken.Replace(name ?? string.Empty, string.Empty).Trim();
        }

        /// <summary>
        /// The known item with this name, ignoring case and a leading quantity; null when there is
        /// none.
        /// </summary>
        public ShoppingListCategoryItem GetExactShoppingListCategoryItemByName(string name)
        {
            var itemName = RemoveLeadingNumericToken(name);
            return List.FirstOrDefault(slci => string.Equals(slci.Name, itemName, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// The category of the known item with this name; otherwise that of the longest known name
        /// whose words all appear in order in the name ("2 large red apples" matches "red apples"
        /// before "apples"); otherwise Other. Items the user typed win over default ones of the
        /// same length. Hidden items and categories are not matched.
        /// </summary>
        public ShoppingListCategory GetNearestShoppingListCategoryByName(string name)
        {
            var exact = GetExactShoppingListCategoryItemByName(name);
            if (exact != null && !exact.IsHidden)
            {
                return ShoppingListCategoryCollection.Instance.GetShoppingListCategoryByIdOrOther(exact.ShoppingListCategoryId);
            }

            var words = Words(name);
            var nearest = List
                .Where(slci => !slci.IsHidden && ShoppingListCategoryCollection.Instance.GetById(slci.ShoppingListCategoryId) != null)
                .Select(slci => new { Item = slci, Words = Words(slci.Name) })
                .Where(c => c.Words.Length > 0 && ContainsSequence(words, c.Words))
                .OrderByDescending(c => c.Words.Length)
                .ThenByDescending(c => c.Item.IsUserItem)
                .ThenByDescending(c => c.Item.UsedCount)
                .Select(c => c.Item)
                .FirstOrDefault();

            return nearest != null
                ? ShoppingListCategoryCollection.Instance.GetShoppingListCategoryByIdOrOther(nearest.ShoppingListCategoryId)
                : ShoppingListCategoryData.OtherCategory;
        }

        /// <summary>
        /// Names of the known items starting with the text (ignoring case), the most used first.
        /// </summary>
        public IEnumerable<string> GetAutoSuggestItems(string text)
        {
            var start = RemoveLeadingNumericToken(text);
            return List
                .Where(slci => !slci.IsHidden && slci.Name.StartsWith(start, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(slci => slci.UsedCount)
                .ThenBy(slci => slci.Name, StringComparer.CurrentCultureIgnoreCase)
                .Select(slci => slci.Name);
        }

        private static string[] Words(string text)
        {
            return WordSeparator.Split((text ?? string.Empty).ToLowerInvariant()).Where(w => w.Length > 0).ToArray();
        }

        private static bool ContainsSequence(string[] words, string[] sequence)
        {
            for (var start = 0; start + sequence.Length <= words.Length; start++)
            {
                if (sequence.Select((w, i) => words[start + i] == w).All(m => m))
                {
                    return true;
                }
            }

            return false;
        }

        private void OnShoppingListCategoryItemDataUpdated(ShoppingListCategoryItem shoppingListCategoryItem, ShoppingListCategoryItem previousShoppingListCategoryItem, bool raiseCollectionUpdatedEvent)
        {
            List.RemoveAll(slci => slci.Id == shoppingListCategoryItem.Id);
            if (!shoppingListCategoryItem.IsDeleted)
            {
                List.Add(shoppingListCategoryItem);
            }
        }
    }
}
