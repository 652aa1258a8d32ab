/*
 * Loads shopping lists from SQLite together with their items. Each call opens its own connection
 * through the ServiceLocator factory and disposes it when done. Both methods attach only items not
 * marked deleted, ordered by Position from highest to lowest and then by Id, in an
 * ObservableCollection. ShoppingListTestData supplies fixed sample data.
 */
using GarnoLio.Core.Common;
using SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    public class ShoppingListRepository : RepositoryBase<ShoppingList, ShoppingListRepository>
    {
        /// <summary>
        /// The predicate filters lists in the query. Items are then fetched in one read and matched
        /// to lists in memory, so there is one item query however many lists match, and none when
        /// no list matches.
        /// </summary>
        public override List<ShoppingList> GetAll(System.Linq.Expressions.Expression<Func<ShoppingList, bool>> predicate)
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                var shoppingLists = new List<ShoppingList>(db.Table<ShoppingList>().Where(predicate));
                if (shoppingLists.Any())
                {
                    // This loads every item row, including deleted rows and rows of unmatched
                    // lists; the per-list and IsDeleted filtering happens in memory below.
                    var shoppingListItems = new List<ShoppingListItem>(db.Table<ShoppingListItem>());
                    foreach (var shoppingList in shoppingLists)
                    {
                        shoppingList.ShoppingListItems = new ObservableCollection<ShoppingListItem>(shoppingListItems
                            .Where(sli => sli.ShoppingListId == shoppingList.Id && !sli.IsDeleted)
                            .OrderByDescending(sli => sli.Position)
                            .ThenBy(sli => sli.Id)
                        );
                    }
                }
                return shoppingLists;
            }
        }

        /// <summary>
        /// Find gives null when no row has this key. That null is returned as is, and the item
        /// query is skipped.
        /// </summary>
        public override ShoppingList GetByPK(object pk)
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                var shoppingList = db.Find<ShoppingList>(pk);
                if (shoppingList != null)
                {
                    // Unlike GetAll, the list and deleted filters here are part of the item query
                    // itself.
                    shoppingList.ShoppingListItems = new ObservableCollection<ShoppingListItem>(
                        db.Table<ShoppingListItem>().Where(sli => sli.ShoppingListId == shoppingList.Id && sli.IsDeleted == false)
                            .OrderByDescending(sli => sli.Position)
                            .ThenBy(sli => sli.Id)
                    );
                }
                return shoppingList;
            }
        }
    }

    /// <summary>
    /// Each getter builds new objects on every read, so changes made to returned data do not
    /// survive to the next read.
    /// </summary>
    public class ShoppingListTestData
    {
        public ObservableCollection<ShoppingList> ShoppingLists
        {
            get
            {
                return new ObservableCollection<ShoppingList>
                {
                    new ShoppingList
                    {
                        Name = "Groceries",
                    },
                };
            }
        }

        public ShoppingList SelectedShoppingList
        {
            get
            {
                return new ShoppingList
                {
                    Name = "Groceries",
                    ShoppingListItems = new ObservableCollection<ShoppingListItem>
                    {
                        new ShoppingListItem
                        {
                            Name = "Bread",
                        },
                        new ShoppingListItem
                        {
                            Name = "Chicken",
                        },
                        new ShoppingListItem
                        {
                            Name = "Tomatoes",
                            IsChecked = true,
                        },
                        new ShoppingListItem
                        {
                            Name = "Cucumber",
                        },
                        new ShoppingListItem
                        {
                            Name = "Plain chocolate digestives with a caramel topping",
                        },
                    }
                };
            }
        }
    }
}
