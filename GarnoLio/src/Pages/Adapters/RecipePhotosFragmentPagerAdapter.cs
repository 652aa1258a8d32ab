/*
 * Pages through a recipe's photos using a window of at most three fragments. CreateInitialPhotos
 * must run before the pager reads Count. It fills the window with the starting photo and its
 * neighbours and sets InitialItemIndex to the starting photo's slot. MoveNext and MovePrevious
 * keep the same three fragments and shift photo data through them instead of adding pages, so the
 * page count stays fixed while the photo indices move. InstantiateItem records the fragments the
 * FragmentManager actually returns, so later shifts update the live fragments.
 */
using AndroidX.Fragment.App;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Views;

namespace GarnoLio.Pages.Adapters;

public class RecipePhotosFragmentPagerAdapter : FragmentPagerAdapter
{
    private readonly Recipe recipe;
    private readonly int initialPhotoIndex;

    public int InitialItemIndex;
    public int ItemCount;
    /// <summary>
    /// Replaced wholesale by CreateInitialPhotos with an array of one to three views.
    /// </summary>
    public RecipePhotoSinglePageView[] RecipePhotoSinglePageViews = new RecipePhotoSinglePageView[3];

    public RecipePhotosFragmentPagerAdapter(FragmentManager p0, Recipe recipe, int initialPhotoIndex) : base(p0)
    {
        this.recipe = recipe;
        this.initialPhotoIndex = initialPhotoIndex;
    }

    /// <summary>
    /// Zero until CreateInitialPhotos has run.
    /// </summary>
    public override int Count => ItemCount;

    public override Fragment GetItem(int position)
    {
        return RecipePhotoSinglePageViews[position];
    }

    public override Java.Lang.Object InstantiateItem(global::Android.Views.ViewGroup container, int position)
    {
        // The base class may return a fragment restored by the FragmentManager rather than the
        // array entry, so the slot is overwritten with the live one.
        RecipePhotoSinglePageView createdFragment = (RecipePhotoSinglePageView)base.InstantiateItem(container, position);
        RecipePhotoSinglePageViews[position] = createdFragment;
        return createdFragment;
    }

    public void CreateInitialPhotos()
    {
        List<RecipePhotoSinglePageView> result = new List<RecipePhotoSinglePageView>();

        // Example: if the start photo has no previous photo, the window becomes start, next,
        // next-after, with InitialItemIndex 0. If it has no next photo, the window becomes
        // previous-of-previous, previous, start, with InitialItemIndex 2.
        byte[] currentPhoto = RecipePhotoDataModel.GetCurrentPhoto(recipe, initialPhotoIndex);
        result.Add(new RecipePhotoSinglePageView(currentPhoto, initialPhotoIndex));
        InitialItemIndex = 0;

        byte[] previousPhoto = RecipePhotoDataModel.GetPreviousPhoto(recipe, initialPhotoIndex, out int previousPhotoIndex);
        if (previousPhoto != null)
        {
            result.Insert(0, new RecipePhotoSinglePageView(previousPhoto, previousPhotoIndex));
            InitialItemIndex += 1;
        }
        byte[] nextPhoto = RecipePhotoDataModel.GetNextPhoto(recipe, initialPhotoIndex, out int nextPhotoIndex);
        if (nextPhoto != null)
        {
            result.Add(new RecipePhotoSinglePageView(nextPhoto, nextPhotoIndex));
        }
        // Tops the window up to three from whichever side still has photos, so that a middle slot
        // exists for shifting.
        if ((previousPhoto != null) && (nextPhoto == null))
        {
            previousPhoto = RecipePhotoDataModel.GetPreviousPhoto(recipe, previousPhotoIndex, out previousPhotoIndex);
            if (previousPhoto != null)
            {
                result.Insert(0, new RecipePhotoSinglePageView(previousPhoto, previousPhotoIndex));
                InitialItemIndex += 1;
            }
        }
        else if ((nextPhoto != null) && (previousPhoto == null))
        {
            nextPhoto = RecipePhotoDataModel.GetNextPhoto(recipe, nextPhotoIndex, out nextPhotoIndex);
            if (nextPhoto != null)
            {
                result.Add(new RecipePhotoSinglePageView(nextPhoto, nextPhotoIndex));
            }
        }

        RecipePhotoSinglePageViews = result.ToArray();
        ItemCount = result.Count;
    }

    public bool MoveNext()
    {
        // Requires a full three-slot window; slot 2 must hold the last photo shown.
        byte[] nextPhoto = RecipePhotoDataModel.GetNextPhoto(recipe, RecipePhotoSinglePageViews[2].PhotoIndex, out int nextPhotoIndex);
        if (nextPhoto != null)
        {
            // Copies run from left to right so that each slot is read before it is overwritten.
            RecipePhotoSinglePageViews[0].UpdateDataAndViews(RecipePhotoSinglePageViews[1].Photo, RecipePhotoSinglePageViews[1].PhotoIndex);
            RecipePhotoSinglePageViews[1].UpdateDataAndViews(RecipePhotoSinglePageViews[2].Photo, RecipePhotoSinglePageViews[2].PhotoIndex);
            RecipePhotoSinglePageViews[2].UpdateDataAndViews(nextPhoto, nextPhotoIndex);
            return true;
        }

        return false;
    }

    public bool MovePrevious()
    {
        byte[] previousPhoto = RecipePhotoDataModel.GetPreviousPhoto(recipe, RecipePhotoSinglePageViews[0].PhotoIndex, out int previousPhotoIndex);
        if (previousPhoto != null)
        {
            // This is the mirror of MoveNext, so the copies run from right to left for the same
            // reason.
            RecipePhotoSinglePageViews[2].UpdateDataAndViews(RecipePhotoSinglePageViews[1].Photo, RecipePhotoSinglePageViews[1].PhotoIndex);
            RecipePhotoSinglePageViews[1].UpdateDataAndViews(RecipePhotoSinglePageViews[0].Photo, RecipePhotoSinglePageViews[0].PhotoIndex);
            RecipePhotoSinglePageViews[0].UpdateDataAndViews(previousPhoto, previousPhotoIndex);
            return true;
        }

        return false;
    }
}
