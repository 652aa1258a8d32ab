/*
 * Builds a handler that holds an id taken from the query of a URI whose path is "sharephotos"; a
 * link with no value after '=' is rejected.
 */
using System;
using GarnoLio.Common;

public class SharePhotosProtocolHandler : ProtocolHandler
{
    private const string sharePhotosPath = "sharephotos";
    public string SharedPhotosId;

    public SharePhotosProtocolHandler(string sharedPhotosId)
    {
        SharedPhotosId = sharedPhotosId;
    }

    public static bool TryParseUri(Uri uri, out ProtocolHandler protocolHandler)
    {
        string path = uri.AbsolutePath;
        string query = uri.Query;
        // The query is split for every URI, even before the path is checked. The name before '='
        // is ignored, so "?album=abc" yields "abc", and a query with no '=' splits into a single
        // part.
        string[] queryParts = query.TrimStart('?').Split('=');

        if (path == sharePhotosPath && queryParts.Length > 1)
        {
            string sharedPhotosId = queryParts[1];
            protocolHandler = new SharePhotosProtocolHandler(sharedPhotosId);
            return true;
        }

        protocolHandler = null;
        return false;
    }
}
