/*
 * Runs one sync for the entity types flagged on a queue item and bundles every flagged type into a
 * single service call per round. All per-type clients are built first, and each takes a snapshot
 * of its local changes. The loop then asks each flagged client for its next batch, sends the
 * combined request, and feeds each part of the reply back to the same client. Rounds repeat while
 * any client reports more work. Afterwards each flagged client's PostProcess runs against the last
 * round's response, and its result fills the matching flag on the returned SyncResult.
 */
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace GarnoLio.Core.Sync
{
    public class SyncClient
    {
        public async Task<SyncResult> Sync(SyncQueueItem syncQueueItem, CancellationToken cancellationToken)
        {
            // Each container class knows how to query for local changes and how to request changes from sync service.
            var recipeSync = new RecipeSync();

            // Every client is built, and so queries its repository, even for types the queue item
            // did not request. Records that become dirty after this point are not queued in this
            // run.
            var shoppingListCategorySync = new ShoppingListCategorySync();
            var shoppingListCategoryItemSync = new ShoppingListCategoryItemSync();
            var shoppingListSync = new ShoppingListSync();
            var shoppingListItemSync = new ShoppingListItemSync();

            var mealSync = new MealSync();
            var courseSync = new CourseSync();
            var categorySync = new CategorySync();
            var collectionSync = new CollectionSync();
            var mealTypeSync = new MealTypeSync();
            var mealPlannerSync = new MealPlannerSync();
            var cookbookSync = new CookbookSync();

            bool moreChangesFound;
            SyncResponse syncResponse;
            do
            {
                // A fresh request is built each round, and the part for any type that is not
                // flagged stays unset.
                var request = new SyncRequest();

                if (syncQueueItem.RecipeSyncRequested)
                    request.RecipeSyncEntityRequest = recipeSync.GetRequest(cancellationToken);

                // One flag drives all four shopping list types together.
                if (syncQueueItem.ShoppingListSyncRequested)
                {
                    request.ShoppingListCategorySyncEntityRequest = shoppingListCategorySync.GetRequest(cancellationToken);
                    request.ShoppingListCategoryItemSyncEntityRequest = shoppingListCategoryItemSync.GetRequest(cancellationToken);
                    request.ShoppingListSyncEntityRequest = shoppingListSync.GetRequest(cancellationToken);
                    request.ShoppingListItemSyncEntityRequest = shoppingListItemSync.GetRequest(cancellationToken);
                }

                if (syncQueueItem.MealSyncRequested)
                    request.MealSyncEntityRequest = mealSync.GetRequest(cancellationToken);

                if (syncQueueItem.CourseSyncRequested)
                    request.CourseSyncEntityRequest = courseSync.GetRequest(cancellationToken);

                if (syncQueueItem.CategorySyncRequested)
                    request.CategorySyncEntityRequest = categorySync.GetRequest(cancellationToken);

                if (syncQueueItem.CollectionSyncRequested)
                    request.CollectionSyncEntityRequest = collectionSync.GetRequest(cancellationToken);

                if (syncQueueItem.MealTypeSyncRequested)
                    request.MealTypeSyncEntityRequest = mealTypeSync.GetRequest(cancellationToken);

                if (syncQueueItem.MealPlannerSyncRequested)
                    request.MealPlannerSyncEntityRequest = mealPlannerSync.GetRequest(cancellationToken);

                if (syncQueueItem.CookbookSyncRequested)
                    request.CookbookSyncEntityRequest = cookbookSync.GetRequest(cancellationToken);

                // One network call per round carries the batches of every flagged type.
                syncResponse = await CallSyncService(request, cancellationToken);
                // Reset each round. The |= operator does not short-circuit, so every flagged
                // client still processes its part after another has returned true.
                moreChangesFound = false;

                if (syncQueueItem.RecipeSyncRequested)
                    moreChangesFound |= await recipeSync.ProcessResponse(syncResponse.RecipeSyncEntityResponse, cancellationToken);

                if (syncQueueItem.ShoppingListSyncRequested)
                {
                    moreChangesFound |= await shoppingListCategorySync.ProcessResponse(syncResponse.ShoppingListCategorySyncEntityResponse, cancellationToken);
                    moreChangesFound |= await shoppingListCategoryItemSync.ProcessResponse(syncResponse.ShoppingListCategoryItemSyncEntityResponse, cancellationToken);
                    moreChangesFound |= await shoppingListSync.ProcessResponse(syncResponse.ShoppingListSyncEntityResponse, cancellationToken);
                    moreChangesFound |= await shoppingListItemSync.ProcessResponse(syncResponse.ShoppingListItemSyncEntityResponse, cancellationToken);
                }

                if (syncQueueItem.MealSyncRequested)
                    moreChangesFound |= await mealSync.ProcessResponse(syncResponse.MealSyncEntityResponse, cancellationToken);

                if (syncQueueItem.CourseSyncRequested)
                    moreChangesFound |= await courseSync.ProcessResponse(syncResponse.CourseSyncEntityResponse, cancellationToken);

                if (syncQueueItem.CategorySyncRequested)
                    moreChangesFound |= await categorySync.ProcessResponse(syncResponse.CategorySyncEntityResponse, cancellationToken);

                if (syncQueueItem.CollectionSyncRequested)
                    moreChangesFound |= await collectionSync.ProcessResponse(syncResponse.CollectionSyncEntityResponse, cancellationToken);

                if (syncQueueItem.MealTypeSyncRequested)
                    moreChangesFound |= await mealTypeSync.ProcessResponse(syncResponse.MealTypeSyncEntityResponse, cancellationToken);

                if (syncQueueItem.MealPlannerSyncRequested)
                    moreChangesFound |= await mealPlannerSync.ProcessResponse(syncResponse.MealPlannerSyncEntityResponse, cancellationToken);

                if (syncQueueItem.CookbookSyncRequested)
                    moreChangesFound |= await cookbookSync.ProcessResponse(syncResponse.CookbookSyncEntityResponse, cancellationToken);
            }
            while (moreChangesFound);

            // PostProcess runs once, after the loop, and only sees the response from the final
            // round, so each stored watermark is the one the server returned last.
            var syncResult = new SyncResult();
            
            if (syncQueueItem.RecipeSyncRequested)
                syncResult.RecipeChangesFound = recipeSync.PostProcess(syncResponse.RecipeSyncEntityResponse);

            if (syncQueueItem.ShoppingListSyncRequested)
            {
                syncResult.ShoppingListCategoryChangesFound |= shoppingListCategorySync.PostProcess(syncResponse.ShoppingListCategorySyncEntityResponse);
                syncResult.ShoppingListCategoryItemChangesFound |= shoppingListCategoryItemSync.PostProcess(syncResponse.ShoppingListCategoryItemSyncEntityResponse);
                // List and list item results are both combined into ShoppingListChangesFound, so a
                // change in either one sets it.
                syncResult.ShoppingListChangesFound |= shoppingListSync.PostProcess(syncResponse.ShoppingListSyncEntityResponse);
                syncResult.ShoppingListChangesFound |= shoppingListItemSync.PostProcess(syncResponse.ShoppingListItemSyncEntityResponse);
            }

            if (syncQueueItem.MealSyncRequested)
                syncResult.MealChangesFound = mealSync.PostProcess(syncResponse.MealSyncEntityResponse);

            if (syncQueueItem.CourseSyncRequested)
                syncResult.CourseChangesFound = courseSync.PostProcess(syncResponse.CourseSyncEntityResponse);

            if (syncQueueItem.CategorySyncRequested)
                syncResult.CategoryChangesFound = categorySync.PostProcess(syncResponse.CategorySyncEntityResponse);

            if (syncQueueItem.CollectionSyncRequested)
                syncResult.CollectionChangesFound = collectionSync.PostProcess(syncResponse.CollectionSyncEntityResponse);

            if (syncQueueItem.MealTypeSyncRequested)
                syncResult.MealTypeChangesFound = mealTypeSync.PostProcess(syncResponse.MealTypeSyncEntityResponse);

            if (syncQueueItem.MealPlannerSyncRequested)
                syncResult.MealPlannerChangesFound = mealPlannerSync.PostProcess(syncResponse.MealPlannerSyncEntityResponse);

            if (syncQueueItem.CookbookSyncRequested)
                syncResult.CookbookChangesFound = cookbookSync.PostProcess(syncResponse.CookbookSyncEntityResponse);

            return syncResult;
        }

        /// <summary>
        /// Sends the request with the cached bearer token. On AuthorizationException it signs in
        /// again with the current credentials and retries once. A second failure, or any other
        /// exception, propagates out of Sync and ends the whole run.
        /// </summary>
        private async Task<SyncResponse> CallSyncService(SyncRequest syncRequest, CancellationToken cancellationToken)
		{
            WebServiceClient serviceClient = new WebServiceClient();
			bool authorizationFailed = false;
			SyncResponse syncResponse = null;
			try
			{
				syncResponse = await serviceClient.SyncAll(AccountDetails.Instance.BearerToken, syncRequest, cancellationToken);
			}
			catch (AuthorizationException)
			{
				authorizationFailed = true;
			}

			if (authorizationFailed)
			{
                // Refreshes AccountDetails so the retry below reads the new token.
                await AccountDetails.Instance.SignInWithCurrentCredentials(cancellationToken);
				syncResponse = await serviceClient.SyncAll(AccountDetails.Instance.BearerToken, syncRequest, cancellationToken);
			}

			return syncResponse;
		}
    }
}
