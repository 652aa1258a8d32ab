using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace GarnoLio.Core.Common.Controls
{
    /// <summary>
    /// A named list the user picks from and adds to (courses, categories, collections). List and
    /// Names are read at the same position, so they stay the same length and order.
    /// </summary>
    public interface IEditableList<T>
    {
        ObservableCollection<T> List { get; }

        List<string> Names { get; }

        bool ContainsName(string name);

        /// <summary>
        /// Adds a new item of the given name.
        /// </summary>
        Task CreateItem(string name);
    }
}
