using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.ServiceInterface;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    /// <summary>
    /// Imports a recipe from a web page: downloads the page, picks the provider written for its
    /// host (the generic parsers for any other host) and fills a new Recipe, photo included.
    /// </summary>
    public class RecipeImporter
    {
        /// <summary>
        /// Each provider type with a host, by that host without a leading "www.".
        /// </summary>
        private static readonly Lazy<Dictionary<string, Type>> providerTypesByHost = new Lazy<Dictionary<string, Type>>(() =>
            typeof(RecipeImporterProviderBase).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(RecipeImporterProviderBase)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (Host: WithoutWww(((RecipeImporterProviderBase)Activator.CreateInstance(t)).Host), Type: t))
                .Where(p => !string.IsNullOrEmpty(p.Host))
                .GroupBy(p => p.Host)
                .ToDictionary(g => g.Key, g => g.First().Type));

        /// <summary>
        /// The platform's HTTP handler (the app's HttpClientUtils); when not set, pages are read
        /// through a plain handler with automatic decompression.
        /// </summary>
        public static IHttpClientUtils HttpClientUtils { get; set; }

        /// <summary>
        /// True for a page served through Google's AMP viewer or the AMP cache, whose own markup
        /// holds no recipe.
        /// </summary>
        public static bool IsGoogleAmpUri(Uri uri)
        {
            var host = uri.Host.ToLowerInvariant();
            if (host.EndsWith(".ampproject.org") || host == "ampproject.org")
                return true;

            var isGoogleHost = host.StartsWith("google.") || host.Contains(".google.");
            return isGoogleHost && uri.AbsolutePath.StartsWith("/amp/", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A new instance of the provider for the address's host or a parent domain of it (the
        /// longest match wins), or the generic provider when no provider is written for it.
        /// </summary>
        public static RecipeImporterProviderBase GetProvider(Uri uri)
        {
            var host = WithoutWww(uri.Host);
            var providerType = providerTypesByHost.Value
                .Where(p => host == p.Key || host.EndsWith("." + p.Key))
                .OrderByDescending(p => p.Key.Length)
                .Select(p => p.Value)
                .FirstOrDefault();

            return providerType != null
                ? (RecipeImporterProviderBase)Activator.CreateInstance(providerType)
                : new GenericRecipeProvider();
        }

        /// <summary>
        /// Downloads the page and parses its recipe. A mobile or AMP page is swapped for its
        /// desktop page when that can be read. Returns null when the page holds no recipe; a page
        /// that can't be read throws HttpRequestException.
        /// </summary>
        public async Task<Recipe> ImportRecipe(Uri uri, bool loadImage, CancellationToken cancellationToken)
        {
            var html = await DownloadPage(uri, cancellationToken);
            var provider = GetProvider(uri);

            var desktopUri = provider.ConvertFromMobileOrAmpUriToDesktopUri(uri, html);
            if (desktopUri != uri)
            {
                try
                {
                    html = await DownloadPage(desktopUri, cancellationToken);
                    uri = desktopUri;
                    provider = GetProvider(uri);
                }
                catch (HttpRequestException)
                {
                    // The page first read is parsed instead.
                }
            }

            var htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(html);

            var recipe = new Recipe();
            if (!await provider.Parse(uri, htmlDoc, recipe, loadImage))
                return null;

            if (string.IsNullOrWhiteSpace(recipe.Source))
            {
                try
                {
                    recipe.Source = provider.GetAmpCanonicalUriOrAbsoluteUri(uri, htmlDoc);
                }
                catch (UriFormatException)
                {
                    recipe.Source = uri.ToString();
                }
            }

            return recipe;
        }

        private static async Task<string> DownloadPage(Uri uri, CancellationToken cancellationToken)
        {
            var handler = HttpClientUtils?.HttpClientHandlerWithAutomaticDecompression
                ?? new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate };

            using (var client = new HttpClient(handler))
            using (var response = await client.GetAsync(uri, cancellationToken))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync(cancellationToken);
            }
        }

        private static string WithoutWww(string host)
        {
            host = (host ?? string.Empty).ToLowerInvariant();
            return host.StartsWith("www.") ? host.Substring(4) : host;
        }
    }
}
