/*
 * Keeps one in-memory dictionary, keyed by recipe id, of the line positions ticked in a recipe's
 * ingredients and directions, and applies them to freshly built line lists. The read methods never
 * create an entry, while each toggle creates one if needed and stamps it. Entries leave only
 * through ClearExpiredState, which the caller must invoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarnoLio.Core.Interface.DataModel;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Which ingredients and directions the user has ticked while cooking, per recipe, so the
    /// ticks survive paging and refreshes. A recipe's ticks expire some hours after the last change.
    /// </summary>
    public class RecipeViewStateCollection
    {
        /// <summary>
        /// A recipe last toggled at 09:00 is dropped by any ClearExpiredState call after 21:00.
        /// </summary>
        public static readonly TimeSpan StateExpiryTimeSpan = TimeSpan.FromHours(12);

        private static RecipeViewStateCollection instance;
        /// <summary>
        /// Created on first use; the private constructor leaves this as the only instance.
        /// </summary>
        public static RecipeViewStateCollection Instance => instance ?? (instance = new RecipeViewStateCollection());

        private readonly Dictionary<string, RecipeViewState> states = new Dictionary<string, RecipeViewState>();

        private RecipeViewStateCollection()
        {
        }

        public List<SelectableObject<AttributedString>> GetSelectableScaledIngredients(Recipe recipe, string scale)
        {
            // Ticks are kept by line index, so changing the scale keeps the same positions ticked.
            return ToSelectable(recipe.ScaledIngredientsAsLines(scale), GetState(recipe)?.Ingredients);
        }

        public List<SelectableObject<AttributedString>> GetSelectableDirections(Recipe recipe)
        {
            return ToSelectable(recipe.DirectionsAsLines, GetState(recipe)?.Directions);
        }

        public void ToggleIngredientState(Recipe recipe, int position)
        {
            Toggle(GetOrCreateState(recipe).Ingredients, position);
        }

        public void ToggleDirectionState(Recipe recipe, int position)
        {
            Toggle(GetOrCreateState(recipe).Directions, position);
        }

        /// <summary>
        /// Forgets the ticks of recipes not changed within the expiry time.
        /// </summary>
        public void ClearExpiredState()
        {
            // ToList copies the keys first, because removing from the dictionary while it is
            // enumerated would throw.
            foreach (var id in states.Where(s => DateTime.UtcNow - s.Value.LastChanged > StateExpiryTimeSpan).Select(s => s.Key).ToList())
            {
                states.Remove(id);
            }
        }

        private RecipeViewState GetState(Recipe recipe)
        {
            return states.TryGetValue(recipe.Id, out var state) ? state : null;
        }

        private RecipeViewState GetOrCreateState(Recipe recipe)
        {
            var state = GetState(recipe);
            if (state == null)
            {
                states[recipe.Id] = state = new RecipeViewState();
            }

            // Every toggle refreshes the stamp, so expiry counts from the latest tick, not the
            // first.
            state.LastChanged = DateTime.UtcNow;
            return state;
        }

        private static void Toggle(HashSet<int> ticked, int position)
        {
            // Remove returns false when the position is absent, so one call flips it: toggling
            // position 2 twice leaves it unticked.
            if (!ticked.Remove(position))
            {
                ticked.Add(position);
            }
        }

        private static List<SelectableObject<AttributedString>> ToSelectable(IEnumerable<AttributedString> lines, HashSet<int> ticked)
        {
            var list = lines.ToSelectableObjectList();
            for (int i = 0; i < list.Count; i++)
            {
                // A null set means the recipe has no state yet; ticked positions beyond the list's
                // end are ignored.
                list[i].IsChecked = ticked != null && ticked.Contains(i);
            }

            return list;
        }

        private class RecipeViewState
        {
            public HashSet<int> Ingredients { get; } = new HashSet<int>();

            public HashSet<int> Directions { get; } = new HashSet<int>();

            public DateTime LastChanged { get; set; }
        }
    }
}
