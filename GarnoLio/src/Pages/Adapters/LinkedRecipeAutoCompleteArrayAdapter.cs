/*
 * Supplies recipe-title suggestions to an auto-complete text box. The filter runs the typed text
 * through the shared recipe collection's search, together with the recipe given to the
 * constructor, and hands the matching titles back as filter results. Publishing those results
 * replaces MatchItems and refreshes the list. Count and GetItem read MatchItems, not the base
 * ArrayAdapter's own item storage.
 */
using Android.App;
using Android.Widget;
using System.Linq;

namespace GarnoLio.Pages.Adapters
{
    public class LinkedRecipeAutoCompleteArrayAdapter : ArrayAdapter
    {
        private Filter filter;
        public string[] MatchItems;

        public LinkedRecipeAutoCompleteArrayAdapter(Activity context, int txtViewResourceId, Core.DataModel.Recipe recipe) :
                base(context, txtViewResourceId)
        {
            this.filter = new SuggestionsFilter(this, recipe);
            // Starts empty so Count reports no suggestions before the first filter pass.
            this.MatchItems = new string[0];
        }

        private class SuggestionsFilter : Filter
        {
            LinkedRecipeAutoCompleteArrayAdapter customAdapter;
            private Core.DataModel.Recipe recipe;

            public SuggestionsFilter(LinkedRecipeAutoCompleteArrayAdapter adapter, Core.DataModel.Recipe recipe)
            {
                this.customAdapter = adapter;
                this.recipe = recipe;
            }

            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                FilterResults filterResults = new FilterResults();
                // With no text, or if the search throws, the results stay empty with a count of
                // zero.
                if (constraint != null)
                {
                    try
                    {   
                        string cleanedConstraint = constraint.ToString();
                        // The search receives the raw typed text along with the recipe held by
                        // this filter, and only the titles of the returned recipes are kept.
                        string[] matchItems = Core.DataModel.RecipeCollection.Instance.SearchRecipesForAllWordsOrderedByTitleMatchExcludingLinkedRecipes(cleanedConstraint, recipe)
                            .Select(r => r.Title).ToArray();

                        // Titles are wrapped as Java strings because FilterResults carries Java
                        // objects.
                        var matches = matchItems.Select(m => new Java.Lang.String(m)).ToArray();
                        filterResults.Values = matches;
                        filterResults.Count = matchItems.Length;
                    }
                    catch { }
                }

                return filterResults;
            }

            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                // This replaces the whole suggestion set. Count guards against MatchItems being
                // null, so an empty result still gives zero rows.
                this.customAdapter.MatchItems = (string[])results.Values;
                this.customAdapter.NotifyDataSetChanged();
            }
        }

        public override int Count
        {
            get { return this.MatchItems != null ? this.MatchItems.Length : 0; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // The position must be below Count; the title string itself is returned as the item.
            return this.MatchItems[position];
        }

        public override Filter Filter
        {
            get
            {
                return this.filter;
            }
        }
    }
}
