/*
 * Repository for ShoppingListCategory rows, relying entirely on RepositoryBase.
 */
using GarnoLio.Core.Interface.DataModel;
using Sqlite.Core;

namespace GarnoLio.Core.DataModel
{
    public class ShoppingListCategoryRepository : RepositoryBase<ShoppingListCategory, ShoppingListCategoryRepository>
    {
    }
}
