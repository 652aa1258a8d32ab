/*
 * Repository for ShoppingListCategoryItem rows; all of its behaviour comes from RepositoryBase.
 */
using GarnoLio.Core.Interface.DataModel;
using Sqlite.Core;

namespace GarnoLio.Core.DataModel
{
    public class ShoppingListCategoryItemRepository : RepositoryBase<ShoppingListCategoryItem, ShoppingListCategoryItemRepository>
    {
    }
}
