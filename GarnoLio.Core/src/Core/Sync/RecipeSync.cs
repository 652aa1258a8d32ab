using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using System;

namespace GarnoLio.Core.Sync
{
    public class RecipeSync : EntitySyncClient<Recipe, SyncRecipe, RecipeRepository>
    {
        // Recipe request limited to 100 records because of possibility long delay 
        // before service client gets response due to batch size of the response
        // in slowest case.
        protected override int RequestBatchSize
        {
            // Any change to this value also changes how many round trips a large local change set
            // needs.
            get { return 100; }
        }

        protected override DateTime LastSyncMaxLastModified
        {
            // Stored per entity so a first recipe sync can send all recipes without resending
            // other entity types.
            get { return AppSettings.LastRecipeSyncMaxLastModified; }
            set { AppSettings.LastRecipeSyncMaxLastModified = value; }
        }
    }
}
