/*
 * Turns a launch URI into a typed handler object and builds launch URIs for recipe actions.
 * TryParse calls each handler type's TryParseUri in a fixed order and returns the first match. The
 * view, edit and add parsers match on a prefix of AbsolutePath, and the recipe parser on an exact
 * path plus query parameters. Each LaunchUri writes that same prefix after the scheme, so a URI it
 * produces parses back into an equivalent handler.
 */
using System;
using System.Collections.Generic;

namespace GarnoLio.Common
{
    /// <summary>
    /// Base type returned by TryParse; it holds no parsed data, so callers test the concrete
    /// subclass to read RecipeId, Uri, Index or RecipeIds.
    /// </summary>
    public class ProtocolHandler
    {
        /// <summary>
        /// Scheme written by each LaunchUri; the view, edit, add and recipe parsers read only
        /// AbsolutePath and Query, so they never compare the scheme.
        /// </summary>
        public const string GarnoLioProtocol = "garnolio";

        /// <summary>
        /// The first parser that accepts the URI wins, so a URI that several parsers would accept
        /// goes to the one listed earlier.
        /// </summary>
        public static bool TryParse(Uri uri, out ProtocolHandler protocolHandler)
        {
            if (ViewRecipeProtocolHandler.TryParseUri(uri, out protocolHandler))
            {
                return true;
            }

            if (EditRecipeProtocolHandler.TryParseUri(uri, out protocolHandler))
            {
                return true;
            }

            if (AddRecipeProtocolHandler.TryParseUri(uri, out protocolHandler))
            {
                return true;
            }

            if (RecipeProtocolHandler.TryParseUri(uri, out protocolHandler))
            {
                return true;
            }

            if (ShoppingListProtocolHandler.TryParseUri(uri, out protocolHandler))
            {
                return true;
            }

            if (MealProtocolHandler.TryParseUri(uri, out protocolHandler))
            {
                return true;
            }

            if (NearestMealProtocolHandler.TryParseUri(uri, out protocolHandler))
            {
                return true;
            }

            if (MealPlannerProtocolHandler.TryParseUri(uri, out protocolHandler))
            {
                return true;
            }

            if (SelectRecipeProtocolHandler.TryParseUri(uri, out protocolHandler))
            {
                return true;
            }

            if (SharePhotosProtocolHandler.TryParseUri(uri, out protocolHandler))
            {
                return true;
            }

            if (ShareTextProtocolHandler.TryParseUri(uri, out protocolHandler))
            {
                return true;
            }

            if (HomeProtocolHandler.TryParseUri(uri, out protocolHandler))
            {
                return true;
            }

            // No parser matched: the caller gets false and a null handler.
            protocolHandler = null;
            return false;
        }
    }

    public class ViewRecipeProtocolHandler : ProtocolHandler
    {
        /// <summary>
        /// The prefix written by LaunchUri and checked by TryParseUri; everything after it is the
        /// recipe id.
        /// </summary>
        private const string viewParams = "id=";

        /// <summary>
        /// Holds the raw text after "id=" with no validation, so "garnolio:id=" gives an empty id.
        /// </summary>
        public string RecipeId;

        public ViewRecipeProtocolHandler(string recipeId)
        {
            RecipeId = recipeId;
        }

        public Uri LaunchUri()
        {
            // Produces, for example, "garnolio:id=42", whose AbsolutePath is "id=42", which
            // TryParseUri reads back.
            return new Uri(string.Format("{0}:{1}{2}", GarnoLioProtocol, viewParams, RecipeId));
        }

        public static bool TryParseUri(Uri uri, out ProtocolHandler protocolHandler)
        {
            string uriPath = uri.AbsolutePath;
            if (uriPath.StartsWith(viewParams))
            {
                // Example: AbsolutePath "id=42" gives RecipeId "42".
                protocolHandler = new ViewRecipeProtocolHandler(uriPath.Remove(0, viewParams.Length));
                return true;
            }

            protocolHandler = null;
            return false;
        }
    }

    public class EditRecipeProtocolHandler : ProtocolHandler
    {
        /// <summary>
        /// "adduri=" does not start with "uri=", so an add URI never matches this prefix and the
        /// edit and add parsers do not overlap.
        /// </summary>
        private const string editParams = "uri=";

        public Uri Uri;

        public EditRecipeProtocolHandler(Uri uri)
        {
            Uri = uri;
        }

        public Uri LaunchUri()
        {
            // Nests the whole target URI, scheme included, after "uri=", so TryParseUri can
            // rebuild it as an absolute URI.
            return new Uri(string.Format("{0}:{1}{2}", GarnoLioProtocol, editParams, Uri.AbsoluteUri));
        }

        public static bool TryParseUri(Uri uri, out ProtocolHandler protocolHandler)
        {
            string uriPath = uri.AbsolutePath;
            Uri target;
            if (uriPath.StartsWith(editParams) && Uri.TryCreate(uriPath.Remove(0, editParams.Length), UriKind.Absolute, out target))
            {
                // A remainder that is not an absolute URI makes this return false.
                protocolHandler = new EditRecipeProtocolHandler(target);
                return true;
            }

            protocolHandler = null;
            return false;
        }
    }

    public class AddRecipeProtocolHandler : ProtocolHandler
    {
        /// <summary>
        /// Works like the edit handler, but with its own prefix, so one target URI can be sent for
        /// either adding or editing.
        /// </summary>
        private const string addParams = "adduri=";

        public Uri Uri;

        public AddRecipeProtocolHandler(Uri uri)
        {
            Uri = uri;
        }

        public Uri LaunchUri()
        {
            return new Uri(string.Format("{0}:{1}{2}", GarnoLioProtocol, addParams, Uri.AbsoluteUri));
        }

        public static bool TryParseUri(Uri uri, out ProtocolHandler protocolHandler)
        {
            string uriPath = uri.AbsolutePath;
            Uri target;
            if (uriPath.StartsWith(addParams) && Uri.TryCreate(uriPath.Remove(0, addParams.Length), UriKind.Absolute, out target))
            {
                protocolHandler = new AddRecipeProtocolHandler(target);
                return true;
            }

            protocolHandler = null;
            return false;
        }
    }

    public class RecipeProtocolHandler : ProtocolHandler
    {
        /// <summary>
        /// Compared with == against the whole AbsolutePath, so the match is exact and
        /// case-sensitive, and a longer path such as "recipes" does not match.
        /// </summary>
        private const string recipePath = "recipe";

        /// <summary>
        /// Position passed in the "index" query parameter; it is 0 when that parameter is missing
        /// or not a number.
        /// </summary>
        public int Index;

        /// <summary>
        /// Ids in the order they appear in the query; duplicates are kept.
        /// </summary>
        public List<string> RecipeIds;

        public RecipeProtocolHandler(int index, List<string> ids)
        {
            Index = index;
            RecipeIds = ids;
        }

        public static bool TryParseUri(Uri uri, out ProtocolHandler protocolHandler)
        {
            string uriPath = uri.AbsolutePath;
            string uriQuery = uri.Query;

            if (uriPath == recipePath)
            {
                int index = 0;
                var ids = new List<string>();

                // Example: query "?index=2&id=a&id=b" gives Index 2 and RecipeIds ["a", "b"]. A
                // later "index" overwrites an earlier one. Values are taken from Query without
                // unescaping, and anything after a second "=" in a parameter is dropped.
                var queryParams = uriQuery.TrimStart('?').Split('&');
                foreach (var p in queryParams)
                {
                    var split = p.Split('=');
                    if (split[0] == "index" && split.Length > 1)
                    {
                        // An empty or non-numeric value gives index 0; a parameter without "=" is
                        // skipped.
                        int.TryParse(split[1], out index);
                    }
                    else if (split[0] == "id" && split.Length > 1)
                    {
                        ids.Add(split[1]);
                    }
                }

                // Once the path matches, parsing always succeeds, even with an empty query (index
                // 0, no ids).
                protocolHandler = new RecipeProtocolHandler(index, ids);
                return true;
            }

            protocolHandler = null;
            return false;
        }
    }
}
