/*
 * Parses the query of a "shoppinglist" URI into a list id and an add-new flag. A matching path
 * always succeeds, so with no query the id is empty and the flag is false.
 */
using System;
using GarnoLio.Common;

public class ShoppingListProtocolHandler : ProtocolHandler
{
    private const string shoppingListPath = "shoppinglist";
    public string ShoppingListId;
    public bool AddNew;

    public ShoppingListProtocolHandler(string shoppingListId, bool addNew)
    {
        ShoppingListId = shoppingListId;
        AddNew = addNew;
    }

    public static bool TryParseUri(Uri uri, out ProtocolHandler protocolHandler)
    {
        string path = uri.AbsolutePath;
        string query = uri.Query;

        if (path == shoppingListPath)
        {
            string shoppingListId = string.Empty;
            bool addNew = false;

            // For "?id=7&addnew=true" this gives the id "7" and sets addNew to true; if a name
            // repeats, its last value wins.
            string[] parameters = query.TrimStart('?').Split('&');
            foreach (var param in parameters)
            {
                var split = param.Split('=');
                // Pieces without '=', such as the single empty string from an empty query, are
                // skipped, and unknown names are ignored.
                if (split.Length < 2)
                {
                    continue;
                }
                if (split[0] == "id")
                {
                    shoppingListId = split[1];
                }
                else if (split[0] == "addnew")
                {
                    // Only the exact lowercase "true" sets the flag; "True" or "1" leave it false.
                    addNew = split[1] == "true" ? true : false;
                }
            }
            protocolHandler = new ShoppingListProtocolHandler(shoppingListId, addNew);
            return true;
        }

        protocolHandler = null;
        return false;
    }
}
