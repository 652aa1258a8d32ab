/*
 * Serves test pages from an HttpListener on a free loopback port and imports recipes from them
 * through RecipeImporter, covering schema.org data, provider parsers fed in-memory documents, the
 * fallback for plain markup, and pages with no recipe or no page at all. The constructor starts
 * the listener and the background Serve loop and swaps ServiceLocator.ImageUtils for a downloader,
 * so photos come from the same listener; Dispose closes the listener, which ends Serve, and
 * restores the previous image utilities. Tests that import over HTTP register their pages in the
 * shared dictionary before importing, so Serve finds them when the request arrives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.ServiceInterface;
using GarnoLio.Core.Sync;
using GarnoLio.DataModel.RecipeImporterProvider;
using GarnoLioService;
using HtmlAgilityPack;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// Import of a recipe from a web page, with the pages served from 127.0.0.1 by the test.
    /// </summary>
    [Collection("Core")]
    public class RecipeImportTests : IDisposable
    {
        /// <summary>
        /// Served as the soup photo and compared byte for byte with recipe.Photo, which holds only
        /// because the downloader below hands bytes back unscaled.
        /// </summary>
        private static readonly byte[] PhotoBytes = { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 };

        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Keyed by absolute request path with its leading slash, e.g. /recipes/soup.html; written
        /// by tests and read by Serve on another thread.
        /// </summary>
        private readonly Dictionary<string, (string ContentType, byte[] Body)> pages = new Dictionary<string, (string, byte[])>();
        private readonly string baseAddress;
        /// <summary>
        /// Captured at field initialisation, before the constructor replaces the global, so Dispose
        /// can put it back.
        /// </summary>
        private readonly IImageUtils previousImageUtils = ServiceLocator.ImageUtils;

        public RecipeImportTests()
        {
            // Binding port 0 lets the OS pick a free port; the TCP listener is stopped again so
            // HttpListener can claim that port.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();

            // HttpListener prefixes must end in a slash, which the base address also supplies for
            // the relative paths the tests append.
            baseAddress = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(baseAddress);
            listener.Start();
            // Serve runs unawaited for the life of this instance and stops when Dispose closes the
            // listener.
            _ = Task.Run(Serve);

            ServiceLocator.ImageUtils = new DownloadingImageUtils();
        }

        public void Dispose()
        {
            listener.Close();
            ServiceLocator.ImageUtils = previousImageUtils;
        }

        [Fact]
        public async Task A_page_with_schema_org_json_is_imported_into_a_recipe()
        {
            pages["/photos/soup.jpg"] = ("image/jpeg", PhotoBytes);
            // The durations are ISO 8601: PT15M gives 15 minutes and PT1H5M gives 60 + 5 = 65; the
            // ingredient's &amp; entity is decoded and its double space collapsed, and the
            // relative image path resolves against the page URL to the served photo.
            AddPage("/recipes/soup.html", @"<html><head><title>Soup | Site</title>
<script type=""application/ld+json"">{""@context"": ""https://schema.org"", ""@type"": ""Recipe"",
 ""name"": ""Tomato Soup"", ""image"": ""/photos/soup.jpg"", ""recipeYield"": ""4 servings"",
 ""prepTime"": ""PT15M"", ""cookTime"": ""PT1H5M"",
 ""recipeIngredient"": [""6 tomatoes"", ""1 &amp; a half  onions""],
 ""recipeInstructions"": [{""@type"": ""HowToStep"", ""text"": ""Chop the vegetables.""}, {""@type"": ""HowToStep"", ""text"": ""Simmer for an hour.""}]}
</script></head><body><h1>Tomato Soup</h1></body></html>");

            var recipe = await new RecipeImporter().ImportRecipe(new Uri(baseAddress + "recipes/soup.html"), true, CancellationToken.None);

            Assert.Equal("Tomato Soup", recipe.Title);
            Assert.Equal("6 tomatoes" + Environment.NewLine + "1 & a half onions", recipe.Ingredients);
            Assert.Contains("Chop the vegetables.", recipe.Directions);
            Assert.Contains("Simmer for an hour.", recipe.Directions);
            Assert.Equal(15, recipe.PreparationTime);
            Assert.Equal(65, recipe.CookingTime);
            Assert.Equal("4 servings", recipe.ServingSize);
            Assert.Equal(baseAddress + "recipes/soup.html", recipe.Source);
            Assert.Equal(PhotoBytes, recipe.Photo);
        }

        [Fact]
        public async Task A_section_of_the_instructions_without_steps_keeps_its_name()
        {
            // The first instruction is a section with a name but no steps of its own; its name
            // must still reach the directions.
            AddPage("/recipes/pie.html", @"<html><head><script type=""application/ld+json"">{""@context"": ""https://schema.org"", ""@type"": ""Recipe"", ""name"": ""Apple Pie"",
 ""recipeIngredient"": [""4 apples""], ""recipeInstructions"": [{""@type"": ""HowToSection"", ""name"": ""Serving""},
 {""@type"": ""HowToStep"", ""text"": ""Bake the pie.""}]}</script></head><body></body></html>");

            var recipe = await new RecipeImporter().ImportRecipe(new Uri(baseAddress + "recipes/pie.html"), false, CancellationToken.None);

            Assert.Contains("Serving", recipe.Directions);
            Assert.Contains("Bake the pie.", recipe.Directions);
        }

        [Fact]
        public async Task Pages_of_two_providers_are_parsed_by_their_own_rules()
        {
            var riverfordUri = new Uri("https://www.riverford.co.uk/recipes/leek-gratin");
            // GetProvider picks the parser from the URI; Parse then reads an in-memory document
            // instead of a page from the listener.
            Assert.IsType<Riverford>(RecipeImporter.GetProvider(riverfordUri));
            var riverford = new Recipe();
            Assert.True(await new Riverford().Parse(riverfordUri, Html(@"<h1 class=""recipe-title"">Leek gratin</h1>
<span class=""recipe-quick-info__serves"">Serves 4</span><span class=""recipe-prep-time"">20 mins</span><span class=""recipe-cook-time"">1 hr</span>
<div class=""recipe-ingredients""><ul><li>3  leeks</li><li>100g cheese</li></ul></div>
<div class=""recipe-method""><ol><li><h4>Step 1</h4>Slice the leeks.</li><li><h4>Step 2</h4>Bake.</li></ol></div>"), riverford, false));

            Assert.Equal("Leek gratin", riverford.Title);
            Assert.Equal("Serves 4", riverford.ServingSize);
            Assert.Equal(20, riverford.PreparationTime);
            // Times are read from text: 20 mins gives 20 and 1 hr gives 60; the h4 step labels are
            // dropped and double spaces collapsed.
            Assert.Equal(60, riverford.CookingTime);
            Assert.Equal("3 leeks" + Environment.NewLine + "100g cheese", riverford.Ingredients);
            Assert.Equal("Slice the leeks." + Environment.NewLine + "Bake.", riverford.Directions);

            var recipe30Uri = new Uri("https://recipe30.com/pancakes.html");
            Assert.IsType<Recipe30>(RecipeImporter.GetProvider(recipe30Uri));
            var recipe30 = new Recipe();
            Assert.True(await new Recipe30().Parse(recipe30Uri, Html(@"<h2 class=""post-maintitle big"">Pancakes</h2>
<ul><li>Servings: <span>6</span></li><li>Preparation Time: <span>10 min</span></li><li>Cook Time: <span>1:15</span></li></ul>
<ul class=""ingredients-list""><li>2 eggs</li><li>1 cup milk</li></ul>
<div class=""steps-list""><p>Whisk.</p><p>Fry.</p></div>"), recipe30, false));

            Assert.Equal("Pancakes", recipe30.Title);
            Assert.Equal("6", recipe30.ServingSize);
            Assert.Equal(10, recipe30.PreparationTime);
            // Cook Time 1:15 is read as hours and minutes, 60 + 15 = 75.
            Assert.Equal(75, recipe30.CookingTime);
            Assert.Equal("2 eggs" + Environment.NewLine + "1 cup milk", recipe30.Ingredients);
            Assert.Equal("Whisk." + Environment.NewLine + "Fry.", recipe30.Directions);
        }

        [Fact]
        public async Task A_page_without_recipe_markup_is_read_by_the_node_parser()
        {
            // No structured data here, so the title comes from the h1, the ingredients from the
            // list after the Ingredients label and the directions from the paragraphs after the
            // Method heading.
            AddPage("/plain.html", @"<html><body><h1>Lemonade</h1><p><strong>Ingredients:</strong></p>
<ul><li>3 lemons</li><li>1 l water</li></ul><h3>Method</h3><p>Squeeze the lemons.</p><p>Stir in the water.</p></body></html>");

            var recipe = await new RecipeImporter().ImportRecipe(new Uri(baseAddress + "plain.html"), false, CancellationToken.None);

            Assert.Equal("Lemonade", recipe.Title);
            Assert.Equal("3 lemons" + Environment.NewLine + "1 l water", recipe.Ingredients);
            Assert.Equal("Squeeze the lemons." + Environment.NewLine + "Stir in the water.", recipe.Directions);
        }

        [Fact]
        public async Task A_page_with_no_recipe_gives_no_recipe_and_a_missing_page_an_http_error()
        {
            AddPage("/news.html", "<html><head><title>News</title></head><body><h1>Weather today</h1><p>Sunny.</p></body></html>");
            var importer = new RecipeImporter();

            // A page with no recipe yields null, while the listener's 404 for an unregistered path
            // surfaces as an HttpRequestException.
            Assert.Null(await importer.ImportRecipe(new Uri(baseAddress + "news.html"), true, CancellationToken.None));
            await Assert.ThrowsAsync<HttpRequestException>(() => importer.ImportRecipe(new Uri(baseAddress + "missing.html"), true, CancellationToken.None));
        }

        [Fact]
        public async Task A_tiktok_post_is_sent_to_the_services_extract_call()
        {
            // Same free-port approach as the constructor, here for a local GarnoLioServer.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            var server = new GarnoLioServer(new ServiceOptions { Port = port, TokenLifetime = TimeSpan.FromHours(1) });
            server.Start();
            // WebServiceClient.BaseAddress is a static, pointed here at the local server so the
            // parser's service call reaches it.
            WebServiceClient.BaseAddress = server.BaseAddress;
            try
            {
                // Shaped like the page's embedded rehydration data; the desc text carries the
                // title, serving line, ingredients and method that end up in the recipe.
                var json = "{\"__DEFAULT_SCOPE__\":{\"webapp.video-detail\":{\"itemInfo\":{\"itemStruct\":{\"desc\":" +
                    "\"Garlic Noodles\\nServes 2\\nIngredients\\n- 200g noodles\\n- 4 garlic cloves\\nMethod\\n1. Boil the noodles.\\n2. Fry the garlic.\"," +
                    "\"video\":{\"cover\":null}}}}}}";
                var recipe = new Recipe();

                Assert.True(await new TikTok().Parse(new Uri("https://www.tiktok.com/@cook/video/1"),
                    Html($"<script type=\"application/json\" id=\"__UNIVERSAL_DATA_FOR_REHYDRATION__\">{json}</script>"), recipe, false));

                Assert.Equal("Garlic Noodles", recipe.Title);
                Assert.Contains("200g noodles", recipe.Ingredients);
                Assert.Contains("Fry the garlic.", recipe.Directions);
            }
            finally
            {
                // Stops the server whether or not the assertions passed.
                server.Dispose();
            }
        }

        /// <summary>
        /// Wraps a body fragment in a full html document so the provider parsers see a normal head
        /// and body.
        /// </summary>
        private static HtmlDocument Html(string body)
        {
            var htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml($"<html><head></head><body>{body}</body></html>");
            return htmlDoc;
        }

        private void AddPage(string path, string html)
        {
            pages[path] = ("text/html; charset=utf-8", Encoding.UTF8.GetBytes(html));
        }

        /// <summary>
        /// Answers one request at a time: a registered path gets its content type and body, any
        /// other gets a 404 with an empty body, and every response is closed so the client's read
        /// completes.
        /// </summary>
        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Once Dispose closes the listener, the pending GetContextAsync throws and the
                    // loop returns.
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                if (pages.TryGetValue(context.Request.Url.AbsolutePath, out var page))
                {
                    context.Response.ContentType = page.ContentType;
                    await context.Response.OutputStream.WriteAsync(page.Body);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }

                context.Response.Close();
            }
        }

        /// <summary>
        /// The platform's image slot as far as the importer needs it: the photo's bytes, unscaled.
        /// </summary>
        private sealed class DownloadingImageUtils : IImageUtils
        {
            public object DefaultSmallRecipeImage => null;

            public object DefaultLargeRecipeImage => null;

            /// <summary>
            /// The size limit is ignored, so the bytes stored in the recipe are exactly those
            /// served.
            /// </summary>
            public Task<byte[]> GetScaledImageFromUri(string uri, int maxWidthHeight) => GetImageBytesFromUri(uri);

            public Task<byte[]> GetScaledImageFromUri(string uri, int maxWidthHeight, bool continueOnCaptureContext) => GetImageBytesFromUri(uri);

            public async Task<byte[]> GetImageBytesFromUri(string uri, bool continueOnCaptureContext = true)
            {
                // A new client per call; GetByteArrayAsync throws on a non-success status, so a
                // missing photo raises an exception here.
                using (var client = new HttpClient())
                {
                    return await client.GetByteArrayAsync(uri);
                }
            }

            /// <summary>
            /// The remaining members throw NotSupportedException, so any import path reaching them
            /// fails the test.
            /// </summary>
            public Task<byte[]> GetScaledImageFromStream(Stream ms, int maxWidthHeight) => throw new NotSupportedException();

            public byte[] GetScaledImageFromBytes(byte[] data, int maxWidthHeight) => throw new NotSupportedException();

            public Task<byte[]> GetCookbookCoverPagePhotoData(string filename) => throw new NotSupportedException();

            public Task<byte[]> GetCookbookCoverPagePhotoThumbnailData(byte[] photo, int maxWidthHeight) => throw new NotSupportedException();
        }
    }
}
