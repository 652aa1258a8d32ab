/*
 * Matches only the exact path "meal/nearest" and returns a parameterless handler; the meal handler
 * compares against "meal" exactly, so it never takes this path.
 */
using System;
using GarnoLio.Common;

public class NearestMealProtocolHandler : ProtocolHandler
{
    private const string nearestMealPath = "meal/nearest";

    public NearestMealProtocolHandler() {}

    public static bool TryParseUri(Uri uri, out ProtocolHandler protocolHandler)
    {
        if (uri.AbsolutePath == nearestMealPath)
        {
            protocolHandler = new NearestMealProtocolHandler();
            return true;
        }

        protocolHandler = null;
        return false;
    }
}
