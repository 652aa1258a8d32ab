/*
 * Shows one recipe as seven swipeable tabs, each a nested fragment subclass held by a ViewPager
 * and mirrored by a TabLayout. The recipe, its scale string and the zoom level all live on the
 * host activity, which every fragment casts to RecipeViewPage and reads through the base
 * fragment's properties. OnCreate must run before any other member, because it builds the tab list
 * and finds viewPager and tabLayout on the activity. The Update methods walk the activity's
 * fragment manager and call each fragment's public refresh methods. Each fragment's OnCreateView
 * calls the same per-tab overrides, so first display and later refreshes share one code path.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Text.Util;
using Android.Support.V4.View;
using Android.Support.Design.Widget;

using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Common;
using GarnoLio.Pages.Adapters;

using AppResources = Localization.Core.AppResources;

namespace GarnoLio.Pages.Views
{
	/// <summary>
	/// The UI behavior for viewing a Recipe - the display of its content
	/// is separated into different fragments representing tabs for 
	/// Overview, Ingredients, and other moral equivalents of a _fill-in-the-blank_ recipe 
	/// notepad, memo, or index card.
	/// 
	/// In this case, the ViewPager's adapter is a FragmentTabPagerAdapter.
	/// 
	/// This behavior also supports refreshing the displayed recipe when its
	/// serving scale changes.
	/// </summary>
	public class RecipeViewTabbedPageView : IRecipeViewPageView
	{
		/// <summary>
		/// Host activity; supplies the support fragment manager used by every update method and the
		/// views that OnCreate looks up.
		/// </summary>
		Android.Support.V7.App.AppCompatActivity activity;

		FragmentTabPagerAdapter viewPagerAdapter;
		ViewPager viewPager;
		TabLayout tabLayout;
		/// <summary>
		/// Order of this list is the tab order; GetRecipeViewTabId and UpdateLinkedRecipes
		/// translate between tab positions and indices into it.
		/// </summary>
		List<FragmentTab> fragmentTabs;

		public int LayoutResourceId => Resource.Layout.fragment_recipe_pageview;

		public RecipeViewTabbedPageView(Android.Support.V7.App.AppCompatActivity activity)
		{
			this.activity = activity;
		}

		public void OnCreate()
		{
			// Seven tabs, each owning its fragment instance; titles come from localized resources.
			fragmentTabs = new List<FragmentTab>()
			{
				new FragmentTab  { Title = AppResources.Recipe_Overview, Fragment = new OverviewFragment () },
				new FragmentTab  { Title = AppResources.Recipe_Ingredients, Fragment = new IngredientsFragment () },
				new FragmentTab  { Title = AppResources.Recipe_Directions, Fragment = new DirectionsFragment () },
				new FragmentTab  { Title = AppResources.Recipe_Notes, Fragment = new NotesFragment () },
				new FragmentTab  { Title = AppResources.Recipe_Nutrition, Fragment = new NutritionFragment () },
				new FragmentTab  { Title = AppResources.Recipe_Photos, Fragment = new PhotosFragment () },
				new FragmentTab  { Title = AppResources.Recipe_Linked_recipes, Fragment = new LinkedRecipesFragment () },
			};

			// The adapter receives the same list instance, so pager positions line up with
			// fragmentTabs indices.
			viewPagerAdapter = new FragmentTabPagerAdapter(activity.SupportFragmentManager, fragmentTabs);

			viewPager = activity.FindViewById<ViewPager>(Resource.Id.viewPager);
			viewPager.Adapter = viewPagerAdapter;
			// With seven tabs this is 6, so the pager keeps every page's fragment alive instead of
			// only the neighbours of the current page; the broadcast updates below reach a tab
			// only if its fragment is in the fragment manager.
			viewPager.OffscreenPageLimit = fragmentTabs.Count - 1;

			tabLayout = activity.FindViewById<TabLayout> (Resource.Id.tabLayout);
			// Builds the tabs from the pager's pages, so a tab position equals a page position and
			// an index into fragmentTabs.
			tabLayout.SetupWithViewPager(viewPager);
		}

		public RecipeViewTabId GetRecipeViewTabId()
		{
			// Every fragment in the list derives from RecipeViewBaseFragment, so the cast succeeds
			// here; Overview is only the fallback for a null cast result.
			return (fragmentTabs[tabLayout.SelectedTabPosition].Fragment as RecipeViewBaseFragment)?.RecipeViewTabId ?? RecipeViewTabId.Overview;
		}

		public void OnStop()
		{
			// Frees the overview photo bitmap when the activity stops; the null-conditional makes
			// this a no-op if no OverviewFragment is in the manager.
			activity.SupportFragmentManager.Fragments.OfType<OverviewFragment>().FirstOrDefault()?.DisposeImage();
		}

		public void UpdateFromRecipe()
		{
			// The guard skips the loop when the manager reports a null fragment list.
			if (activity.SupportFragmentManager.Fragments != null)
			{
				// OfType keeps only the recipe tabs, so any other fragment the manager holds is
				// skipped.
				foreach (var fragment in activity.SupportFragmentManager.Fragments.OfType<RecipeViewBaseFragment>())
				{
					fragment.UpdateFragmentFromRecipe();
				}
			}
		}

		/// <summary>
		/// Each tab's override decides which sizes it changes; only the list tabs (ingredients,
		/// directions, notes) apply the zoomed size.
		/// </summary>
		public void UpdateFontSizes()
		{
			if (activity.SupportFragmentManager.Fragments != null)
			{
				foreach (var fragment in activity.SupportFragmentManager.Fragments.OfType<RecipeViewBaseFragment>())
				{
					fragment.UpdateFontSizes();
				}
			}
		}

		/// <summary>
		/// Only these two tabs read Scale, so a scale change refreshes just them; First throws
		/// InvalidOperationException if either fragment is not in the manager.
		/// </summary>
		public void UpdateScale()
		{
			activity.SupportFragmentManager.Fragments.OfType<OverviewFragment>().First().UpdateFragmentFromRecipe();
			activity.SupportFragmentManager.Fragments.OfType<IngredientsFragment>().First().UpdateFragmentFromRecipe();
		}

		public void UpdateLinkedRecipes()
		{
			// Refreshes the linked-recipes grid first, then switches to that tab so the user sees
			// the change.
			activity.SupportFragmentManager.Fragments.OfType<LinkedRecipesFragment>().First().UpdateFragmentFromRecipe();

			// Looks the tab up by fragment type rather than a fixed index, so reordering
			// fragmentTabs does not break the selection.
			int index = fragmentTabs.IndexOf(fragmentTabs.First(ft => ft.Fragment is LinkedRecipesFragment));
			tabLayout.GetTabAt(index).Select();
		}

		/// <summary>
		/// Shared base for all tabs: gives access to the host activity's recipe, scale and zoom,
		/// and exposes the two refresh entry points that the outer class calls.
		/// </summary>
		abstract class RecipeViewBaseFragment : Android.Support.V4.App.Fragment
		{
			/// <summary>
			/// Base sizes in scale-independent pixels; the zoomed properties add an offset to them.
			/// </summary>
			protected const int MediumFontSizeSP = 14;
			protected const int LargeFontSizeSP = 22;

			/// <summary>
			/// Zoom offset is ZoomScaleFactor * ZoomLevel / 3 in integer arithmetic, e.g. ZoomLevel
			/// 1 gives 20/3 = 6, so medium 20 and large 28; ZoomLevel 2 gives 40/3 = 13, medium 27;
			/// ZoomLevel -1 truncates toward zero to -6, medium 8.
			/// </summary>
			const int ZoomScaleFactor = 20;

			/// <summary>
			/// Identifies the tab to callers such as GetRecipeViewTabId without a type test.
			/// </summary>
			public abstract RecipeViewTabId RecipeViewTabId { get; }

			/// <summary>
			/// The Recipe object to display; if not loaded, calls to load from the database.
			/// </summary>
			public Recipe Recipe
			{
				get
				{
					// The as-cast yields null if the host is not a RecipeViewPage, and the next
					// line would then throw; every fragment here assumes that host.
					var recipeViewPage = Activity as RecipeViewPage;
					if (recipeViewPage.Recipe == null)
					{
						// Loads lazily on first access, so whichever tab reads Recipe first
						// triggers the load and later reads reuse the activity's copy.
						recipeViewPage.LoadRecipe();
					}

					return recipeViewPage.Recipe;
				}
			}

			/// <summary>
			/// A string representation of the current scale.
			/// </summary>
			public string Scale => (Activity as RecipeViewPage).Scale;

			/// <summary>
			/// Current zoom level that determines font size adjustment.
			/// </summary>
			public int ZoomLevel => (Activity as RecipeViewPage).ZoomLevel;

			/// <summary>
			/// The currently adjusted medium font size, based on zoom.
			/// </summary>
			protected float ZoomedMediumFontSizeSP => MediumFontSizeSP + (ZoomScaleFactor * ZoomLevel / 3);

			/// <summary>
			/// The currently adjusted large font size, based on zoom.
			/// </summary>
			protected float ZoomedLargeFontSizeSP => LargeFontSizeSP + (ZoomScaleFactor * ZoomLevel / 3);

			/// <summary>
			/// Uses Fragment.View, which is null until OnCreateView has returned; callers reach
			/// only fragments already in the manager.
			/// </summary>
			public void UpdateFragmentFromRecipe()
			{
				UpdateFragmentFromRecipe(View);
			}

			public void UpdateFontSizes()
			{
				UpdateFontSizes(View);
			}

			/// <summary>
			/// Pinch gestures from the list views are forwarded to the activity, which owns
			/// ZoomLevel and afterwards drives UpdateFontSizes.
			/// </summary>
			protected void OnZoomBegan()
			{
				(Activity as RecipeViewPage).OnZoomBegan();
			}

			protected void OnZoom(float scaleFactor)
			{
				(Activity as RecipeViewPage).OnZoom(scaleFactor);
			}

			/// <summary>
			/// The overrides take the view explicitly because OnCreateView calls them before
			/// returning, when the View property is not yet set.
			/// </summary>
			protected abstract void UpdateFragmentFromRecipe(View view);
			protected abstract void UpdateFontSizes(View view);
		}


		/// <summary>
		/// Summary tab: title, categories, collections, source, serving size with scale, times,
		/// last meal, rating and the main photo.
		/// </summary>
		class OverviewFragment : RecipeViewBaseFragment
		{
			/// <summary>
			/// The photo panel is a square whose side equals the screen width; the same value is
			/// the target size when decoding the photo.
			/// </summary>
			int displayPhotoSizePixels => UI.ScreenWidthPixels;

			public override RecipeViewTabId RecipeViewTabId => RecipeViewTabId.Overview;

			public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
			{
				base.OnCreateView(inflater, container, savedInstanceState);

				// attachToRoot is false because the ViewPager attaches the returned view itself.
				View view = inflater.Inflate(Resource.Layout.fragment_recipe_overview, container, false);
				// Static captions are set once here; UpdateFragmentFromRecipe touches only values
				// that depend on the recipe.
				view.FindViewById<TextView>(Resource.Id.lblSource).Text = AppResources.Recipe_Source;
				view.FindViewById<TextView>(Resource.Id.lblServingSize).Text = AppResources.Recipe_Serving_size;
				view.FindViewById<TextView>(Resource.Id.lblPrepTime).Text = AppResources.Recipe_Prep_time;
				view.FindViewById<TextView>(Resource.Id.lblCookTime).Text = AppResources.Recipe_Cook_time;
				view.FindViewById<TextView>(Resource.Id.lblLastMeal).Text = AppResources.Recipe_Last_meal;

				// Fills the values before fixing sizes, both on the local view, since View is
				// still null.
				UpdateFragmentFromRecipe(view);
				UpdateFontSizes(view);

				// Forces the photo panel to a width-by-width square regardless of the layout's own
				// dimensions.
				var pnlPhoto = (View)view.FindViewById<FrameLayout>(Resource.Id.pnlPhoto);
				var ppParams = pnlPhoto.LayoutParameters;
				ppParams.Width = displayPhotoSizePixels;
				ppParams.Height = displayPhotoSizePixels;
				pnlPhoto.LayoutParameters = ppParams;

				var txtScale = (View)view.FindViewById<TextView>(Resource.Id.txtScale);
				// Tapping the scale text opens the scale dialog through txtScale_Click.
				txtScale.Click += txtScale_Click;

				var scrollView = view.FindViewById<ScrollView>(Resource.Id.scroll);

				// Posting defers the scroll to a later turn of the main thread's message queue,
				// after the view has been returned and attached, so scrollView.Bottom reflects a
				// laid-out view.
				new Handler().Post(() =>
				{
					scrollView.ScrollTo(0, scrollView.Bottom);
				});

				return view;
			}

			protected override void UpdateFragmentFromRecipe(View view)
			{
				view.FindViewById<TextView>(Resource.Id.txtTitle).Text = Recipe.Title;
				view.FindViewById<TextView>(Resource.Id.txtCourseAndCategories).Text = Recipe.CourseAndCategoriesList;

				view.FindViewById<TextView>(Resource.Id.txtCollections).Text = Recipe.CollectionsList;
				// Collections row collapses entirely when the recipe belongs to no collection.
				view.FindViewById<TextView>(Resource.Id.txtCollections).Visibility = Recipe.Collections.Any() ? ViewStates.Visible : ViewStates.Gone;

				if (Utils.IsValidHttpUrl(Recipe.Source))
				{
					// Auto-linking is applied when Text is assigned, so the mask is set before the
					// source text below.
					view.FindViewById<TextView>(Resource.Id.txtSource).AutoLinkMask = MatchOptions.WebUrls;
				}

				view.FindViewById<TextView>(Resource.Id.txtSource).Text = Recipe.Source;
				// Serving size is computed for the current scale string; an empty result hides the
				// row on the next line.
				view.FindViewById<TextView>(Resource.Id.txtServingSize).Text = Recipe.ScaledServingSize(Scale);
				view.FindViewById<TextView>(Resource.Id.txtServingSize).Visibility = !String.IsNullOrEmpty(Recipe.ScaledServingSize(Scale)) ? ViewStates.Visible : ViewStates.Gone;
				// Serving size and scale label switch to bold whenever the scale is not the
				// default, signalling that amounts are scaled.
				view.FindViewById<TextView>(Resource.Id.txtServingSize).SetTypeface(null, RecipeScaler.IsDefaultScale(Scale) ? TypefaceStyle.Normal : TypefaceStyle.Bold);
				view.FindViewById<TextView>(Resource.Id.txtScale).SetTypeface(null, RecipeScaler.IsDefaultScale(Scale) ? TypefaceStyle.Normal : TypefaceStyle.Bold);
				view.FindViewById<TextView>(Resource.Id.txtScale).Text = RecipeScaler.AdjustServingSizeLabel(Scale);
				view.FindViewById<TextView>(Resource.Id.txtPrepTime).Text = Formatting.FormatTime(Recipe.PreparationTime);
				view.FindViewById<TextView>(Resource.Id.txtCookTime).Text = Formatting.FormatTime(Recipe.CookingTime);
				view.FindViewById<TextView>(Resource.Id.txtLastMeal).Text = Recipe.LastMealDate;
				// Label and value hide together when there is no last-meal date, so no empty
				// caption remains.
				view.FindViewById<TextView>(Resource.Id.lblLastMeal).Visibility = !String.IsNullOrEmpty(Recipe.LastMealDate)
					? ViewStates.Visible : ViewStates.Gone;
				view.FindViewById<TextView>(Resource.Id.txtLastMeal).Visibility = !String.IsNullOrEmpty(Recipe.LastMealDate)
					? ViewStates.Visible : ViewStates.Gone;
				// Rating is cast to float because RatingBar.Rating is a float.
				view.FindViewById<RatingBar>(Resource.Id.ratingBar).Rating = (float)Recipe.Rating;

				var imageView = view.FindViewById<ImageView>(Resource.Id.imageView);
				// With a photo, it is decoded at the display size and the placeholder overlay is
				// hidden; without one, the recipe's default image is shown with the overlay.
				if (Recipe.Photo != null)
				{
					imageView.SetImageViewBitmapFromData(Recipe.Photo, displayPhotoSizePixels, Bitmap.Config.Argb8888);
					// Invisible, not Gone, so the overlay keeps its space in the layout.
					view.FindViewById<LinearLayout>(Resource.Id.lblNoPhoto).Visibility = ViewStates.Invisible;
				}
				else
				{
					imageView.SetImageBitmap((Bitmap)Recipe.DefaultLargeImage);
					view.FindViewById<LinearLayout>(Resource.Id.lblNoPhoto).Visibility = ViewStates.Visible;
				}
			}

			public void DisposeImage()
			{
				// Called from the outer OnStop; relies on View being non-null and the image view
				// holding a BitmapDrawable.
				var imageView = View.FindViewById<ImageView>(Resource.Id.imageView);

				// The default large image is not owned by this view, so it is left alone; only a
				// bitmap decoded from the recipe's photo is recycled.
				if ((imageView.Drawable as BitmapDrawable).Bitmap != (Bitmap)Recipe.DefaultLargeImage)
				{
					imageView.RecycleBitmap();
				}
			}

			protected override void UpdateFontSizes(View view)
			{
				// Overview sizes use the fixed constants, so zooming does not change this tab.
				view.FindViewById<TextView>(Resource.Id.txtTitle).SetTextSize(Android.Util.ComplexUnitType.Sp,
					LargeFontSizeSP);

				view.FindViewById<TextView>(Resource.Id.txtCourseAndCategories).SetTextSize(Android.Util.ComplexUnitType.Sp,
					MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtCollections).SetTextSize(Android.Util.ComplexUnitType.Sp,
					MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblSource).SetTextSize(Android.Util.ComplexUnitType.Sp, 
					MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtSource).SetTextSize(Android.Util.ComplexUnitType.Sp, 
					MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblServingSize).SetTextSize(Android.Util.ComplexUnitType.Sp, 
					MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtServingSize).SetTextSize(Android.Util.ComplexUnitType.Sp, 
					MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblPrepTime).SetTextSize(Android.Util.ComplexUnitType.Sp, 
					MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtPrepTime).SetTextSize(Android.Util.ComplexUnitType.Sp, 
					MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblCookTime).SetTextSize(Android.Util.ComplexUnitType.Sp, 
					MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtCookTime).SetTextSize(Android.Util.ComplexUnitType.Sp, 
					MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblLastMeal).SetTextSize(Android.Util.ComplexUnitType.Sp, 
					MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtLastMeal).SetTextSize(Android.Util.ComplexUnitType.Sp, 
					MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtScale).SetTextSize(Android.Util.ComplexUnitType.Sp, 
					MediumFontSizeSP);
			}

			void txtScale_Click(object sender, EventArgs e)
			{
				// Opens the scale dialog with the recipe's serving size and the current scale
				// string.
				RecipeScaleDialog.Show(Activity, Recipe.ServingSize, Scale, true);
			}
		}

		/// <summary>
		/// Ingredients tab: a tappable list whose items reflect the current scale and a per-item
		/// state kept outside the fragment.
		/// </summary>
		class IngredientsFragment : RecipeViewBaseFragment
		{
			public override RecipeViewTabId RecipeViewTabId => RecipeViewTabId.Ingredients;

			/// <summary>
			/// Rebuilt on every read from the shared RecipeViewStateCollection for this recipe and
			/// the current scale, so it always reflects the latest toggles.
			/// </summary>
			public List<SelectableObject<Core.Interface.DataModel.AttributedString>> SelectableScaledIngredients =>
				RecipeViewStateCollection.Instance.GetSelectableScaledIngredients(Recipe, Scale);

			public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
			{
				base.OnCreateView(inflater, container, savedInstanceState);

				View view = inflater.Inflate(Resource.Layout.fragment_recipe_ingredients, container, false);

				// Item taps toggle ingredient state; pinch events go to the activity's zoom
				// handling.
				ScaleListView ingredientsListView = view.FindViewById<ScaleListView>(Resource.Id.lsvItems);
				ingredientsListView.ItemClick += Ingredients_ItemClick;
				ingredientsListView.ScaleBeganEvent += OnZoomBegan;
				ingredientsListView.ScaleEvent += OnZoom;

				UpdateFragmentFromRecipe(view);

				return view;
			}

			void Ingredients_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
			{
				// Toggles the stored state at the tapped position, then rebuilds the list so the
				// adapter shows the new state.
				RecipeViewStateCollection.Instance.ToggleIngredientState(Recipe, e.Position);

				var adapter = ((ListView)sender).Adapter as RecipeIngredientsAdapter;
				adapter.UpdateDataSet(SelectableScaledIngredients);
			}

			protected override void UpdateFragmentFromRecipe(View view)
			{
				UpdateAdapter(view);
			}

			void UpdateAdapter(View view)
			{
				var ingredientsList = view.FindViewById<ListView>(Resource.Id.lsvItems);
				// The adapter is created once, on the first call from OnCreateView, with the
				// current zoomed size; later calls only replace its data.
				if (ingredientsList.Adapter == null)
				{
					ingredientsList.Adapter = new RecipeIngredientsAdapter(view.Context, SelectableScaledIngredients,
						Android.Util.ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
				}
				else
				{
					(ingredientsList.Adapter as RecipeIngredientsAdapter).UpdateDataSet(SelectableScaledIngredients);
				}
			}

			/// <summary>
			/// Depends on the adapter created in OnCreateView; applies the zoomed medium size to
			/// the list items.
			/// </summary>
			protected override void UpdateFontSizes(View view)
			{
				(view.FindViewById<ListView>(Resource.Id.lsvItems).Adapter as RecipeIngredientsAdapter)
					.UpdateTextSize(Android.Util.ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
			}
		}

		/// <summary>
		/// Directions tab: same pattern as ingredients, but its list does not depend on scale.
		/// </summary>
		class DirectionsFragment : RecipeViewBaseFragment
		{
			public override RecipeViewTabId RecipeViewTabId => RecipeViewTabId.Directions;

			/// <summary>
			/// Recomputed on each read from the shared state collection, carrying each step's
			/// toggled state.
			/// </summary>
			public List<SelectableObject<Core.Interface.DataModel.AttributedString>> SelectableDirections =>
				RecipeViewStateCollection.Instance.GetSelectableDirections(Recipe);

			public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
			{
				base.OnCreateView(inflater, container, savedInstanceState);

				View view = inflater.Inflate(Resource.Layout.fragment_recipe_directions, container, false);

				ScaleListView directionsListView = view.FindViewById<ScaleListView>(Resource.Id.lsvItems);
				directionsListView.ItemClick += Directions_ItemClick;
				directionsListView.ScaleBeganEvent += OnZoomBegan;
				directionsListView.ScaleEvent += OnZoom;

				UpdateFragmentFromRecipe(view);

				return view;
			}

			void Directions_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
			{
				// Same toggle-then-refresh order as ingredients: update the stored state by
				// position, then hand the adapter a fresh list.
				RecipeViewStateCollection.Instance.ToggleDirectionState(Recipe, e.Position);

				var adapter = ((ListView)sender).Adapter as RecipeDirectionsAdapter;
				adapter.UpdateDataSet(SelectableDirections);
			}

			protected override void UpdateFragmentFromRecipe(View view)
			{
				UpdateAdapter(view);
			}

			void UpdateAdapter(View view)
			{
				var directionsList = view.FindViewById<ListView>(Resource.Id.lsvItems);
				// First call creates the adapter with the zoomed size; later calls swap in a new
				// data set.
				if (directionsList.Adapter == null)
				{
					directionsList.Adapter = new RecipeDirectionsAdapter(view.Context, SelectableDirections, Android.Util.ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
				}
				else
				{
					(directionsList.Adapter as RecipeDirectionsAdapter).UpdateDataSet(SelectableDirections);
				}
			}

			/// <summary>
			/// Applies the zoomed medium size through the existing adapter.
			/// </summary>
			protected override void UpdateFontSizes(View view)
			{
				(view.FindViewById<ListView>(Resource.Id.lsvItems).Adapter as RecipeDirectionsAdapter)
					.UpdateTextSize(Android.Util.ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
			}
		}

		/// <summary>
		/// Notes tab: the recipe's notes split into lines, shown read-only.
		/// </summary>
		class NotesFragment : RecipeViewBaseFragment
		{
			public override RecipeViewTabId RecipeViewTabId => RecipeViewTabId.Notes;

			public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
			{
				base.OnCreateView(inflater, container, savedInstanceState);

				View view = inflater.Inflate(Resource.Layout.fragment_recipe_notes, container, false);

				// Only pinch events are wired; notes have no tap handler or stored per-line state.
				ScaleListView notesListView = view.FindViewById<ScaleListView>(Resource.Id.lsvItems);
				notesListView.ScaleBeganEvent += OnZoomBegan;
				notesListView.ScaleEvent += OnZoom;

				UpdateFragmentFromRecipe(view);

				return view;
			}

			protected override void UpdateFragmentFromRecipe(View view)
			{
				UpdateAdapter(view);
			}

			void UpdateAdapter(View view)
			{
				var noteslist = view.FindViewById<ListView>(Resource.Id.lsvItems);
				if (noteslist.Adapter == null)
				{
					// NotesAsLines is materialized into a new list on each refresh and passed to
					// the adapter.
					noteslist.Adapter = new RecipeNotesAdapter(view.Context, Recipe.NotesAsLines.ToList(), 
						Android.Util.ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
				}
				else
				{
					(noteslist.Adapter as RecipeNotesAdapter).UpdateDataSet(Recipe.NotesAsLines.ToList());
				}
			}

			/// <summary>
			/// Same zoomed medium size as the other list tabs.
			/// </summary>
			protected override void UpdateFontSizes(View view)
			{
				(view.FindViewById<ListView>(Resource.Id.lsvItems).Adapter as RecipeNotesAdapter).UpdateTextSize
					(Android.Util.ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
			}
		}

		/// <summary>
		/// Nutrition facts tab: a label, value and unit per nutrient, with rows hidden when the
		/// recipe lacks that value.
		/// </summary>
		class NutritionFragment : RecipeViewBaseFragment
		{
			public override RecipeViewTabId RecipeViewTabId => RecipeViewTabId.Nutrition;

			public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
			{
				base.OnCreateView(inflater, container, savedInstanceState);
				var view = inflater.Inflate(Resource.Layout.fragment_recipe_nutrition, container, false);

				// Localized captions and unit strings are set once at creation; only values and
				// visibility change on refresh.
				view.FindViewById<TextView>(Resource.Id.lblAmountPerServing).Text = AppResources.Recipe_Amount_per_serving;
				view.FindViewById<TextView>(Resource.Id.lblNutritionServingSize).Text = AppResources.Recipe_Nutrition_Serving_size;

				view.FindViewById<TextView>(Resource.Id.lblCalories).Text = AppResources.Recipe_Calories;
				view.FindViewById<TextView>(Resource.Id.lblTotalFat).Text = AppResources.Recipe_Total_Fat;
				view.FindViewById<TextView>(Resource.Id.lblSaturatedFat).Text = AppResources.Recipe_Saturated_Fat;
				view.FindViewById<TextView>(Resource.Id.lblCholesterol).Text = AppResources.Recipe_Cholesterol;
				view.FindViewById<TextView>(Resource.Id.lblSodium).Text = AppResources.Recipe_Sodium;
				view.FindViewById<TextView>(Resource.Id.lblTotalCarbohydrate).Text = AppResources.Recipe_Total_Carbohydrate;
				view.FindViewById<TextView>(Resource.Id.lblDietaryFiber).Text = AppResources.Recipe_Dietary_Fiber;
				view.FindViewById<TextView>(Resource.Id.lblSugars).Text = AppResources.Recipe_Sugars;
				view.FindViewById<TextView>(Resource.Id.lblProtein).Text = AppResources.Recipe_Protein;

				// Unit captions come from the shared NutritionFormat instance.
				view.FindViewById<TextView>(Resource.Id.lblCaloriesUnit).Text = NutritionFormat.Instance.CaloriesUnit;
				view.FindViewById<TextView>(Resource.Id.lblTotalFatUnit).Text = NutritionFormat.Instance.TotalFatUnit;
				view.FindViewById<TextView>(Resource.Id.lblSaturatedFatUnit).Text = NutritionFormat.Instance.SaturatedFatUnit;
				view.FindViewById<TextView>(Resource.Id.lblCholesterolUnit).Text = NutritionFormat.Instance.CholesterolUnit;
				view.FindViewById<TextView>(Resource.Id.lblSodiumUnit).Text = NutritionFormat.Instance.SodiumUnit;
				view.FindViewById<TextView>(Resource.Id.lblTotalCarbohydrateUnit).Text = NutritionFormat.Instance.TotalCarbohydrateUnit;
				view.FindViewById<TextView>(Resource.Id.lblDietaryFiberUnit).Text = NutritionFormat.Instance.DietaryFiberUnit;
				view.FindViewById<TextView>(Resource.Id.lblSugarsUnit).Text = NutritionFormat.Instance.SugarsUnit;
				view.FindViewById<TextView>(Resource.Id.lblProteinUnit).Text = NutritionFormat.Instance.ProteinUnit;

				// Fills values and visibility, then sets sizes, on the local view.
				UpdateFragmentFromRecipe(view);
				UpdateFontSizes(view);

				return view;
			}

			protected override void UpdateFragmentFromRecipe(View view)
			{
				// Nutrition serving size is shown as stored, not scaled by the recipe scale.
				view.FindViewById<TextView>(Resource.Id.txtServingSize).Text = Recipe.NutServingSize;

				// Each nullable value is formatted by NutritionFormat.FormatNutritionValue; hiding
				// empty rows is done below by SetNutritionVisibility.
				view.FindViewById<TextView>(Resource.Id.txtCalories).Text = NutritionFormat.FormatNutritionValue(Recipe.NutCalories);
				view.FindViewById<TextView>(Resource.Id.txtTotalFat).Text = NutritionFormat.FormatNutritionValue(Recipe.NutTotalFat);
				view.FindViewById<TextView>(Resource.Id.txtSaturatedFat).Text = NutritionFormat.FormatNutritionValue(Recipe.NutSaturatedFat);
				view.FindViewById<TextView>(Resource.Id.txtCholesterol).Text = NutritionFormat.FormatNutritionValue(Recipe.NutCholesterol);
				view.FindViewById<TextView>(Resource.Id.txtSodium).Text = NutritionFormat.FormatNutritionValue(Recipe.NutSodium);
				view.FindViewById<TextView>(Resource.Id.txtTotalCarbohydrate).Text = NutritionFormat.FormatNutritionValue(Recipe.NutTotalCarbohydrate);
				view.FindViewById<TextView>(Resource.Id.txtDietaryFiber).Text = NutritionFormat.FormatNutritionValue(Recipe.NutDietaryFiber);
				view.FindViewById<TextView>(Resource.Id.txtSugars).Text = NutritionFormat.FormatNutritionValue(Recipe.NutSugars);
				view.FindViewById<TextView>(Resource.Id.txtProtein).Text = NutritionFormat.FormatNutritionValue(Recipe.NutProtein);

				// The heading shows only when the recipe has any nutrition data.
				view.FindViewById<TextView>(Resource.Id.lblAmountPerServing).Visibility = Recipe.HasNutrition ? ViewStates.Visible : ViewStates.Gone;

				// The serving-size row uses the string overload, which has no unit caption; the
				// other rows pass a nullable number and a unit id.
				SetNutritionVisibility(Recipe.NutServingSize, view, Resource.Id.lblNutritionServingSize, Resource.Id.txtServingSize);
				SetNutritionVisibility(Recipe.NutCalories, view, Resource.Id.lblCalories, Resource.Id.txtCalories, Resource.Id.lblCaloriesUnit);
				SetNutritionVisibility(Recipe.NutTotalFat, view, Resource.Id.lblTotalFat, Resource.Id.txtTotalFat, Resource.Id.lblTotalFatUnit);
				SetNutritionVisibility(Recipe.NutSaturatedFat, view, Resource.Id.lblSaturatedFat, Resource.Id.txtSaturatedFat, Resource.Id.lblSaturatedFatUnit);
				SetNutritionVisibility(Recipe.NutCholesterol, view, Resource.Id.lblCholesterol, Resource.Id.txtCholesterol, Resource.Id.lblCholesterolUnit);
				SetNutritionVisibility(Recipe.NutSodium, view, Resource.Id.lblSodium, Resource.Id.txtSodium, Resource.Id.lblSodiumUnit);
				SetNutritionVisibility(Recipe.NutTotalCarbohydrate, view, Resource.Id.lblTotalCarbohydrate, Resource.Id.txtTotalCarbohydrate, Resource.Id.lblTotalCarbohydrateUnit);
				SetNutritionVisibility(Recipe.NutDietaryFiber, view, Resource.Id.lblDietaryFiber, Resource.Id.txtDietaryFiber, Resource.Id.lblDietaryFiberUnit);
				SetNutritionVisibility(Recipe.NutSugars, view, Resource.Id.lblSugars, Resource.Id.txtSugars, Resource.Id.lblSugarsUnit);
				SetNutritionVisibility(Recipe.NutProtein, view, Resource.Id.lblProtein, Resource.Id.txtProtein, Resource.Id.lblProteinUnit);
			}

			protected override void UpdateFontSizes(View view)
			{
				// Fixed medium size for every label, value and unit; this tab does not follow
				// zoom.
				view.FindViewById<TextView>(Resource.Id.lblAmountPerServing).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblNutritionServingSize).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblCalories).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblTotalFat).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblSaturatedFat).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblCholesterol).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblSodium).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblTotalCarbohydrate).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblDietaryFiber).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblSugars).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblProtein).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);

				view.FindViewById<TextView>(Resource.Id.txtServingSize).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtCalories).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtTotalFat).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtSaturatedFat).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtCholesterol).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtSodium).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtTotalCarbohydrate).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtDietaryFiber).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtSugars).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.txtProtein).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);

				view.FindViewById<TextView>(Resource.Id.lblCaloriesUnit).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblTotalFatUnit).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblSaturatedFatUnit).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblCholesterolUnit).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblSodiumUnit).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblTotalCarbohydrateUnit).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblDietaryFiberUnit).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblSugarsUnit).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
				view.FindViewById<TextView>(Resource.Id.lblProteinUnit).SetTextSize(Android.Util.ComplexUnitType.Sp, MediumFontSizeSP);
			}

			/// <summary>
			/// Empty or null text hides both label and value; Gone removes them from the layout so
			/// the rows close up.
			/// </summary>
			void SetNutritionVisibility(string value, View view, int labelId, int amountId)
			{
				var visibility = !string.IsNullOrEmpty(value) ? ViewStates.Visible : ViewStates.Gone;
				view.FindViewById<TextView>(labelId).Visibility = visibility;
				view.FindViewById<TextView>(amountId).Visibility = visibility;
			}

			/// <summary>
			/// A null value hides label, amount and unit together; any value, including zero, shows
			/// all three.
			/// </summary>
			void SetNutritionVisibility(double? value, View view, int labelId, int amountId, int unitId)
			{
				var visibility = value.HasValue ? ViewStates.Visible : ViewStates.Gone;
				view.FindViewById<TextView>(labelId).Visibility = visibility;
				view.FindViewById<TextView>(amountId).Visibility = visibility;
				view.FindViewById<TextView>(unitId).Visibility = visibility;
			}
		}

		/// <summary>
		/// Photos tab: a grid of the recipe's photos; tapping one asks the activity to show it.
		/// </summary>
		class PhotosFragment : RecipeViewBaseFragment
		{
			public override RecipeViewTabId RecipeViewTabId => RecipeViewTabId.Photos;

			public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
			{
				base.OnCreateView(inflater, container, savedInstanceState);

				View view = inflater.Inflate(Resource.Layout.fragment_recipe_photos, container, false);

				// Only taps are wired; the grid takes no zoom gestures.
				GridView photosGridView = view.FindViewById<GridView>(Resource.Id.grdItems);
				photosGridView.ItemClick += RecipePhoto_ItemClick;

				UpdateFragmentFromRecipe(view);

				return view;
			}

			/// <summary>
			/// The grid's position indexes Recipe.Photos directly because the adapter is built from
			/// that same list.
			/// </summary>
			void RecipePhoto_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
			{
				(Activity as RecipeViewPage).ShowRecipePhoto(Recipe.Photos[e.Position]);
			}

			protected override void UpdateFragmentFromRecipe(View view)
			{
				UpdateRecipePhotosAdapter(view);
			}

			void UpdateRecipePhotosAdapter(View view)
			{
				var photosList = view.FindViewById<GridView>(Resource.Id.grdItems);
				// Created once from Recipe.Photos, then refreshed with the current list on later
				// updates.
				if (photosList.Adapter == null)
				{
					photosList.Adapter = new RecipePhotosAdapter(view.Context, Recipe.Photos);
				}
				else
				{
					(photosList.Adapter as RecipePhotosAdapter).UpdateDataSet(Recipe.Photos);
				}
			}

			/// <summary>
			/// Nothing to resize: the grid shows images only.
			/// </summary>
			protected override void UpdateFontSizes(View view)
			{
			}
		}

		/// <summary>
		/// Linked recipes tab: a small-size grid of related recipes, with tap to open and long
		/// press to unlink.
		/// </summary>
		class LinkedRecipesFragment : RecipeViewBaseFragment
		{
			public override RecipeViewTabId RecipeViewTabId => RecipeViewTabId.LinkedRecipes;

			public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
			{
				base.OnCreateView(inflater, container, savedInstanceState);

				View view = inflater.Inflate(Resource.Layout.fragment_recipe_linked, container, false);

				// Tap opens the linked recipe; long press offers the unlink menu anchored at the
				// pressed cell.
				GridView linkedRecipesList = view.FindViewById<GridView>(Resource.Id.grdItems);
				linkedRecipesList.ItemClick += GridView_ItemClick;
				linkedRecipesList.ItemLongClick += GridView_ItemLongClick;

				UpdateFragmentFromRecipe(view);

				return view;
			}

			/// <summary>
			/// Position maps straight into Recipe.LinkedRecipes, matching the list the adapter was
			/// built from.
			/// </summary>
			void GridView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
			{
				(Activity as RecipeViewPage).ViewRecipe(Recipe.LinkedRecipes[e.Position]);
			}

			/// <summary>
			/// Passes the pressed item's view so the activity can anchor the context menu to it.
			/// </summary>
			void GridView_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
			{
				(Activity as RecipeViewPage).ShowUnlinkRecipeContextMenu(e.View, Recipe.LinkedRecipes[e.Position]);
			}

			protected override void UpdateFragmentFromRecipe(View view)
			{
				UpdateLinkedRecipesAdapter(view);
			}

			void UpdateLinkedRecipesAdapter(View view)
			{
				var linkedRecipesList = view.FindViewById<GridView>(Resource.Id.grdItems);

				// First call builds the adapter from the linked recipes wrapped as selectable
				// objects; later calls rebuild that wrapped list and swap it in.
				if (linkedRecipesList.Adapter == null)
				{
					linkedRecipesList.Adapter = new RecipeListAdapter(view.Context, Recipe.LinkedRecipes.ToSelectableObjectList(), RecipeListViewSize.Small);
				}
				else
				{
					(linkedRecipesList.Adapter as RecipeListAdapter).UpdateDataSet(Recipe.LinkedRecipes.ToSelectableObjectList());
				}
			}

			/// <summary>
			/// Nothing to resize: the grid's item size is fixed at Small.
			/// </summary>
			protected override void UpdateFontSizes(View view)
			{
			}
		}
	}
}
