using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace GarnoLio.Core.Sync
{
    /// <summary>
    /// The device's GarnoLio account: register, sign in and out, change password, and the bearer
    /// token the sync and scan calls send. The email address and password are kept encrypted
    /// (ServiceLocator.Encryption) in AppSettings, so that an expired token can be renewed by
    /// signing in again with them.
    /// </summary>
    public class AccountDetails
    {
        public static AccountDetails Instance { get; } = new AccountDetails();

        /// <summary>
        /// Raised after a sign in or a sign out.
        /// </summary>
        public event Action SignedInChangedEvent;

        public bool IsSignedIn => AppSettings.AccountIsSignedIn;

        public string BearerToken => AppSettings.AccountBearerToken;

        /// <summary>
        /// The signed-in account's email address; empty when none is stored.
        /// </summary>
        public string EmailAddress => ServiceLocator.Encryption.DecryptMessage(AppSettings.AccountEmailAddress).Result;

        /// <summary>
        /// Creates the account, then signs in to it. The errors of either step come back in the
        /// result.
        /// </summary>
        public async Task<ModelValidationResult> Register(string emailAddress, string password, string confirmPassword, CancellationToken cancellationToken)
        {
            var result = await new WebServiceClient().Register(emailAddress, password, confirmPassword, cancellationToken);
            if (result.GetErrors().Count == 0)
            {
                var signInResult = await SignIn(emailAddress, password, cancellationToken);
                if (signInResult.error != null)
                {
                    result.ModelState[signInResult.error] = new System.Collections.Generic.List<string> { signInResult.error_description };
                }
            }

            return result;
        }

        /// <summary>
        /// On success (error is null) stores the credentials and the token and marks the device
        /// signed in.
        /// </summary>
        public async Task<SignInResult> SignIn(string emailAddress, string password, CancellationToken cancellationToken)
        {
            var result = await new WebServiceClient().SignIn(emailAddress, password, cancellationToken);
            if (result.error == null)
            {
                AppSettings.AccountEmailAddress = await ServiceLocator.Encryption.EncryptMessage(emailAddress);
                AppSettings.AccountPassword = await ServiceLocator.Encryption.EncryptMessage(password);
                AppSettings.AccountBearerToken = result.access_token;
                AppSettings.AccountIsSignedIn = true;
                SignedInChangedEvent?.Invoke();
            }

            return result;
        }

        /// <summary>
        /// Gets a new bearer token with the stored credentials, e.g. when the old one has expired.
        /// On failure the old token stays.
        /// </summary>
        public async Task<SignInResult> SignInWithCurrentCredentials(CancellationToken cancellationToken)
        {
            var emailAddress = await ServiceLocator.Encryption.DecryptMessage(AppSettings.AccountEmailAddress);
            var password = await ServiceLocator.Encryption.DecryptMessage(AppSettings.AccountPassword);

            var result = await new WebServiceClient().SignIn(emailAddress, password, cancellationToken);
            if (result.error == null)
            {
                AppSettings.AccountBearerToken = result.access_token;
            }

            return result;
        }

        /// <summary>
        /// Changes the account's password, signing in again once if the token has expired; on
        /// success the stored password is the new one.
        /// </summary>
        public async Task<ModelValidationResult> ChangePassword(string oldPassword, string newPassword, string confirmPassword, CancellationToken cancellationToken)
        {
            var client = new WebServiceClient();
            ModelValidationResult result;
            try
            {
                result = await client.ChangePassword(BearerToken, oldPassword, newPassword, confirmPassword, cancellationToken);
            }
            catch (AuthorizationException)
            {
                await SignInWithCurrentCredentials(cancellationToken);
                result = await client.ChangePassword(BearerToken, oldPassword, newPassword, confirmPassword, cancellationToken);
            }

            if (result.GetErrors().Count == 0)
            {
                AppSettings.AccountPassword = await ServiceLocator.Encryption.EncryptMessage(newPassword);
            }

            return result;
        }

        /// <summary>
        /// Forgets the account and its token. The sync watermarks go back to their start, so that
        /// the next account signed in gets every local item and sends every server item.
        /// </summary>
        public void SignOut()
        {
            AppSettings.AccountIsSignedIn = false;
            AppSettings.AccountBearerToken = null;
            AppSettings.AccountEmailAddress = null;
            AppSettings.AccountPassword = null;

            var start = SyncRequest.MinLastSyncMaxLastModified;
            AppSettings.LastRecipeSyncMaxLastModified = start;
            AppSettings.LastShoppingListCategorySyncMaxLastModified = start;
            AppSettings.LastShoppingListCategoryItemSyncMaxLastModified = start;
            AppSettings.LastShoppingListSyncMaxLastModified = start;
            AppSettings.LastShoppingListItemSyncMaxLastModified = start;
            AppSettings.LastMealSyncMaxLastModified = start;
            AppSettings.LastCourseSyncMaxLastModified = start;
            AppSettings.LastCategorySyncMaxLastModified = start;
            AppSettings.LastCollectionSyncMaxLastModified = start;
            AppSettings.LastMealTypeSyncMaxLastModified = start;
            AppSettings.LastMealPlannerSyncMaxLastModified = start;
            AppSettings.LastCookbookSyncMaxLastModified = start;

            SignedInChangedEvent?.Invoke();
        }
    }
}
