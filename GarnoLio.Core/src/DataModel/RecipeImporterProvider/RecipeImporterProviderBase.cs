/*
 * Runs the shared import pipeline for recipe pages. Parse strips HTML comments, then runs the
 * subclass's BaseParse and CustomParse. If that does not give a valid recipe, it falls back to
 * SchemaOrgJson and then RecipeImporterNodeParser, all writing into the same recipe. Helpers fetch
 * and scale a page image, map AMP or mobile addresses to a canonical or desktop address, and fill
 * a recipe from text through ScanClient. Text extraction goes through a static dictionary keyed by
 * the text's hash code and source, so concurrent callers share one task; successful results stay
 * in the dictionary and failed ones are removed.
 */
using System.Threading;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Sync;
using System;
using System.Collections.Concurrent;
using System.Linq;
using static GarnoLio.Core.ServiceLocator;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
	public abstract class RecipeImporterProviderBase
	{
		/// <summary>
		/// Each key maps to one pending or finished extraction; the Lazy wrapper means that only
		/// the stored wrapper's task is started, even if concurrent GetOrAdd calls build more than
		/// one wrapper.
		/// </summary>
		private static ConcurrentDictionary<(int, ScanExtractRecipeFromTextSource), Lazy<Task<Recipe>>> getScannedRecipeFromTextTaskInProgress = new ConcurrentDictionary<(int, ScanExtractRecipeFromTextSource), Lazy<Task<Recipe>>>();

		protected HtmlNode recipeNode;

		/// <summary>
		/// A true result lets Parse run CustomParse and then validate; it does not by itself mean
		/// the recipe is complete.
		/// </summary>
		public abstract Task<bool> BaseParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage);

        public virtual string Host { get { return string.Empty; } }
        public virtual bool AddDirectionLineNumbers { get { return false; } }

        private bool IsValidRecipeFound(Recipe recipe)
	    {
	        return RecipeHasTitleAndIngredientsAndDirections(recipe);
	    }

	    /// <summary>
	    /// Subclasses can loosen the check applied after their own parse, for example with the
	    /// protected helpers below; the fallback parsers in Parse always use the strict title,
	    /// ingredients and directions check.
	    /// </summary>
	    public virtual bool IsValidRecipeFoundForCustomParser(Recipe recipe)
	    {
	        return IsValidRecipeFound(recipe);
	    }

	    private bool RecipeHasTitleAndIngredientsAndDirections(Recipe recipe)
	    {
	        return recipe.HasTitle && recipe.HasIngredients && recipe.HasDirections;
	    }

	    protected bool RecipeHasTitleAndEitherIngredientsOrDirections(Recipe recipe)
	    {
	        return recipe.HasTitle && (recipe.HasIngredients || recipe.HasDirections);
	    }

	    protected bool RecipeHasTitleOnly(Recipe recipe)
	    {
	        return recipe.HasTitle;
	    }

		/// <summary>
		/// Hook for site-specific adjustments after BaseParse succeeds; the default does nothing
		/// and is already complete.
		/// </summary>
		public virtual Task CustomParse(
			Uri uri,
			HtmlDocument htmlDoc,
			Recipe recipe,
			bool loadImage)
		{
		    return Task.FromResult(true);
		}

		public async Task<bool> Parse(
			Uri uri,
			HtmlDocument htmlDoc,
			Recipe recipe,
			bool loadImage)
		{
			// Remove all comments
			foreach (HtmlCommentNode htmlNode in htmlDoc.DocumentNode.Descendants().OfType<HtmlCommentNode>().ToList())
			    htmlNode.Remove();

            // If the subclass reports success but validation fails, control falls through to the
            // generic parsers, which write into the same partly filled recipe.
            if (await BaseParse(uri, htmlDoc, recipe, loadImage))
            {
                await CustomParse(uri, htmlDoc, recipe, loadImage);
                if (IsValidRecipeFoundForCustomParser(recipe))
                    return true;
            }

            // An instance that is already SchemaOrgJson has just run that parse, so it is not run
            // a second time.
            if (!(this is SchemaOrgJson))
            {
                if (await new SchemaOrgJson().BaseParse(uri, htmlDoc, recipe, loadImage) && IsValidRecipeFound(recipe))
                    return true;
            }

            // This is the last attempt, so false means no parser produced a title, ingredients and
            // directions.
            if (await new RecipeImporterNodeParser().BaseParse(uri, htmlDoc, recipe, loadImage) && IsValidRecipeFound(recipe))
                return true;

            return false;
        }

		public async Task LoadOpenGraphImage(
			Uri uri,
			HtmlDocument htmlDoc,
			Recipe recipe,
			bool loadImage)
		{
			// LoadOpenGraphImage
			string openGraphImgUri = htmlDoc.DocumentNode.Descendants()
				.Where(c => c.GetAttributeValue("property", "") == "og:image")
				.Select(n => n.GetAttributeValue("content", ""))
				.FirstOrDefault();

			// If there is no og:image meta value, nothing is fetched and recipe.Photo keeps its
			// current value.
			if (!string.IsNullOrEmpty(openGraphImgUri))
				await LoadImage(uri, recipe, loadImage, openGraphImgUri);
		}

		protected async Task LoadImage(
			Uri uri,
			Recipe recipe,
			bool loadImage,
			string srcUri)
		{
			// When loadImage is false the photo is left alone; a failed fetch sets Photo to null,
			// because GetImage returns null on failure.
			if (loadImage)
				recipe.Photo = await GetImage(uri, loadImage, srcUri);
		}

		protected async Task<byte[]> GetImage(
			Uri uri, 
			bool loadImage, 
			string srcUri)
		{
			try
			{
				// srcUri may be relative, so it is resolved against the page's parent address
				// before decoding entities such as &amp; in the result.
				var imageUrl = new Uri(new Uri(Utils.GetParentUriString(uri)), srcUri).ToString();
                imageUrl = WebUtils.HtmlDecode(imageUrl);

                // Any exception while resolving, decoding or downloading is caught, and the method
                // returns null.
                var img = await ImageUtils.GetScaledImageFromUri(imageUrl, 720);
				return img;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// For AMP addresses, returns the canonical link when the page declares one; otherwise
		/// returns the original address as text.
		/// </summary>
		public string GetAmpCanonicalUriOrAbsoluteUri(
			Uri uri,
			HtmlDocument htmlDoc)
		{
			// Google Amp Pages won't parse.  Use the canonical Uri instead.
			if (RecipeImporter.IsGoogleAmpUri(uri))
			{
				var canonicalUri = GetCanconicalUri(htmlDoc);
				if (canonicalUri != null)
					return canonicalUri.ToString();
			}

			return uri.ToString();
		}

		private Uri GetCanconicalUri(HtmlDocument htmlDoc)
		{
			var htmlHead = htmlDoc.DocumentNode.Descendants("head").FirstOrDefault();
			// Only link elements inside the first head element are searched; a missing head or an
			// empty href gives null.
			var canonicalUriString = htmlHead?.Descendants("link")
				.Where(c => c.GetAttributeValue("rel", "") == "canonical")
				.Select(c => c.GetAttributeValue("href", ""))
				.FirstOrDefault();

			if (!string.IsNullOrEmpty(canonicalUriString))
				return new Uri(canonicalUriString);

			return null;
		}

		/// <summary>
		/// Uri may have an amp or the mobile rendering.
		/// Convert to full screen rendering.
		/// Get use canonical uri if it exists.
		/// </summary>
		public virtual Uri ConvertFromMobileOrAmpUriToDesktopUri(Uri uri, string html)
		{
			try
			{
				var htmlDoc = new HtmlDocument();
				htmlDoc.LoadHtml(html);
				// An amp attribute on the html element marks an AMP page, and its canonical link
				// is used in place of string rewriting.
				if (htmlDoc.DocumentNode.Descendants("html").FirstOrDefault()?.Attributes["amp"] != null)
				{
					var canconicalUri = GetCanconicalUri(htmlDoc);
					if (canconicalUri != null)
						return canconicalUri;
				}
			}
			catch { /* GetCanconicalUri may fail.  Do nothing */ }

			// Fallback if .amp header isn't there.
            // Catches these situations:
            // - Removes the /m/
            // - Removes any m.website host and goes to website.  If this breaks any sites, add more logic for that particular site

			var uriBuilder = new UriBuilder(uri);
			uriBuilder.Path = uriBuilder.Path.Replace("/m/", "/");

			if (uriBuilder.Host.ToLower().StartsWith("m."))
				uriBuilder.Host = uriBuilder.Host.Substring(2);

            return uriBuilder.Uri;
		}

        /// <summary>
        /// Overwrites title, serving size, times, ingredients and directions with the scanned
        /// result; other fields such as Photo are kept. Empty text or a null result leaves the
        /// recipe unchanged.
        /// </summary>
        protected async Task GetScannedRecipeFromText(Recipe recipe, string text, ScanExtractRecipeFromTextSource scanExtractRecipeFromTextSource)
        {
            // Update recipe from new scanned response
            if (!string.IsNullOrEmpty(text))
            {
                var scannedRecipe = await GetScannedRecipeFromTextUsingCachedTasks(text, scanExtractRecipeFromTextSource);
                if (scannedRecipe != null)
                {
                    recipe.Title = scannedRecipe.Title;
                    recipe.ServingSize = scannedRecipe.ServingSize;
                    recipe.PreparationTime = scannedRecipe.PreparationTime;
                    recipe.CookingTime = scannedRecipe.CookingTime;
                    recipe.Ingredients = scannedRecipe.Ingredients;
                    recipe.Directions = scannedRecipe.Directions;
                }
            }
        }

        private async Task<Recipe> GetScannedRecipeFromTextUsingCachedTasks(string text, ScanExtractRecipeFromTextSource scanExtractRecipeFromTextSource)
        {
            // Has a slightly modified version of the code from https://stackoverflow.com/a/28669165
            var lazyKey = (text.GetHashCode(), scanExtractRecipeFromTextSource);
            var lazyTask = getScannedRecipeFromTextTaskInProgress.GetOrAdd(lazyKey, _ => new Lazy<Task<Recipe>>(() => GetScannedRecipeFromText(text, scanExtractRecipeFromTextSource)));

            try
            {
                // Every caller with the same key awaits this one task, so a single request serves
                // all of them.
                var scannedRecipe = await lazyTask.Value;
                return scannedRecipe;
            }
            catch
            {
                // Removing the faulted entry lets the next call with this key send a fresh request
                // instead of getting the cached failure again.
                getScannedRecipeFromTextTaskInProgress.TryRemove(lazyKey, out _);
                throw;
            }
        }

        private async Task<Recipe> GetScannedRecipeFromText(string text, ScanExtractRecipeFromTextSource scanExtractRecipeFromTextSource)
        {
            var request = new ScanExtractRecipeFromTextRequest();
            request.ScanExtractRecipeFromTextSource = scanExtractRecipeFromTextSource;
            request.Text = text;
            var client = new ScanClient();
            var response = await client.ExtractRecipeFromText(request, new CancellationTokenSource().Token);
            // A response without ScannedRecipe yields null, which GetScannedRecipeFromText above
            // treats as nothing to copy.
            if (response.ScannedRecipe != null)
            {
                var scannedRecipe = new Recipe();
                scannedRecipe.CopyFromScannedRecipe(response.ScannedRecipe);
                return scannedRecipe;
            }

            return null;
        }
    }
}
