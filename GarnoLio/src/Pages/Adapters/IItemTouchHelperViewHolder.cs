/*
 * View holder contract for being selected and for having that state cleared.
 */
namespace GarnoLio.Pages.Adapters
{
    public interface IItemTouchHelperViewHolder
    {
        void OnItemSelected();
        void OnItemClear();
    }
}
