/*
 * Binds shopping list item records to the generic sync client, with batches of up to 10000 records
 * and a watermark kept in AppSettings that also decides between full and dirty-only queuing.
 */
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using System;

namespace GarnoLio.Core.Sync
{
    public class ShoppingListItemSync : EntitySyncClient<GarnoLio.Core.DataModel.ShoppingListItem, SyncShoppingListItem, ShoppingListItemRepository>
    {
        protected override int RequestBatchSize
        {
            get { return 10000; }
        }

        protected override DateTime LastSyncMaxLastModified
        {
            get { return AppSettings.LastShoppingListItemSyncMaxLastModified; }
            set { AppSettings.LastShoppingListItemSyncMaxLastModified = value; }
        }
    }
}
