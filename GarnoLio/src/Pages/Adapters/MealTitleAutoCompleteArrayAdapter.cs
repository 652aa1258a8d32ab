/*
 * Autocomplete source for meal titles. As the user types, SuggestionsFilter searches the recipe
 * collection with the typed text and publishes the matching recipe titles into MatchItems, in the
 * order the search returns them. Count and GetItem then read from that array. Android's Filter
 * runs the search off the UI thread and then calls PublishResults, which replaces the array and
 * notifies the view.
 */
using System;
using System.Linq;

using Android.Views;
using Android.Widget;
using Android.App;
using Android.Content;
using Android.Runtime;

using GarnoLio.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Adapters
{
	public class MealTitleAutoCompleteArrayAdapter : ArrayAdapter
	{
		private Filter filter;
		public string[] MatchItems;

		public MealTitleAutoCompleteArrayAdapter(Activity context, int txtViewResourceId) : base (context, txtViewResourceId)
		{
			this.filter = new SuggestionsFilter(this);
			this.MatchItems = new string[] { };
		}

		public override int Count
		{
			get 
			{ 
				// MatchItems becomes null when PublishResults receives no values, for example
				// after a null constraint; that case shows no rows.
				if (this.MatchItems == null)
				{
					return 0;
				}

				return this.MatchItems.Length; 
			}
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return this.MatchItems[position];
		}

		public override Filter Filter
		{
			get { return this.filter; }
		}

		private class SuggestionsFilter : Filter
		{
			MealTitleAutoCompleteArrayAdapter customAdapter;

			public SuggestionsFilter(MealTitleAutoCompleteArrayAdapter adapter) : base()
			{
				this.customAdapter = adapter;
			}

			protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
			{
				FilterResults results = new FilterResults();

				if (constraint != null)
				{
					// A failing search is swallowed, leaving Values null and Count 0, so the
					// suggestions clear instead of the error escaping the filter.
					try
					{
						string searchTerm = constraint.ToString();
						string[] results1 = RecipeCollection.Instance.SearchRecipesForAllWordsOrderedByTitleMatch(searchTerm).Select(r => r.Title).ToArray();
						// Titles are wrapped as Java strings because FilterResults.Values carries
						// a Java object.
						var matchItems = results1.Select(m => new Java.Lang.String(m)).ToArray();

						results.Values = matchItems;
						results.Count = results1.Length;
					}
					catch (Exception)
					{
					}
				}

				return results;
			}

			protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
			{
				customAdapter.MatchItems = (string[])results.Values;
				customAdapter.NotifyDataSetChanged();
			}
		}
	}
}
