/*
 * Accepts only the exact path "sharetext", ignoring any query, and returns a parameterless
 * handler; any other path outputs null and returns false.
 */
using System;
using GarnoLio.Common;

public class ShareTextProtocolHandler : ProtocolHandler
{
    private const string shareTextPath = "sharetext";

    public ShareTextProtocolHandler() { }

    public static bool TryParseUri(Uri uri, out ProtocolHandler protocolHandler)
    {
        if (uri.AbsolutePath == shareTextPath)
        {
            protocolHandler = new ShareTextProtocolHandler();
            return true;
        }

        protocolHandler = null;
        return false;
    }
}
