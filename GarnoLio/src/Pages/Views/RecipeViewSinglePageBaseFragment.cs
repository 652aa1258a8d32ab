/*
 * A support-library fragment that adds nothing beyond a parameterless constructor.
 */
using Android.Support.V4.App;

namespace GarnoLio.Pages.Views
{
    public class RecipeViewSinglePageBaseFragment : Fragment
    {
        public RecipeViewSinglePageBaseFragment()
        {
        }
    }
}
