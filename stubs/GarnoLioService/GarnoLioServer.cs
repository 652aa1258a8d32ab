// Part of the stand-in for the GarnoLio web service: the HTTP front on 127.0.0.1.
using GarnoLio.Core.Interface.DataModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace GarnoLioService
{
    /// <summary>
    /// Serves the calls of GarnoLio.Core.Sync.WebServiceClient over HttpListener: POST /token
    /// (password grant), POST api/account/register and api/account/changepassword, POST api/sync,
    /// POST api/scan and api/scan/extract* (no account needed), GET api/alexa/skillurl. Bodies are
    /// JSON (Newtonsoft).
    /// Requests are handled one at a time.
    /// </summary>
    public class GarnoLioServer : IDisposable
    {
        private readonly ServiceOptions options;
        private readonly HttpListener listener = new HttpListener();
        private readonly object dataLock = new object();
        private readonly Accounts accounts;
        private readonly SyncStore syncStore;
        private readonly ScanService scanService = new ScanService();

        /// <summary>
        /// What the data file keeps.
        /// </summary>
        private class ServiceData
        {
            public Dictionary<string, Account> Accounts { get; set; }
            public DateTime LastStamp { get; set; }
        }

        public GarnoLioServer(ServiceOptions options)
        {
            this.options = options;
            accounts = new Accounts();
            syncStore = new SyncStore(options.BatchSize);
            if (options.DataFile != null && File.Exists(options.DataFile))
            {
                var data = JsonConvert.DeserializeObject<ServiceData>(File.ReadAllText(options.DataFile));
                accounts.ByEmail = data.Accounts;
                syncStore.LastStamp = data.LastStamp;
            }

            BaseAddress = "http://127.0.0.1:" + options.Port + "/";
            listener.Prefixes.Add(BaseAddress);
        }

        public string BaseAddress { get; }

        public void Start()
        {
            listener.Start();
            Task.Run(Serve);
        }

        public void Dispose()
        {
            listener.Close();
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    return;
                }

                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                var path = context.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
                int status;
                object answer;
                lock (dataLock)
                {
                    (status, answer) = Route(context.Request.HttpMethod, path, body, context.Request.Headers["Authorization"]);
                }

                var bytes = Encoding.UTF8.GetBytes(answer == null ? string.Empty : JsonConvert.SerializeObject(answer));
                response.StatusCode = status;
                response.ContentType = "application/json; charset=utf-8";
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                response.StatusCode = 500;
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { Message = ex.Message }));
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            finally
            {
                response.Close();
            }
        }

        private (int Status, object Answer) Route(string method, string path, string body, string authorization)
        {
            if (method == "GET" && path == "api/alexa/skillurl")
            {
                return (200, options.AlexaSkillUrl);
            }

            if (method != "POST")
            {
                return (404, null);
            }

            switch (path)
            {
                case "token":
                    return Token(HttpUtility.ParseQueryString(body));
                case "api/account/register":
                    {
                        var request = JObject.Parse(body);
                        var errors = accounts.Register((string)request["Email"], (string)request["Password"], (string)request["ConfirmPassword"]);
                        return ValidationAnswer(errors);
                    }
                case "api/scan":
                    return (200, scanService.Scan(JsonConvert.DeserializeObject<ScanRequest>(body)));
                case "api/scan/extractrecipe":
                    return (200, scanService.ExtractRecipe(JsonConvert.DeserializeObject<ScanExtractRecipeRequest>(body)));
                case "api/scan/extracttext":
                    return (200, scanService.ExtractText(JsonConvert.DeserializeObject<ScanExtractTextRequest>(body)));
                case "api/scan/extractrecipefromplaintext":
                    return (200, scanService.ExtractRecipeFromPlainText(JsonConvert.DeserializeObject<ScanExtractRecipeFromPlainTextRequest>(body)));
                case "api/scan/extracttextfromplaintext":
                    return (200, scanService.ExtractTextFromPlainText(JsonConvert.DeserializeObject<ScanExtractTextFromPlainTextRequest>(body)));
                case "api/scan/extractrecipefromtext":
                    return (200, scanService.ExtractRecipeFromText(JsonConvert.DeserializeObject<ScanExtractRecipeFromTextRequest>(body)));
            }

            var account = accounts.Authenticate(authorization);
            if (account == null)
            {
                return (401, new { Message = "Authorization has been denied for this request." });
            }

            switch (path)
            {
                case "api/account/changepassword":
                    {
                        var request = JObject.Parse(body);
                        var errors = accounts.ChangePassword(account, (string)request["OldPassword"], (string)request["NewPassword"], (string)request["ConfirmPassword"]);
                        return ValidationAnswer(errors);
                    }
                case "api/sync":
                    {
                        var syncResponse = syncStore.Sync(account, JsonConvert.DeserializeObject<SyncRequest>(body));
                        Save();
                        return (200, syncResponse);
                    }
            }

            return (404, null);
        }

        private (int, object) Token(System.Collections.Specialized.NameValueCollection form)
        {
            if (form["grant_type"] != "password")
            {
                return (400, new { error = "unsupported_grant_type", error_description = "Only the password grant is supported." });
            }

            var token = accounts.SignIn(form["username"], form["password"], options.TokenLifetime);
            if (token == null)
            {
                return (400, new { error = "invalid_grant", error_description = "The user name or password is incorrect." });
            }

            return (200, new { access_token = token, token_type = "bearer", expires_in = (int)options.TokenLifetime.TotalSeconds });
        }

        private (int, object) ValidationAnswer(Dictionary<string, List<string>> errors)
        {
            if (errors.Count > 0)
            {
                return (400, new { Message = "The request is invalid.", ModelState = errors });
            }

            Save();
            return (200, null);
        }

        private void Save()
        {
            if (options.DataFile != null)
            {
                File.WriteAllText(options.DataFile, JsonConvert.SerializeObject(new ServiceData { Accounts = accounts.ByEmail, LastStamp = syncStore.LastStamp }));
            }
        }
    }
}
