/*
 * Adapter contract for moves: a bool-returning move step and a completed-move notice.
 */
namespace GarnoLio.Pages.Adapters
{
    public interface IItemTouchHelperAdapter
    {
        bool OnItemMove(int fromPosition, int toPosition);
        void OnItemMoved(int fromPosition, int toPosition);
    }
}
