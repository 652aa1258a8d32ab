/*
 * Drives a pager that shows a list of recipes through a window of at most three page fragments.
 * CreateInitialRecipes picks the starting recipe and up to two neighbours through
 * RecipeViewDataModel, then sets ItemCount and InitialItemIndex. It must run before the pager
 * reads Count, which stays zero until then. MoveNext and MovePrevious add no pages. Instead they
 * shift recipe data one slot across the three existing fragments, load the freed slot, and
 * remember each recipe's scroll position as it leaves the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Views;

namespace GarnoLio.Pages.Adapters
{
	public class RecipeViewFragmentPagerAdapter : FragmentPagerAdapter
	{
		private readonly int initialRecipeIndex;
		private readonly List<string> recipeIds;
		private readonly List<string> recipeScales;
		/// <summary>
		/// One scroll offset per recipe index, all starting at zero; an entry is written when its
		/// recipe leaves the window and read when it comes back.
		/// </summary>
		private readonly List<int> verticalScrollOffsets;

		public int InitialItemIndex;
		public int ItemCount;

		/// <summary>
		/// Three empty slots until CreateInitialRecipes replaces the array with the pages it built.
		/// </summary>
		public RecipeViewSinglePageView[] RecipeViewSinglePageViews = new RecipeViewSinglePageView[3];

		public RecipeViewFragmentPagerAdapter(FragmentManager p0, int initialRecipeIndex, List<string> recipeIds, List<string> recipeScales) : base(p0)
		{
			this.initialRecipeIndex = initialRecipeIndex;
			this.recipeIds = recipeIds;
			this.recipeScales = recipeScales;

			this.verticalScrollOffsets = new List<int>(new int[recipeIds.Count]);
		}

		public override int Count
		{
			get
			{
				return ItemCount;
			}
		}

		public override Fragment GetItem(int position)
		{
			return RecipeViewSinglePageViews[position];
		}

		/// <summary>
		/// The base method can return a fragment the FragmentManager already holds instead of
		/// calling GetItem, so the slot is overwritten with the fragment actually shown.
		/// </summary>
		public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
		{
			RecipeViewSinglePageView fragment = (RecipeViewSinglePageView)base.InstantiateItem(container, position);

			RecipeViewSinglePageViews[position] = fragment;

			return fragment;
		}

		public void CreateInitialRecipes()
		{
			var recipeViewSinglePageViews = new List<RecipeViewSinglePageView>();

			// Create Current
			Recipe currentRecipe = RecipeViewDataModel.GetCurrentRecipe(initialRecipeIndex,
				recipeIds,
				recipeScales,
				out string currentRecipeScale);

			recipeViewSinglePageViews.Add(new RecipeViewSinglePageView(currentRecipe, currentRecipeScale, initialRecipeIndex));

			// Index of the starting page in the window; each page inserted before it raises this
			// by one.
			InitialItemIndex = 0;

			// Create Previous
			Recipe previousRecipe = RecipeViewDataModel.GetPreviousRecipe(
				initialRecipeIndex,
				recipeIds,
				recipeScales,
				out string previousRecipeScale,
				out int prevIndex);

			if (previousRecipe != null)
			{
				recipeViewSinglePageViews.Insert(0, new RecipeViewSinglePageView(previousRecipe, previousRecipeScale, prevIndex));

				InitialItemIndex++;
			}

			// Create Next
			Recipe nextRecipe = RecipeViewDataModel.GetNextRecipe(
				initialRecipeIndex,
				recipeIds,
				recipeScales,
				out string nextRecipeScale,
				out int nextIndex);

			if (nextRecipe != null)
			{
				recipeViewSinglePageViews.Add(new RecipeViewSinglePageView(nextRecipe, nextRecipeScale, nextIndex));
			}

			// If prev is set, but not next, get prev-1
			if (previousRecipe != null && nextRecipe == null)
			{
				previousRecipe = RecipeViewDataModel.GetPreviousRecipe(
					prevIndex,
					recipeIds,
					recipeScales,
					out previousRecipeScale,
					out prevIndex);

				if (previousRecipe != null)
				{
					recipeViewSinglePageViews.Insert(0, new RecipeViewSinglePageView(previousRecipe, previousRecipeScale, prevIndex));

					InitialItemIndex++;
				}
			}
			else if (nextRecipe != null && previousRecipe == null)
			{
				nextRecipe = RecipeViewDataModel.GetNextRecipe(
					nextIndex,
					recipeIds,
					recipeScales,
					out nextRecipeScale,
					out nextIndex);

				if (nextRecipe != null)
				{
					recipeViewSinglePageViews.Add(new RecipeViewSinglePageView(nextRecipe, nextRecipeScale, nextIndex));
				}
			}

			RecipeViewSinglePageViews = recipeViewSinglePageViews.ToArray();

			ItemCount = recipeViewSinglePageViews.Count;
		}

		public bool MoveNext()
		{
			// Slot 2 holds the last recipe in the window, so the next recipe is looked up from it;
			// on null nothing moves and false is returned.
			Recipe nextRecipe = RecipeViewDataModel.GetNextRecipe(RecipeViewSinglePageViews[2].RecipeIndex,
				recipeIds,
				recipeScales,
				out string newScale,
				out int nextIndex);

			if (nextRecipe != null)
			{
				// Saves the scroll position of the recipe leaving slot 0 before its data is
				// overwritten.
				verticalScrollOffsets[RecipeViewSinglePageViews[0].RecipeIndex] = RecipeViewSinglePageViews[0].ScrollViewerVerticalScrollOffset;

				// Example: slots holding recipes 3, 4 and 5 end up holding 4, 5 and the newly
				// fetched recipe, each scrolled where its recipe was shown before.
				RecipeViewSinglePageViews[0].UpdateDataAndViews(RecipeViewSinglePageViews[1].Recipe, RecipeViewSinglePageViews[1].Scale, RecipeViewSinglePageViews[1].RecipeIndex);
				RecipeViewSinglePageViews[0].ScrollToVerticalOffset(RecipeViewSinglePageViews[1].ScrollViewerVerticalScrollOffset);

				RecipeViewSinglePageViews[1].UpdateDataAndViews(RecipeViewSinglePageViews[2].Recipe, RecipeViewSinglePageViews[2].Scale, RecipeViewSinglePageViews[2].RecipeIndex);
				RecipeViewSinglePageViews[1].ScrollToVerticalOffset(RecipeViewSinglePageViews[2].ScrollViewerVerticalScrollOffset);

				RecipeViewSinglePageViews[2].UpdateDataAndViews(nextRecipe, newScale, nextIndex);
				// Read after slot 2 is updated, so the index is the incoming recipe's and its
				// saved offset is restored, or zero if it never left the window.
				RecipeViewSinglePageViews[2].ScrollToVerticalOffset(verticalScrollOffsets[RecipeViewSinglePageViews[2].RecipeIndex]);

				return true;
			}

			return false;
		}

		public bool MovePrevious()
		{
			// Mirror of MoveNext: looks up the recipe before slot 0, saves slot 2's offset, and
			// shifts data toward slot 2.
			Recipe previousRecipe = RecipeViewDataModel.GetPreviousRecipe(RecipeViewSinglePageViews[0].RecipeIndex,
				recipeIds,
				recipeScales,
				out string newScale,
				out int previousIndex);

			if (previousRecipe != null)
			{
				verticalScrollOffsets[RecipeViewSinglePageViews[2].RecipeIndex] = RecipeViewSinglePageViews[2].ScrollViewerVerticalScrollOffset;

				RecipeViewSinglePageViews[2].UpdateDataAndViews(RecipeViewSinglePageViews[1].Recipe, RecipeViewSinglePageViews[1].Scale, RecipeViewSinglePageViews[1].RecipeIndex);
				RecipeViewSinglePageViews[2].ScrollToVerticalOffset(RecipeViewSinglePageViews[1].ScrollViewerVerticalScrollOffset);

				RecipeViewSinglePageViews[1].UpdateDataAndViews(RecipeViewSinglePageViews[0].Recipe, RecipeViewSinglePageViews[0].Scale, RecipeViewSinglePageViews[0].RecipeIndex);
				RecipeViewSinglePageViews[1].ScrollToVerticalOffset(RecipeViewSinglePageViews[0].ScrollViewerVerticalScrollOffset);

				RecipeViewSinglePageViews[0].UpdateDataAndViews(previousRecipe, newScale, previousIndex);
				RecipeViewSinglePageViews[0].ScrollToVerticalOffset(verticalScrollOffsets[RecipeViewSinglePageViews[0].RecipeIndex]);

				return true;
			}

			return false;
		}
	}
}
