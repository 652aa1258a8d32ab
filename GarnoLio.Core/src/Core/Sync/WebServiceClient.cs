/*
 * Each public call builds its request and passes it to Post or SendForValidationResult, which
 * decide how the status code is read. Both go through Send, which posts the JSON body, adds the
 * bearer header when a token is given, and turns a 401 into AuthorizationException before any
 * other check. SignIn and GetAlexaSkillUrl call the shared HttpClient directly, so a 401 from them
 * surfaces as HttpRequestException instead. BaseAddress is read on every call, so a change applies
 * to the calls that follow.
 */
using GarnoLio.Core.Interface.DataModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GarnoLio.Core.Sync
{
    /// <summary>
    /// Client of the GarnoLio web service: account, sync, scan and extract calls, and the Alexa
    /// skill link. Requests and answers are JSON (Newtonsoft); a call the service refuses for its
    /// bearer token throws AuthorizationException, any other failure HttpRequestException.
    /// </summary>
    public class WebServiceClient
    {
        /// <summary>
        /// Address of the web service; by default its replacement (stubs/GarnoLioService) on the
        /// loopback address.
        /// </summary>
        public static string BaseAddress { get; set; } = "http://127.0.0.1:58620/";

        /// <summary>
        /// One HttpClient serves every instance and call; tokens go on each request message rather
        /// than on its default headers, so calls made with different tokens don't mix.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// The answer of the token endpoint: the bearer token on success, the error fields of
        /// SignInResult on failure.
        /// </summary>
        public class SignInTokenResult : SignInResult
        {
            /// <summary>
            /// Named exactly as the token answer's JSON keys, so Newtonsoft maps them without
            /// attributes; they stay null or 0 when a refused sign-in leaves them out.
            /// </summary>
            public string access_token { get; set; }
            public string token_type { get; set; }
            public int expires_in { get; set; }
        }

        /// <summary>
        /// Sent without a token; the keys are the property names the register endpoint binds, and
        /// an empty result means the account was created.
        /// </summary>
        public async Task<ModelValidationResult> Register(string emailAddress, string password, string confirmPassword, CancellationToken cancellationToken)
        {
            var request = new Dictionary<string, string>
            {
                { "Email", emailAddress },
                { "Password", password },
                { "ConfirmPassword", confirmPassword }
            };
            return await SendForValidationResult("api/account/register", null, request, cancellationToken);
        }

        /// <summary>
        /// Asks the token endpoint for a bearer token with the password grant.
        /// </summary>
        public async Task<SignInTokenResult> SignIn(string emailAddress, string password, CancellationToken cancellationToken)
        {
            // Null arguments become empty strings, so the form always carries all three fields.
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "grant_type", "password" },
                { "username", emailAddress ?? string.Empty },
                { "password", password ?? string.Empty }
            });

            // The body here is form-encoded rather than JSON, which is why Send is not used.
            using (var response = await httpClient.PostAsync(new Uri(new Uri(BaseAddress), "token"), content, cancellationToken))
            {
                var body = await response.Content.ReadAsStringAsync();
                // Both 200 and 400 carry a JSON body: a wrong password gives 400, whose errors
                // land in the SignInResult fields while access_token stays null; any other status
                // throws HttpRequestException.
                if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.BadRequest)
                {
                    response.EnsureSuccessStatusCode();
                }

                return JsonConvert.DeserializeObject<SignInTokenResult>(body);
            }
        }

        /// <summary>
        /// A 400 returns the validation errors; a token the service refuses throws
        /// AuthorizationException from Send.
        /// </summary>
        public async Task<ModelValidationResult> ChangePassword(string bearerToken, string oldPassword, string newPassword, string confirmPassword, CancellationToken cancellationToken)
        {
            var request = new Dictionary<string, string>
            {
                { "OldPassword", oldPassword },
                { "NewPassword", newPassword },
                { "ConfirmPassword", confirmPassword }
            };
            return await SendForValidationResult("api/account/changepassword", bearerToken, request, cancellationToken);
        }

        public async Task<SyncResponse> SyncAll(string bearerToken, SyncRequest syncRequest, CancellationToken cancellationToken)
        {
            // Any failure other than 401 throws HttpRequestException from Post.
            return await Post<SyncRequest, SyncResponse>("api/sync", bearerToken, syncRequest, cancellationToken);
        }

        public async Task<ScanResponse> Scan(string bearerToken, ScanRequest scanRequest, CancellationToken cancellationToken)
        {
            return await Post<ScanRequest, ScanResponse>("api/scan", bearerToken, scanRequest, cancellationToken);
        }

        public async Task<ScanExtractRecipeResponse> ExtractRecipe(ScanExtractRecipeRequest scanExtractRecipeRequest, CancellationToken cancellationToken)
        {
            // The extract calls send no bearer token.
            return await Post<ScanExtractRecipeRequest, ScanExtractRecipeResponse>("api/scan/extractrecipe", null, scanExtractRecipeRequest, cancellationToken);
        }

        public async Task<ScanExtractTextResponse> ExtractText(ScanExtractTextRequest scanExtractTextRequest, CancellationToken cancellationToken)
        {
            return await Post<ScanExtractTextRequest, ScanExtractTextResponse>("api/scan/extracttext", null, scanExtractTextRequest, cancellationToken);
        }

        public async Task<ScanExtractRecipeFromPlainTextResponse> ExtractRecipeFromPlainText(ScanExtractRecipeFromPlainTextRequest scanExtractRecipeFromPlainTextRequest, CancellationToken cancellationToken)
        {
            return await Post<ScanExtractRecipeFromPlainTextRequest, ScanExtractRecipeFromPlainTextResponse>("api/scan/extractrecipefromplaintext", null, scanExtractRecipeFromPlainTextRequest, cancellationToken);
        }

        public async Task<ScanExtractTextFromPlainTextResponse> ExtractTextFromPlainText(ScanExtractTextFromPlainTextRequest scanExtractTextFromPlainTextRequest, CancellationToken cancellationToken)
        {
            return await Post<ScanExtractTextFromPlainTextRequest, ScanExtractTextFromPlainTextResponse>("api/scan/extracttextfromplaintext", null, scanExtractTextFromPlainTextRequest, cancellationToken);
        }

        public async Task<ScanExtractRecipeFromTextResponse> ExtractRecipeFromText(ScanExtractRecipeFromTextRequest scanExtractRecipeFromTextRequest, CancellationToken cancellationToken)
        {
            return await Post<ScanExtractRecipeFromTextRequest, ScanExtractRecipeFromTextResponse>("api/scan/extractrecipefromtext", null, scanExtractRecipeFromTextRequest, cancellationToken);
        }

        public async Task<string> GetAlexaSkillUrl()
        {
            // A plain GET with no token and no cancellation; a 401 here throws
            // HttpRequestException.
            using (var response = await httpClient.GetAsync(new Uri(new Uri(BaseAddress), "api/alexa/skillurl")))
            {
                response.EnsureSuccessStatusCode();
                // The body is a JSON string literal, so deserializing it removes the quotes and
                // escapes.
                return JsonConvert.DeserializeObject<string>(await response.Content.ReadAsStringAsync());
            }
        }

        private async Task<TResponse> Post<TRequest, TResponse>(string path, string bearerToken, TRequest request, CancellationToken cancellationToken)
        {
            using (var response = await Send(path, bearerToken, request, cancellationToken))
            {
                // A 401 has already been thrown by Send; every other non-success status throws
                // here.
                response.EnsureSuccessStatusCode();
                return JsonConvert.DeserializeObject<TResponse>(await response.Content.ReadAsStringAsync());
            }
        }

        /// <summary>
        /// Account calls answer 200 with no errors, or 400 with the errors of the request in
        /// ModelState.
        /// </summary>
        private async Task<ModelValidationResult> SendForValidationResult(string path, string bearerToken, object request, CancellationToken cancellationToken)
        {
            using (var response = await Send(path, bearerToken, request, cancellationToken))
            {
                // This check must come before EnsureSuccessStatusCode, or the validation errors
                // would become an exception.
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    return JsonConvert.DeserializeObject<ModelValidationResult>(await response.Content.ReadAsStringAsync());
                }

                response.EnsureSuccessStatusCode();
                // A success body is not read; an empty result means no errors.
                return new ModelValidationResult();
            }
        }

        /// <summary>
        /// The caller owns the returned response and must dispose it.
        /// </summary>
        private async Task<HttpResponseMessage> Send(string path, string bearerToken, object request, CancellationToken cancellationToken)
        {
            var message = new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(BaseAddress), path));
            message.Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            // A null token makes an anonymous call with no Authorization header.
            if (bearerToken != null)
            {
                message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", bearerToken);
            }

            var response = await httpClient.SendAsync(message, cancellationToken);
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                // Disposed here because the caller never receives this response.
                response.Dispose();
                throw new AuthorizationException();
            }

            return response;
        }
    }
}
