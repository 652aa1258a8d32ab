/*
 * Matches a URI whose absolute path equals "home" exactly (ordinal, case-sensitive) and returns a
 * parameterless handler; any other path outputs null and returns false.
 */
using System;
using GarnoLio.Common;

public class HomeProtocolHandler : ProtocolHandler
{
    private const string homePath = "home";

    public HomeProtocolHandler() { }

    public static bool TryParseUri(Uri uri, out ProtocolHandler protocolHandler)
    {
        if (uri.AbsolutePath == homePath)
        {
            protocolHandler = new HomeProtocolHandler();
            return true;
        }

        protocolHandler = null;
        return false;
    }
}
