/*
 * Keeps one shared list of the cookbooks that are not deleted, sorted by name. The list is loaded
 * from the repository on first access and then updated in place whenever a cookbook reports
 * changed data.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// The cookbooks not deleted, by name, loaded once and kept current from Cookbook's
    /// data-updated event.
    /// </summary>
    public class CookbookCollection
    {
        private static CookbookCollection instance;
        public static CookbookCollection Instance => instance ?? (instance = new CookbookCollection());

        public ObservableCollection<Cookbook> List { get; }

        public event Action CollectionUpdatedEvent;

        private CookbookCollection()
        {
            List = new ObservableCollection<Cookbook>(new CookbookRepository().GetAllExceptDeleted().OrderBy(c => c.Name, StringComparer.CurrentCultureIgnoreCase));
            Cookbook.OnCookbookDataUpdatedEvent += (cookbook, previousCookbook, raiseCollectionUpdatedEvent) =>
            {
                // Passes whether the cookbook belongs in the list (it is not deleted) and its name
                // as the sort key; CollectionUpdatedEvent fires only when the sender asks for it.
                NamedEntityList.Update(List, cookbook, c => c.Id, !cookbook.IsDeleted, c => c.Name);
                if (raiseCollectionUpdatedEvent)
                {
                    CollectionUpdatedEvent?.Invoke();
                }
            };
        }

        public Cookbook GetById(string id) => List.FirstOrDefault(c => c.Id == id);
    }
}
