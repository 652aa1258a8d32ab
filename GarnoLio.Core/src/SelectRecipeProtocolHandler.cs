/*
 * Accepts a URI only when its absolute path is exactly "selectrecipe" and returns a new
 * parameterless handler; any other path gives null and false.
 */
using System;
using GarnoLio.Common;

public class SelectRecipeProtocolHandler : ProtocolHandler
{
    private const string selectRecipePath = "selectrecipe";

    public SelectRecipeProtocolHandler() { }

    public static bool TryParseUri(Uri uri, out ProtocolHandler protocolHandler)
    {
        if (uri.AbsolutePath == selectRecipePath)
        {
            protocolHandler = new SelectRecipeProtocolHandler();
            return true;
        }

        protocolHandler = null;
        return false;
    }
}
