/*
 * Passes scan and text or recipe extraction requests to WebServiceClient and returns its responses
 * unchanged. Each method builds its own service client. Only Scan sends the account's bearer
 * token; the five extraction calls send just the request and the cancellation token.
 */
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace GarnoLio.Core.Sync
{
    public class ScanClient
    {
        public async Task<ScanResponse> Scan(ScanRequest scanRequest, CancellationToken cancellationToken)
        {
            // A new service client is built per call, so no connection state is shared between
            // calls.
            var webServiceClient = new WebServiceClient();
            // The token is read from AccountDetails at call time, so it reflects any sign-in done
            // earlier.
            return await webServiceClient.Scan(AccountDetails.Instance.BearerToken, scanRequest, cancellationToken);
        }

        public async Task<ScanExtractRecipeResponse> ExtractRecipe(ScanExtractRecipeRequest scanExtractRecipeRequest, CancellationToken cancellationToken)
        {
            var webServiceClient = new WebServiceClient();
            // No bearer token is passed here, unlike Scan.
            return await webServiceClient.ExtractRecipe(scanExtractRecipeRequest, cancellationToken);
        }

        public async Task<ScanExtractTextResponse> ExtractText(ScanExtractTextRequest scanExtractTextRequest, CancellationToken cancellationToken)
        {
            var webServiceClient = new WebServiceClient();
            return await webServiceClient.ExtractText(scanExtractTextRequest, cancellationToken);
        }

        public async Task<ScanExtractRecipeFromPlainTextResponse> ExtractRecipeFromPlainText(ScanExtractRecipeFromPlainTextRequest scanExtractRecipeFromPlainTextRequest, CancellationToken cancellationToken)
        {
            var webServiceClient = new WebServiceClient();
            return await webServiceClient.ExtractRecipeFromPlainText(scanExtractRecipeFromPlainTextRequest, cancellationToken);
        }

        public async Task<ScanExtractTextFromPlainTextResponse> ExtractTextFromPlainText(ScanExtractTextFromPlainTextRequest scanExtractTextFromPlainTextRequest, CancellationToken cancellationToken)
        {
            var webServiceClient = new WebServiceClient();
            return await webServiceClient.ExtractTextFromPlainText(scanExtractTextFromPlainTextRequest, cancellationToken);
        }

        public async Task<ScanExtractRecipeFromTextResponse> ExtractRecipeFromText(ScanExtractRecipeFromTextRequest scanExtractRecipeFromTextRequest, CancellationToken cancellationToken)
        {
            var webServiceClient = new WebServiceClient();
            return await webServiceClient.ExtractRecipeFromText(scanExtractRecipeFromTextRequest, cancellationToken);
        }
    }
}
