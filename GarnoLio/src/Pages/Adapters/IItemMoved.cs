namespace GarnoLio.Pages.Adapters
{
    /* An interface to pass as a callback where the target item has moved. */
    public interface IItemMoved
    {
        /// <summary>
        /// Reports an item's move from one adapter position to another.
        /// </summary>
        void Moved(int from, int to);
    }
}
